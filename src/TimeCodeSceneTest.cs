/*
 * Scene test for playing a time-coded video while showing a clock. RunLocalTest sets the match URL
 * parameter and a local-time clock, calls Preload, waits in Wait for three pulled data paths,
 * calls Loaded, and one frame later loads VideoUrl. OnPreload builds the player, plays it whenever
 * it reports ready, binds the Play button to stop and reload, and passes the instance to the
 * progress window. Update logs player state changes and shows the clock while Startup is true.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using SoccerVR;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using VideoPlayer;


public class TimeCodeSceneTest : BaseScene<TimeCodeSceneTest>
{
    /// <summary>
    /// Replaced by InputF's text in Start and by the SwitchURL methods, so this value is only the
    /// inspector default.
    /// </summary>
    public string VideoUrl = "streamasset://footballwithTimeDecoder.flv";


    public GameObject HudWindows;
    public GameObject collectionWindow;
    public VideoProgressWindow Progress;

    private bool Startup = false;

    [SerializeField]
    private Text TimeText;

    [SerializeField]
    private InputField InputF;

    [SerializeField]
    private InputField InputG;

    [SerializeField]
    private Button SeekTo;

    [SerializeField]
    private Button OnPlay;

    [SerializeField]
    private Button Play;

    VideoInterface VideoComponent;

    public override IEnumerator Wait()
    {
        // Loaded in RunLocalTest runs only after all three paths have been pulled.
        yield return VRData.Instance.WaitForPullData(new string[] {
            "Data/GameInformation/RealTime/Pull_Push/TeamInformation",
            "Data/GameInformation/RealTime/Pull_Push/TeamPlayerInformation",
            "Data/GameInformation/RealTime/Pull/Statistic"
        });
    }

    protected override void OnLoaded()
    {

    }

    public void SwitchURL_F()
    {
        // Stores the new address before loading, so the Play button later reloads this same URL.
        VideoUrl = InputF.text;
        var v = VideoComponent.VideopPlayer;
        v.Load(VideoUrl);
    }

    public void SwitchURL_G()
    {
        VideoUrl = InputG.text;
        var v = VideoComponent.VideopPlayer;
        v.Load(VideoUrl);
    }

    protected override void OnSceneReturn()
    {
    }

    protected override void OnPreload()
    {
        VideoComponent = Builder.BuildInstance(PlayerType.IjkPlayer, RendererType.Sphere180, ColorFetcherType.Liner);

        var player = VideoComponent.VideopPlayer;

        player.Events.AddListener("EVENT_READY", (x) =>
        {
            Debug.Log("VideoReady");
            // Playback starts on every ready event, so each reload from the buttons plays
            // automatically.
            x.Play();
        });
        player.Events.AddListener("EVENT_ERROR", (x) =>
        {
            Debug.Log("VideoFailed");
        });

        Play.onClick.AddListener(() =>
        {
            // Stops the current playback before reloading VideoUrl; the ready listener then plays
            // it again.
            player.Stop();
            player.Load(VideoUrl);
        });

        Progress.VideoInstance = VideoComponent;
        Progress.Show();
    }

    JsonData GetStreamData()
    {
        JsonData tc = null;
        // Yields null when there is no data at the path; otherwise the result is turned back into
        // text and parsed into a JsonData tree.
        var streamData = VRData.Instance.GetResultWithPath("Data/GameInformation/Initial/VideoStream/0/TimeCode/Rect");
        if (streamData != null)
            tc = JsonMapper.ToObject(streamData.ToString());
        return tc;
    }

    protected override void OnUnload()
    {
    }


    // Use this for initialization
    void Start()
    {
        // Read before the coroutine starts, so RunLocalTest loads whatever the input field holds
        // at startup.
        VideoUrl = InputF.text;
        VRApplication.CreateSingleton();


        StartCoroutine(RunLocalTest());
    }

    private IEnumerator RunLocalTest()
    {
        VRData.Instance.SetURLParameter("?MatchID=4");
        // Update converts this producer's value into the displayed time.
        TimerExecutor.TimeProducer = TimerExecutor.GetNowLocalUnixTime;
        yield return 1;
        Preload();
        yield return Wait();
        Loaded();

        yield return 1;

        // Runs after Preload, so VideoComponent already exists here.
        VideoComponent.VideopPlayer.Load(VideoUrl);
        yield return 1;
        yield return 1;
        yield return 1;
    }

    // Update is called once per frame
    void Update()
    {
        // Logs only when the state changes; state starts at the enum's default value, so the first
        // state that differs from it is logged.
        if(VideoComponent!=null && null!=VideoComponent.VideopPlayer.GetTexture())
        {
            var v = VideoComponent.VideopPlayer;
            if (state != v.CurState())
            {
                Debug.LogFormat("Texture {0}, state {1}", v.GetTexture(), v.CurState());
                state = v.CurState();
            }
            
            
        }
        if(Startup)
        {
            var time = ConvertIntDateTime(TimerExecutor.TimeProducer());
            TimeText.text = string.Format("{0}年{1}月{2}日{3}时{4}分{5}秒{6}毫秒", time.Year,time.Month,time.Day,time.Hour,time.Minute,time.Second,time.Millisecond);
        }
    }

    /// <summary>
    /// Treats d as milliseconds added to the start DateTime(1970, 1, 1), with no time-zone
    /// conversion. For example, 90061001 gives 1 day, 1 hour, 1 minute, 1 second and 1 millisecond
    /// after that start.
    /// </summary>
    public static DateTime ConvertIntDateTime(double d)
    {
        DateTime time = DateTime.MinValue;
        DateTime startTime = new DateTime(1970, 1, 1);
        time = startTime.AddMilliseconds(d);
        return time;
    }

    VideoPlayer.PlayState state;
}
