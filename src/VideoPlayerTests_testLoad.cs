/*
 * Integration test that passes when a player built by Builder reports ready for a bundled stream
 * asset, and fails on an error event.
 */
using UnityEngine;
using VideoPlayer;

public class VideoPlayerTests_testLoad : MonoBehaviour
{
    void Start()
    {
        IVideoPlayer player = Builder.BuildPlayer();
        player.Load("streamasset://logo.mp4");
        player.Events.AddListener("EVENT_READY", (x) =>
        {
            Debug.Log("VideoReady");
            IntegrationTest.Pass();
        });
        player.Events.AddListener("EVENT_ERROR", (x) =>
        {
            Debug.Log("VideoFailed");
            IntegrationTest.Fail();
        });

    }
}
