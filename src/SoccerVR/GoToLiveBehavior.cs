using System;
using UnityEngine;
using LitJson;
using Object = UnityEngine.Object;

namespace SoccerVR
{
    public partial class GoToLiveBehavior : Behavior
    {
        /// <summary>
        /// Start time of a trailer match, set by CheckMatchStart and shown in the notice as
        /// two-digit hours and minutes.
        /// </summary>
        public TimeSpan TimeStamp;
        /// <summary>
        /// Set when the notice opens and cleared only by UnfresszeFromWarning. While it is set,
        /// Eval neither reopens the notice nor loads the scene, even if the match has since
        /// started.
        /// </summary>
        bool AddFreeze = false;
        /// <summary>
        /// Created once on first need. The `!warning` test uses Unity's object truth check, so an
        /// instance that was destroyed is created again.
        /// </summary>
        private WarningInfo warning;

        public override void Eval()
        {
            if (CheckMatchStart())
            {
                if (!AddFreeze)
                {
                    int matchID;
                    if (!int.TryParse(behaviorData.Replace("live://live?MatchID=", string.Empty), out matchID))
                    {
                        VRSingleton<GlobalUIManager>.Instance.Show(string.Format("{0}:MatchId为空", Localization.Get(R.Lang.DataError)), null, null, string.Empty, string.Empty, GlobalUIIcon.Error);
                    }
                    else
                    {
                        // The false flag marks a live match; GoToReplayBehavior passes true.
                        BaseScene<SceneFootball, MatchInfo>.Goto("SoccerVR/Scenes/Football", new MatchInfo(matchID, false));
                    }
                }
            }
            else
            {
                if (!AddFreeze)
                {
                    if (!warning)
                    {
                        warning = UITools.AddChild<WarningInfo>(SceneManager.CurScene.UIRoot.gameObject, AssetManager.Load<GameObject>("Prefabs\\WarnInfo"));
                    }
                    // {0:00} pads to two digits, so 9 hours and 5 minutes appear as "09" and "05".
                    // UnfresszeFromWarning is passed as the callback, and it is the only place
                    // that clears AddFreeze.
                    warning.SetMessageBoxShow("公告", string.Format("该场比赛尚未开始，将于{0:00}时{1:00}分开始比赛，敬请期待！", TimeStamp.Hours, TimeStamp.Minutes), 0.1f, UnfresszeFromWarning);
                    AddFreeze = true;
                }
            }
        }

        bool CheckMatchStart()
        {
            string tempMatchID = behaviorData.Split(new char[1] { '=' })[1];
            TimeSpan tempTimeSpan = new TimeSpan();

            bool liveExsit = VRSingleton<VRData>.Instance.ExistWithPath("Data/WelcomeData/Live");
            bool trailerExsit = VRSingleton<VRData>.Instance.ExistWithPath("Data/WelcomeData/Trailer");
            bool replayExsit = VRSingleton<VRData>.Instance.ExistWithPath("Data/WelcomeData/Replay");
            JsonData liveData = null;
            JsonData trailerData = null;
            JsonData replayData = null;

            if (liveExsit)
            {
                liveData = JsonMapper.ToObject(VRSingleton<VRData>.Instance.GetResultWithPath("Data/WelcomeData/Live").ToString());
            }

            if (trailerExsit)
            {
                trailerData = JsonMapper.ToObject(VRSingleton<VRData>.Instance.GetResultWithPath("Data/WelcomeData/Trailer").ToString());
            }

            if (replayExsit)
            {
                replayData = JsonMapper.ToObject(VRSingleton<VRData>.Instance.GetResultWithPath("Data/WelcomeData/Replay").ToString());
            }

            bool isStarted = false;
            // The sources are checked in order: a matching live entry wins, then a matching
            // trailer, then the replay list. If nothing matches before it, the replay list alone
            // decides.
            if (liveData != null && liveData.Keys.Contains("MatchID") && tempMatchID == liveData["MatchID"].ToString())
            {
                isStarted = true;
            }
            else if (trailerData != null && trailerData.Keys.Contains("MatchID") && tempMatchID == trailerData["MatchID"].ToString())
            {
                // GetTimeInfo decides whether the trailer match has started and supplies its time,
                // which is stored in TimeStamp either way.
                isStarted = GetTimeInfo(trailerData, out tempTimeSpan);
                TimeStamp = tempTimeSpan;
            }
            else if (replayData != null)
            {
                if (replayData.Count > 0)
                {
                    // The replay data is read as an array. Any entry with an equal MatchID makes
                    // the result true.
                    for (int i = 0; i < replayData.Count; i++)
                    {
                        JsonData tempReplayData = replayData[i];

                        if (tempReplayData.Keys.Contains("MatchID") && tempMatchID == tempReplayData["MatchID"].ToString())
                        {
                            isStarted = true;
                        }
                    }
                }
            }
            else
            {
                // Reached only when neither live nor trailer matched and there is no replay data.
                return false;
            }

            return isStarted;
        }

        private void UnfresszeFromWarning()
        {
            AddFreeze = false;
        }
    }
}
