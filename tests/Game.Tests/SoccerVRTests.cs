using System;
using GamesMedia.Host;
using RallaLia.UI;
using SoccerVR;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The football viewer from the launcher's start, on the server's match data (data/football).
    public class SoccerVRTests
    {
        static Transform Dialog
        {
            get { return VRSingleton<GlobalUIManager>.Instance.transform.Find("GlobalDialog"); }
        }

        static string DialogText()
        {
            return Dialog == null ? null : Dialog.Find("Message").GetComponent<Text>().text;
        }

        // Match 3 is announced only (no match data): the match scene's check fails, its dialog leads to Welcome.
        static void LaunchUnannouncedMatchAndGoToWelcome(HostSession session, bool byMessage)
        {
            EngineLoop.RunSeconds(2);
            if (byMessage) session.Execute("msg StartScene^startSoccerVR^MatchInfo^{\"behave\":\"live\",\"matchId\":3,\"defaultSlot\":0}");
            else FootBallInterface.Instance.InvokeFootBall("live", 0, 3);
            Assert.True(EngineLoop.RunUntil(() => DialogText() != null, 20));
            Assert.IsType<SceneFootball>(SceneManager.CurScene);
            Assert.Equal(Localization.Get(R.Lang.NoLiveStartTime), DialogText());
            session.Execute("click GlobalUIManager/GlobalDialog/OK");
            Assert.True(EngineLoop.RunUntil(() => SceneManager.CurScene is SceneWelcome && !SceneManager.IsLoading, 20));
        }

        [Fact]
        public void LaunchMessageRunsTheSplashStagesIntoTheMatchSceneWhoseBadDataReturnsToWelcome()
        {
            using (HostSession session = HostSession.Start())
            {
                LaunchUnannouncedMatchAndGoToWelcome(session, true);
                Assert.True(AssetBundleManager.HasInitialized && AssetManager.HasInitialized);
                Assert.Null(AndroidHost.LauncherApp.PushParameter);
            }
        }

        [Fact]
        public void WelcomeListsTheMatchesAndReturnGoesBackToTheLauncher()
        {
            using (HostSession session = HostSession.Start())
            {
                LaunchUnannouncedMatchAndGoToWelcome(session, false);
                VRData data = VRData.Instance;
                Assert.Equal("1", data.GetResultWithPath("Data/WelcomeData/Live/MatchID").ToString());
                Assert.Equal("3", data.GetResultWithPath("Data/WelcomeData/Trailer/MatchID").ToString());
                Assert.Equal(1, data.GetCountWithPath("Data/WelcomeData/Replay"));
                Assert.Equal("2", data.GetResultWithPath("Data/WelcomeData/Replay/0/MatchID").ToString());
                Assert.True(((Component)SceneManager.CurScene).transform.Find("UIRoot/Welcome").gameObject.activeSelf);

                Singleton<ContextManager>.Instance.OnBack();
                Assert.Null(SceneManager.CurScene);
                Assert.Null(Singleton<ContextManager>.Instance.OnCustomBack);
            }
        }

        [Fact]
        public void LinksToAMatchNotStartedShowTheNoticeAndUnknownLinksTheDataError()
        {
            using (HostSession session = HostSession.Start())
            {
                LaunchUnannouncedMatchAndGoToWelcome(session, true);
                Behavior.CreateWithString("live://live?MatchID=3").Eval();
                EngineLoop.RunFrame();
                Transform notice = ((Component)SceneManager.CurScene).transform.Find("UIRoot/WarnInfo");
                Assert.True(notice.gameObject.activeSelf);
                Assert.Matches("该场比赛尚未开始，将于\\d\\d时\\d\\d分开始比赛", notice.Find("Text").GetComponent<Text>().text);
                Assert.IsType<SceneWelcome>(SceneManager.CurScene);

                Assert.Null(Behavior.CreateWithString("ftp://elsewhere"));
                Assert.Equal(Localization.Get(R.Lang.DataError), DialogText());
            }
        }

        [Fact]
        public void ReplayLaunchOpensTheMatchSceneOnItsDefaultSlotWithScoreAndEventMarkers()
        {
            using (HostSession session = HostSession.Start())
            {
                EngineLoop.RunSeconds(2);
                session.Execute("msg StartScene^startSoccerVR^MatchInfo^{\"behave\":\"replay\",\"matchId\":2,\"defaultSlot\":1}");
                Assert.True(EngineLoop.RunUntil(() => SceneManager.CurScene is SceneFootball && ((SceneFootball)SceneManager.CurScene).CameraSlot != null
                    && ((SceneFootball)SceneManager.CurScene).CameraSlot.GetCurCameraSlot() != null, 20));
                SceneFootball scene = (SceneFootball)SceneManager.CurScene;
                Assert.Equal(LivingStatus.Review, scene.Status);
                Assert.Equal(VisualBackgroundType.Spidercam, scene.CameraSlot.CurVisualBackground);
                Transform arch = scene.transform.Find("UIRoot/ArchSliderController");
                Assert.True(arch.gameObject.activeSelf);
                Assert.Equal("2-1", arch.Find("Score/ScoreWindow/Score").GetComponent<Text>().text);
                Assert.Equal(3, arch.Find("EventWindows/HostArchEventLine/UpdateAnchor").childCount);
                Assert.Equal(2, arch.Find("EventWindows/VistorArchEventLine/UpdateAnchor").childCount);
                Assert.Null(DialogText());
            }
        }

        static SceneFootball OpenMatch(HostSession session, string behave, int match, int slot)
        {
            EngineLoop.RunSeconds(2);
            session.Execute("msg StartScene^startSoccerVR^MatchInfo^{\"behave\":\"" + behave + "\",\"matchId\":" + match + ",\"defaultSlot\":" + slot + "}");
            Assert.True(EngineLoop.RunUntil(() => SceneManager.CurScene is SceneFootball && ((SceneFootball)SceneManager.CurScene).CameraSlot != null
                && ((SceneFootball)SceneManager.CurScene).CameraSlot.GetCurCameraSlot() != null, 20));
            return (SceneFootball)SceneManager.CurScene;
        }

        [Fact]
        public void SlotSwitchesMoveTheWindowsAndLiveDirectorPushesGoBackToPublic()
        {
            using (HostSession session = HostSession.Start())
            {
                SceneFootball scene = OpenMatch(session, "live", 1, 1);
                Transform nav = scene.transform.Find("UIRoot/Navigation");
                // The director's push at 29:55 is already out: only Public is kept until Initial comes back.
                Assert.True(EngineLoop.RunUntil(() => scene.CameraSlot.CurVisualBackground == VisualBackgroundType.Public
                    && scene.CameraSlot.ExistSlots(VisualBackgroundType.SlideCamera), 20));
                Assert.Equal(new Vector3(0, -2, 6), nav.localPosition);
                Event_OnSwitchArgs seen = null;
                scene.Events.AddListener(SceneFootball.Event_OnSlotSwitch, m => seen = (Event_OnSwitchArgs)m);
                scene.CameraSlot.SwithSlot(VisualBackgroundType.SlideCamera);
                Assert.Equal(VisualBackgroundType.Public, seen.lst.VisualBackgroundType);
                Assert.Equal(VisualBackgroundType.SlideCamera, seen.cur.VisualBackgroundType);
                Assert.Equal(scene.Config.GetWindowConfig("SlideCamera_NavigationWindow").LocalPos, nav.localPosition);
                // The next director push comes at 30:15 of the match.
                session.Server.State.Clock = () => DateTime.UtcNow.AddSeconds(20);
                var watch = System.Diagnostics.Stopwatch.StartNew();
                while (scene.CameraSlot.CurVisualBackground != VisualBackgroundType.Public && watch.Elapsed.TotalSeconds < 5) EngineLoop.RunFrame();
                Assert.Equal(VisualBackgroundType.Public, scene.CameraSlot.CurVisualBackground);
                Assert.Equal(new Vector3(0, -2, 6), nav.localPosition);
                VRData.Instance.StopPush();
            }
        }

        [Fact]
        public void EachSlotPlaysItsOwnStreamWithAPipScreenOnTheMovingCameras()
        {
            using (HostSession session = HostSession.Start())
            {
                SceneFootball scene = OpenMatch(session, "replay", 2, 1);
                FootballPlayer player = scene.Get<FootballPlayer>();
                var address = typeof(FootballPlayer).GetField("currentVideoAddress", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                Assert.EndsWith("/football/2/Spidercam_replay.mp4", (string)address.GetValue(player));
                Assert.Same(scene.CameraSlotEnv.VIP_FeiMao, player.VideoInterface.VitrualScreen.transform.parent.gameObject);
                scene.CameraSlot.SwithSlot(VisualBackgroundType.SlideCamera);
                EngineLoop.RunFrame();
                Assert.EndsWith("/football/2/SlideCamera_replay.mp4", (string)address.GetValue(player));
                Assert.Same(scene.CameraSlotEnv.VIP_DianTu, player.VideoInterface.VitrualScreen.transform.parent.gameObject);
            }
        }
    }
}
