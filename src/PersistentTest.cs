/*
 * Scene test for the push connection. Start creates the application singleton and runs
 * RunLocalTest, which calls Preload, waits a frame through Wait, then calls Loaded. OnPreload
 * creates the TimerExecutor singleton. OnLoaded starts the persistent connection and registers
 * HandleMessage for RegPath, so each time that listener fires, the data at the push path is
 * appended to the Message text.
 */
using SoccerVR;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PersistentTest : BaseScene<PersistentTest>
{
    public enum LivingStatus
    {
        None,
        Preview,
        Living,
        Review
    }

    /// <summary>
    /// Starts at None and is exposed read-only through Status.
    /// </summary>
    protected LivingStatus status = LivingStatus.None;

    /// <summary>
    /// Matches the path HandleMessage reads, so the registered path and the looked-up data agree.
    /// </summary>
    protected static readonly string RegPath = "Data/GameInformation/RealTime/Push";

    [SerializeField]
    Text Message;

    public LivingStatus Status
    {
        get { return status; }
    }

    public FootballPlayer Player { get; protected set; }

    public string[] ReqUrls = new string[] {
        "Data/GameInformation/RealTime/Pull_Push/TeamInformation",
        "Data/GameInformation/RealTime/Pull_Push/TeamPlayerInformation",
        "Data/GameInformation/RealTime/Pull/Statistic",
        "Data/GameInformation/Initial"
    };



    // Use this for initialization
    void Start () {
        VRApplication.CreateSingleton();
        StartCoroutine(RunLocalTest());
    }

    private IEnumerator RunLocalTest()
    {
        // In a Unity coroutine, yielding 1 waits one frame.
        yield return 1;
        Preload();
        yield return Wait();
        Loaded();

        yield return 1;
        yield return 1;
        yield return 1;
        yield return 1;
    }

    void HandleMessage(string Action)
    {
        try
        {
            // Fetches the current result by path at the time the listener fires.
            var PushResult = VRData.Instance.GetResultWithPath("Data/GameInformation/RealTime/Push");

            var Result = PushResult + "\n";

            // Results accumulate, each followed by a newline; any exception in the lookup or
            // append is swallowed and leaves the text unchanged.
            Message.text += Result;
        }catch
        {

        }
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override IEnumerator Wait()
    {
        yield return 1;
    }

    protected override void OnUnload()
    {
    }

    protected override void OnLoaded()
    {

        PluginManager.Plugin.StartPersistenConnection();
        VRData.Instance.RegisterListener(RegPath, HandleMessage);
    }

    protected override void OnPreload()
    {
        VRSingleton<TimerExecutor>.Create();
    }

    protected override void OnSceneReturn()
    {

    }
}
