/*
 * Shows on a UI text whatever arrives on six VRData push paths, with the shared clock set to a
 * time twenty years ahead. Start does all the work.
 */
using System;
using System.Collections;

using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using SoccerVR;



public class PresistConnectionTest : BaseScene<PresistConnectionTest>
{
    [SerializeField]
    Text MessageFromPlugin;

    /// <summary>
    /// Each scene lifecycle override throws, so this test cannot be driven through Preload, Wait or
    /// Loaded the way DirectorTest is.
    /// </summary>
    public override System.Collections.IEnumerator Wait()
    {
        throw new NotImplementedException();
    }

    protected override void OnLoaded()
    {
        throw new NotImplementedException();
    }

    protected override void OnPreload()
    {
        throw new NotImplementedException();
    }

    protected override void OnUnload()
    {
        throw new NotImplementedException();
    }


    // ********** Unity Methods Region Start ************
    // Use this for initialization
    void Start()
    {
        // Replaces the shared TimerExecutor clock for every component that reads it.
        TimerExecutor.TimeProducer = GetLongTimeLater;

        // Every listener writes the same text, so only the most recent push on any of the six
        // paths is visible. The string shown is the argument the listener receives, labeled with
        // its path.
        VRData.Instance.RegisterListener("Data/GameInformation/RealTime/Push/GameScore", (string str) => {
            MessageFromPlugin.text = string.Format("Path is: {0} \n corrasponding value is: {1} \n↓↓↓↓↓↓↓↓↓↓↓↓↓↓\n↓↓↓↓↓↓↓↓↓↓↓↓↓↓\n", "Data/GameInformation/RealTime/Push/GameScore", str);
        });
        VRData.Instance.RegisterListener("Data/GameInformation/RealTime/Push/Referee", (string str) => {
            MessageFromPlugin.text = string.Format("Path is: {0} \n corrasponding value is: {1} \n↓↓↓↓↓↓↓↓↓↓↓↓↓↓\n↓↓↓↓↓↓↓↓↓↓↓↓↓↓\n", "Data/GameInformation/RealTime/Push/Referee", str);
        });
        VRData.Instance.RegisterListener("Data/GameInformation/RealTime/Push/Message", (string str) => {
            MessageFromPlugin.text = string.Format("Path is: {0} \n corrasponding value is: {1} \n↓↓↓↓↓↓↓↓↓↓↓↓↓↓\n↓↓↓↓↓↓↓↓↓↓↓↓↓↓\n", "Data/GameInformation/RealTime/Push/Message", str);
        });
        VRData.Instance.RegisterListener("Data/GameInformation/RealTime/Push/GameTime", (string str) => {
            MessageFromPlugin.text = string.Format("Path is: {0} \n corrasponding value is: {1} \n↓↓↓↓↓↓↓↓↓↓↓↓↓↓\n↓↓↓↓↓↓↓↓↓↓↓↓↓↓\n", "Data/GameInformation/RealTime/Push/GameTime", str);
        });
        VRData.Instance.RegisterListener("Data/GameInformation/RealTime/Push/GameState", (string str) => {
            MessageFromPlugin.text = string.Format("Path is: {0} \n corrasponding value is: {1} \n↓↓↓↓↓↓↓↓↓↓↓↓↓↓\n↓↓↓↓↓↓↓↓↓↓↓↓↓↓\n", "Data/GameInformation/RealTime/Push/GameState", str);
        });
        VRData.Instance.RegisterListener("Data/GameInformation/RealTime/Push/Director", (string str) => {
            MessageFromPlugin.text = string.Format("Path is: {0} \n corrasponding value is: {1} \n↓↓↓↓↓↓↓↓↓↓↓↓↓↓\n↓↓↓↓↓↓↓↓↓↓↓↓↓↓\n", "Data/GameInformation/RealTime/Push/Director", str);
        });
    }

    /// <summary>
    /// Returns twenty years past now as a Windows file time, counted in 100-nanosecond ticks since
    /// 1601. That is a different unit from the milliseconds since 1970 that TestTimer's producer
    /// returns.
    /// </summary>
    long GetLongTimeLater()
    {
        DateTime now = DateTime.Now;
        DateTime future = now.AddYears(20);
        return  future.ToFileTimeUtc();
    }

    // Update is called once per frame
    void Update()
    {
    }


    protected override void OnSceneReturn()
    {
        throw new NotImplementedException();
    }

    // ********** Unity Methods Region End ************
}
