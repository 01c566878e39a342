/*
 * On Start, builds a 360-degree video instance using the Grid colour fetcher and loads the stream
 * asset named by VideoFileName. Once the player reports ready, it turns on looping and plays;
 * error events are logged.
 */
using UnityEngine;
using VideoPlayer;

public class TimeCodeTest_LocalVideoPlayer : MonoBehaviour
{
    public string VideoFileName;
    public Rect TimeCodecArea;

    VideoInterface videoInterface;
    private void InitPlayer()
    {
        videoInterface = Builder.BuildInstance(
            PlayerType.IjkPlayer,
            RendererType.Sphere360,
            ColorFetcherType.Grid);

        var player = videoInterface.VideopPlayer;

        // The stream-asset prefix is joined to the file name, so VideoFileName holds only the
        // name.
        player.Load("streamasset://" + VideoFileName);
        player.Events.AddListener("EVENT_READY", (x) =>
        {
            Debug.Log("VideoReady");
            // Looping is enabled before Play is called.
            player.Loop = true;
            player.Play();

        });
        player.Events.AddListener("EVENT_ERROR", (x) =>
        {
            Debug.LogError("Video Error" + x);
        });
    }

    // Use this for initialization
    void Start()
    {
        InitPlayer();
    }

    // Update is called once per frame
	void Update () {
	}
}
