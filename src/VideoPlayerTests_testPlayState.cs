/*
 * Integration test of player state. Right after Load the state must be NOT_READY. After ready, a
 * coroutine plays, pauses and stops the player, checking for PLAYING, PAUSED and STOPPED 0.2
 * seconds after each call, then passes.
 */
using UnityEngine;
using System.Collections;
using VideoPlayer;

public class VideoPlayerTests_testPlayState : MonoBehaviour
{
    IVideoPlayer player;

    void Start()
    {
        player = Builder.BuildPlayer();
        player.Load("streamasset://logo.mp4");
        // Checked synchronously right after Load, before the ready listener is attached.
        CheckState(PlayState.NOT_READY);

        player.Events.AddListener("EVENT_READY", (x) =>
        {
            Debug.Log("VideoReady");
            StartCoroutine(CheckStates());
        });
        player.Events.AddListener("EVENT_ERROR", (x) =>
        {
            Debug.Log("VideoFailed");
            IntegrationTest.Fail("Video player has error" + player.GetError());
        });
        player.Events.AddListener("EVENT_FIRSTFRAME", (x) =>
        {
        });
    }

    void FixedUpdate()
    {
    }

    IEnumerator CheckStates()
    {
        while (true)
        {
            player.Play();
            // Each check waits 0.2 s, giving the player time to switch state.
            yield return new WaitForSeconds(0.2f);
            CheckState(PlayState.PLAYING);

            player.Pause();
            yield return new WaitForSeconds(0.2f);
            CheckState(PlayState.PAUSED);

            player.Stop();
            yield return new WaitForSeconds(0.2f);
            CheckState(PlayState.STOPPED);
            IntegrationTest.Pass();
        } 
    }

    /// <summary>
    /// Fails with the expected state's name as the message whenever the current state differs.
    /// </summary>
    void CheckState(PlayState state)
    {
        bool passed = player.CurState() == state;
        if (!passed)
        {
            IntegrationTest.Fail(state.ToString());
        }
    }
}
