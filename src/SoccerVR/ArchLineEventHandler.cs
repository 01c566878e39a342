/*
 * Turns pushed referee and score data into typed event objects and fans them out by team. PreInit
 * creates EventList and registers with the VRData store for both push paths; Init reads the two
 * team names and the match start time. Each push is parsed with LitJson and sent to the host
 * dispatcher when its team is the first team name, otherwise to the visitor dispatcher. It is then
 * stored in EventList with its path, so windows created later can replay it.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace SoccerVR
{
/// <summary>
/// Fields shared by every push; in review mode, windows parse MatchTime as "minutes:seconds".
/// </summary>
public class PushInfo
{
    public string Player;
    public string Number;
    public string Team;
    public string MatchTime; 
}

public class RefereeInfo : PushInfo
{
    public JsonData Action;

    /// <summary>
    /// Equality compares player, number and serialized Action but ignores Team and MatchTime;
    /// GetHashCode is not overridden, so separate pushes generally stay separate EventList keys.
    /// </summary>
    public override bool Equals(object obj)
    {
        RefereeInfo compare = null;
        compare = obj as RefereeInfo;
        if (compare == null)
        {
            return false;
        }
        else
        {
            return (compare.Player == Player && compare.Number == Number && compare.Action.ToString() == Action.ToString());
        }
    }
}

public class ScoreInfo : PushInfo
{
    public JsonData Score;

    public override bool Equals(object obj)
    {
        ScoreInfo compare = null;
        compare = obj as ScoreInfo;
        if (compare == null)
        {
            return false;
        }
        else
        {
            return (compare.Player == Player && compare.Number == Number && compare.Score.ToString() == Score.ToString());
        }
    }
}


public class ArchLineEventHandler : ISceneWidget<SceneFootball>
{
    public enum EventType
    {
        Score,
        Yellow_card,
        Red_card,
        Red_Yellow_card,
        FreeKick,
        Exchange
    }

    public TimeSpan MatchStartTime;
    public readonly string RefreePath = "Data/GameInformation/RealTime/Push/Referee";
    public readonly string ScorePath = "Data/GameInformation/RealTime/Push/GameScore";
    public List<string> TeamsName = new List<string>();
    public Dictionary<PushInfo, string> EventList { get; protected set; }

    public MsgDispather<PushInfo> HostEventDispatcher = new MsgDispather<PushInfo>();
    public MsgDispather<PushInfo> VistorEventDispatcher = new MsgDispather<PushInfo>();

    /// <summary>
    /// Reads the current scene's status on each access.
    /// </summary>
    public LivingStatus LiveingStates {
        get { return CurScene.Status; }
    }

    /// <summary>
    /// Unregisters both paths only while the VRData singleton still exists.
    /// </summary>
    public override void OnDetach()
    {
        base.OnDetach();
        if (null != VRSingleton<VRData>.Instance)
        {
            VRSingleton<VRData>.Instance.UnregisterListener(RefreePath, OnUpdateRefreeData);
            VRSingleton<VRData>.Instance.UnregisterListener(ScorePath, OnUpdateGameScore);
        }
    }

    //从队列初始化中接出来的初始化
    public void PreInit()
    {
        // EventList is created here, so it is null until PreInit runs.
        EventList = new Dictionary<PushInfo, string>();

        if (null != VRSingleton<VRData>.Instance)
        {
            VRSingleton<VRData>.Instance.RegisterListener(RefreePath, OnUpdateRefreeData);
            VRSingleton<VRData>.Instance.RegisterListener(ScorePath, OnUpdateGameScore);
        }
    }

    //从页面ArchThread初始化中接出来的初始化
    public void Init()
    {
        // Team order matters: CheckHost treats the name at index 0 as host, and a missing name is
        // stored as null.
        object names0 = VRSingleton<VRData>.Instance.GetResultWithPath(
        "Data/GameInformation/RealTime/Pull_Push/TeamInformation/0/Name");
        string name0 = names0 != null ? names0.ToString() : null;
        object names1 = VRSingleton<VRData>.Instance.GetResultWithPath(
        "Data/GameInformation/RealTime/Pull_Push/TeamInformation/1/Name");
        string name1 = names1 != null ? names1.ToString() : null;
        TeamsName.Add(name0);
        TeamsName.Add(name1);
        object initTime = null;
        // Lookup errors are swallowed and leave initTime null, which falls through to the current
        // time.
        try
        {
            initTime = VRSingleton<VRData>.Instance.GetResultWithPath(
                "Data/GameInformation/Initial/LiveStartTime");
        }
        catch (Exception)
        {

        } 
        if (initTime != null)
        {
            // The start time is in milliseconds; a missing or non-positive value falls back to the
            // current local Unix time.
            long startTime = long.Parse(initTime.ToString());
            if (startTime > 0)
            {
                MatchStartTime = TimeSpan.FromMilliseconds(startTime);
                return;
            }
        }
        //如果无法加载到了开始时间则使用当前时间
        MatchStartTime = TimeSpan.FromMilliseconds(TimerExecutor.GetNowLocalUnixTime());
    }

    private void OnUpdateRefreeData(string dataPath)
    {
        var jsonData = VRSingleton<VRData>.Instance.GetResultWithPath(dataPath).ToString();
        if (jsonData != null)
        {
            // The referee event goes out on RefreePath, and the path is recorded so replay can
            // route it back to the referee handler.
            RefereeInfo info = JsonMapper.ToObject<RefereeInfo>(jsonData);
            //Final Triage
            if (CheckHost(info.Team))
            {
                HostEventDispatcher.DispathMsg(RefreePath, info);
            }
            else
            {
                VistorEventDispatcher.DispathMsg(RefreePath, info);
            }

            // Recorded after dispatching, so current listeners receive it once through the
            // dispatcher and later windows through replay.
            EventList[info] = dataPath;
        }
    }

    private void OnUpdateGameScore(string dataPath)
    {
        var jsonData = VRSingleton<VRData>.Instance.GetResultWithPath(dataPath).ToString();
        if (jsonData != null)
        {
            ScoreInfo info = JsonMapper.ToObject<ScoreInfo>(jsonData);

            if (CheckHost(info.Team))
            {
                HostEventDispatcher.DispathMsg(ScorePath, info);    
            }
            else
            {
                VistorEventDispatcher.DispathMsg(ScorePath, info);
            }

            EventList[info] = dataPath;
        }
    }

    /// <summary>
    /// A name that is not found gives -1 and counts as visitor; if both team names are equal, index
    /// 0 matches first and both route to host.
    /// </summary>
    public bool CheckHost(string teamName)
    {
        return (TeamsName.IndexOf(teamName) == 0 ? true : false);
    }
}
}
