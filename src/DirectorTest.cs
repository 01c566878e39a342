/*
 * Drives a football scene's load sequence by itself and reacts to director pushes. RunLocalTest
 * calls Preload, waits on the data pulls in Wait, then calls Loaded. OnPreload picks live or
 * replay status from the LiveBeheavor string and sets VRData's URL parameter. OnLoaded adds the
 * camera components and subscribes HandleDirectorAction to the director push path. That handler
 * dispatches scene switches and shutdowns.
 */
using System;
using System.Collections;

using UnityEngine;

using SoccerVR;
using LitJson;
using System.Collections.Generic;

public class DirectorTest : SoccerVR.BaseScene<DirectorTest>
{
    public enum LivingStatus
    {
        None,
        Preview,
        Living,
        Review,
    }
    
    /// <summary>
    /// Stays None until OnPreload sets Living or Review; Preview is not assigned in this class.
    /// </summary>
    protected LivingStatus status;
    public LivingStatus Status { get { return status; } }

    public FootballCameraSlot CameraSlot { get; protected set; }
    public CameraSlotTransition Transition { get; protected set; }
    public FootballPlayer Player { get; protected set; }

    // Behaviour
    public string LiveBeheavor;

    // ********** Unity Methods Region Start ************
    private void Awake()
    {
        VRApplication.CreateSingleton();
    }

    void Start()
    {
        StartCoroutine(RunLocalTest());
    }

    private IEnumerator RunLocalTest()
    {
        yield return 1;

        Preload(null);

        yield return Wait();

        Loaded();

        yield return 1;
        yield return 1;
        yield return 1;
        yield return 1;
    }

    protected static readonly string RegPath = "Data/GameInformation/RealTime/Push/Director";

    /// <summary>
    /// Uses the listener argument as a VRData path, stringifies the value stored there and
    /// re-parses it as JSON. A string Action is used as is, and any other Action is serialized. So
    /// {"Action":{"SwitchScene":"Far"}} becomes the text {"SwitchScene":"Far"}, which the Contains
    /// test below matches.
    /// </summary>
    void HandleDirectorAction(string DirectorAction)
    {
        string jsonStr = VRData.Instance.GetResultWithPath(DirectorAction).ToString();
        JsonData Pj = JsonMapper.ToObject(jsonStr);
        if (Pj.Keys.Contains("Action"))
        {
            var r = Pj["Action"];

            string Action = string.Empty;
            if (r.IsString)
            {
                Action = r.ToString();
            }
            else
            {
                Action = r.ToJson();
            }
            
            // SwitchScene and Shutdown match anywhere in the text, while Blackout matches only as
            // the exact string.
            if (Action.Contains("SwitchScene"))
            {
                HandleSwitchScene(Action);
            }
            else if (Action == "Blackout")
            {
                HandleBlackout();
            }
            else if (Action.Contains("Shutdown"))
            {
                HandleShutdown(Action);
            }
        }
        else if (Pj.Keys.Contains("Shutdown"))
        {
            // A top-level Shutdown key with no Action passes the whole message, so HandleShutdown
            // finds the key at its root.
            string Action = string.Empty;
            Action = Pj.ToJson();
            HandleShutdown(Action);
        }

        // Checked apart from the Action branches, so one message can carry both an Action and
        // ChangeStream.
        if (Pj.Keys.Contains("ChangeStream"))
        {
            HandleChangeStream(Pj["ChangeStream"]);
        }
    }

    void HandleSwitchScene(string sceneNameJson)
    {
        Debug.Log("Select Scene" + sceneNameJson);
        JsonData pj2 = JsonMapper.ToObject(sceneNameJson);
        // Looks up the slot named by SwitchScene and switches the camera to that slot's background
        // type; CameraSlot is set in OnLoaded.
        var slot = CameraSlot.GetSlotByName(pj2["SwitchScene"].ToString());
        CameraSlot.SwithSlot(slot.VisualBackgroundType);
    }

    void HandleBlackout()
    {

    }

    void HandleShutdown(string sceneNameJson)
    {
        JsonData ShutdwonJson = JsonMapper.ToObject(sceneNameJson);
        if( ShutdwonJson["Shutdown"] != null)
        {
            // Only the texts True and true open the end-of-match dialog, whose callback returns to
            // the Welcome scene; false or any other value does nothing.
            if( ShutdwonJson["Shutdown"].ToString() == "True" || ShutdwonJson["Shutdown"].ToString() == "true")
            {
                GlobalUIManager.Instance.Show(Localization.Get(R.Lang.EndMatch), () => 
                {
                    SceneWelcome.Goto("SoccerVR/Scenes/Welcome");
                }, null, string.Empty, string.Empty, GlobalUIIcon.Error);
            }
        }
    }

    void HandleChangeStream(JsonData prams)
    {
    }

    void Update()
    {
    }

    // ********** Unity Methods Region End ************
    public string[] ReqUrls = {
        "Data/GameInformation/RealTime/Pull_Push/TeamInformation",
        "Data/GameInformation/RealTime/Pull_Push/TeamPlayerInformation",
        "Data/GameInformation/RealTime/Pull/Statistic",
        "Data/GameInformation/Initial"};

    /// <summary>
    /// Waits for VRData to pull the four ReqUrls paths, then one more frame.
    /// </summary>
    public override IEnumerator Wait()
    {
        yield return VRData.Instance.WaitForPullData(ReqUrls);

        yield return 1;
    }

    protected override void OnUnload()
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Director pushes reach HandleDirectorAction only after this subscription, so they are handled
    /// only once Loaded has run.
    /// </summary>
    protected override void OnLoaded()
    {
        CameraSlot = this.gameObject.AddComponent<FootballCameraSlot>();
        //Two camare component switch the visual output of the scene
        Transition = this.gameObject.AddComponent<CameraSlotTransition>();
        //先做Data的Listener，GetInformation时Data才不会真的返回
        VRSingleton<VRData>.Instance.RegisterListener(RegPath, HandleDirectorAction);
    }

    protected override void OnPreload()
    {
        VRSingleton<TimerExecutor>.Create();

        var b = Behavior.CreateWithString(LiveBeheavor);
        if (b.behaviorData.StartsWith("live://live?MatchID="))
        {
            status = LivingStatus.Living;
            var urlPar = b.behaviorData.Replace("live://live", string.Empty);
            VRData.Instance.SetURLParameter(urlPar);
        }
        else if (b.behaviorData.StartsWith("replay://replay?MatchID="))
        {
            status = LivingStatus.Review;
            var urlPar = b.behaviorData.Replace("replay://replay", string.Empty);
            VRData.Instance.SetURLParameter(urlPar);
        }
        else
        {
            throw new NotImplementedException(string.Format("SceneFootball Error Behaviour:{0}", b.behaviorData));
        }
    }

    protected override void OnSceneReturn()
    {
        throw new NotImplementedException();
    }
}
