/*
 * Integration test for pause and resume. Start builds a player and a child object with a
 * 360-degree sphere renderer, then loads a stream asset. On ready it plays and schedules Pause,
 * Resume and CheckResume by name. The renderer receives the player's texture on the first frame,
 * and an error event fails the test.
 */
using UnityEngine;
using VideoPlayer;

public class VideoPlayerTests_testPauseAndResume : MonoBehaviour
{
    IVideoPlayer player;
    IVideoRenderer videoRenderer;

    // Use this for initialization
    void Start()
    {
        player = Builder.BuildPlayer();
        GameObject go = new GameObject();
        videoRenderer = go.AddComponent<VideoRendererSphere360>();
        go.transform.parent = gameObject.transform;
        player.Load("streamasset://ed_1024_512kb.mp4");

        player.Events.AddListener("EVENT_READY", (x) =>
        {
            Debug.Log("VideoReady");
            Play();
            // Timeline from ready: paused at 3 s, resumed at 4.5 s, checked at 6 s, which is 1.5 s
            // after Resume.
            Invoke("Pause", 3);
            Invoke("Resume", 4.5f);
            Invoke("CheckResume", 6);
        });
        player.Events.AddListener("EVENT_ERROR", (x) =>
        {
            Debug.Log("VideoFailed");
            IntegrationTest.Fail();
        });
        player.Events.AddListener("EVENT_FIRSTFRAME", (x) =>
        {
            videoRenderer.SetSource(player.GetTexture());
        });
    }

	void FixedUpdate () {
	}

    private void Play()
    {
        player.Play();
        Debug.Log("Play");
    }

    void Pause()
    {
        player.Pause();
        Debug.Log("Pause");
    }

    void Resume()
    {
        player.Resume();
        Debug.Log("Resume");
    }

    void CheckResume()
    {
        // Passes only if the player is PLAYING at check time.
        bool passed = player.CurState() == PlayState.PLAYING;
        if (passed)
        {
            IntegrationTest.Pass();
        }
        else
        {
            IntegrationTest.Fail();
        }
    }
}
