using UnityEngine;
using VideoPlayer;

/// <summary>
/// Integration test that plays a stream asset once it is ready and shows it on a 360-degree sphere
/// renderer. Five seconds after Start it passes only if the first-frame event has fired by then.
/// </summary>
public class VideoPlayerTests_testPlay : MonoBehaviour
{
    IVideoPlayer player;
    IVideoRenderer videoRenderer;
    /// <summary>
    /// Set by the first-frame listener and read by check.
    /// </summary>
    bool playFirstFrame;
    // Use this for initialization
    void Start()
    {
        player = Builder.BuildPlayer();
        GameObject go = new GameObject();
        videoRenderer = go.AddComponent<VideoRendererSphere360>();
        go.transform.parent = gameObject.transform;
        player.Load("streamasset://logo.mp4");

        player.Events.AddListener("EVENT_READY", (x) =>
        {
            Debug.Log("VideoReady");
            x.Play();
        });
        player.Events.AddListener("EVENT_ERROR", (x) =>
        {
            Debug.Log("VideoFailed");
            IntegrationTest.Fail();
        });
        player.Events.AddListener("EVENT_FIRSTFRAME", (x) =>
        {
            videoRenderer.SetSource(player.GetTexture());
            playFirstFrame = true;
        });
        // The five-second timer starts at Start, not at ready, so loading time counts against it.
        Invoke("check", 5);
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void check()
    {
        if (playFirstFrame)
        {
            IntegrationTest.Pass();
        }
        else
        {
            IntegrationTest.Fail();
        }
    }

}
