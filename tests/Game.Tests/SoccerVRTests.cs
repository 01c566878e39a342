/*
 * Runs the football viewer end to end inside a HostSession that each test starts and disposes.
 * Tests move the engine forward with EngineLoop and drive it with text commands through
 * session.Execute: msg, click, enter, exit, call, add, send, net, focus and frames. Most tests
 * reach a SceneFootball through OpenMatch, which sends a StartScene launcher message and waits
 * until a camera slot is current. Three tests reach the Welcome scene through a match whose data
 * check fails. Timed live pushes are released by moving session.Server.State.Clock forward, and
 * DialogText is the shared way to read the global prompt.
 */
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
        /// <summary>
        /// Looks up the GlobalDialog child of the GlobalUIManager singleton again on each read, so
        /// it reflects the dialog as it is now; it is null when that child is absent.
        /// </summary>
        static Transform Dialog
        {
            get { return VRSingleton<GlobalUIManager>.Instance.transform.Find("GlobalDialog"); }
        }

        /// <summary>
        /// Folds "no dialog object" and "dialog inactive" into null, so callers can treat null as
        /// "no prompt showing" and wait with RunUntil(() =&gt; DialogText() != null).
        /// </summary>
        static string DialogText()
        {
            // Both checks come before the Message lookup, so an inactive dialog's old text is
            // never returned.
            return Dialog == null || !Dialog.gameObject.activeSelf ? null : Dialog.Find("Message").GetComponent<Text>().text;
        }

        // Match 3 is announced only (no match data): the match scene's check fails, its dialog leads to Welcome.
        static void LaunchUnannouncedMatchAndGoToWelcome(HostSession session, bool byMessage)
        {
            // Two seconds of engine time pass before each launch, as in every launch path in this
            // class, before the StartScene message or direct call is made.
            EngineLoop.RunSeconds(2);
            // Both branches ask for the same match: the message carries behave "live", matchId 3
            // and defaultSlot 0 as '^'-separated fields ending in JSON, and the direct call passes
            // "live", 0 and 3.
            if (byMessage) session.Execute("msg StartScene^startSoccerVR^MatchInfo^{\"behave\":\"live\",\"matchId\":3,\"defaultSlot\":0}");
            else FootBallInterface.Instance.InvokeFootBall("live", 0, 3);
            // The dialog is awaited rather than read at once because the scene load and its data
            // check take frames; the assertion fails if nothing shows within the timeout.
            Assert.True(EngineLoop.RunUntil(() => DialogText() != null, 20));
            // The prompt is raised while SceneFootball is current, so the match scene has loaded
            // before its data check fails.
            Assert.IsType<SceneFootball>(SceneManager.CurScene);
            Assert.Equal(Localization.Get(R.Lang.NoLiveStartTime), DialogText());
            // Only the OK click moves the flow to Welcome; the wait below also requires IsLoading
            // to be false, so later lookups see a finished scene.
            session.Execute("click GlobalUIManager/GlobalDialog/OK");
            Assert.True(EngineLoop.RunUntil(() => SceneManager.CurScene is SceneWelcome && !SceneManager.IsLoading, 20));
        }

        [Fact]
        public void LaunchMessageRunsTheSplashStagesIntoTheMatchSceneWhoseBadDataReturnsToWelcome()
        {
            // Disposing the session at the end of the using block ends each test's host, so tests
            // do not share a running session.
            using (HostSession session = HostSession.Start())
            {
                // true selects the launcher message path rather than the direct FootBallInterface
                // call.
                LaunchUnannouncedMatchAndGoToWelcome(session, true);
                // Both managers report initialized after the launch, which shows the splash stages
                // ran on the way to the match scene.
                Assert.True(AssetBundleManager.HasInitialized && AssetManager.HasInitialized);
                // The launcher's push parameter is empty once the launch has been handled.
                Assert.Null(AndroidHost.LauncherApp.PushParameter);
            }
        }

        [Fact]
        public void WelcomeListsTheMatchesAndReturnGoesBackToTheLauncher()
        {
            using (HostSession session = HostSession.Start())
            {
                LaunchUnannouncedMatchAndGoToWelcome(session, false);
                // CurScene is cast to Component to reach its transform; the Welcome panel lives
                // under the scene's UIRoot.
                Transform welcome = ((Component)SceneManager.CurScene).transform.Find("UIRoot/Welcome");
                Assert.True(welcome.gameObject.activeSelf);
                // Row titles come from the server's match data: one row for the live match, one
                // for the trailer, then the replay list.
                Assert.Equal("北京国安 vs 上海上港", welcome.Find("Live/LiveMatch/Title").GetComponent<Text>().text);
                Assert.Equal("北京国安 vs 广州恒大", welcome.Find("Trailer/TrailerMatch/Title").GetComponent<Text>().text);
                Transform replays = welcome.Find("Replays/List");
                Assert.Equal("广州恒大 vs 山东鲁能", replays.GetChild(0).Find("ReplayMatch/Title").GetComponent<Text>().text);
                // The replay list has one filled row; the second child stays inactive, so unused
                // rows are hidden rather than removed.
                Assert.False(replays.GetChild(1).gameObject.activeSelf);

                // Going back from Welcome leaves the viewer entirely: no scene stays current, and
                // the custom back handler is cleared.
                Singleton<ContextManager>.Instance.OnBack();
                Assert.Null(SceneManager.CurScene);
                Assert.Null(Singleton<ContextManager>.Instance.OnCustomBack);
            }
        }

        [Fact]
        public void WelcomeRowsOpenTheirMatchOrTheNoticeOfOneNotStartedAndUnknownLinksTheDataError()
        {
            using (HostSession session = HostSession.Start())
            {
                LaunchUnannouncedMatchAndGoToWelcome(session, true);
                // Clicks take the full hierarchy path from the SoccerVR root, so the Welcome root
                // is spelled out once here.
                const string welcome = "SoccerVR/Scenes/Welcome/UIRoot/Welcome";
                // The rows take clicks once their BehaviorTrigger has started.
                EngineLoop.RunFrame();
                // The trailer row is not started, so the click opens the notice panel and the
                // scene stays Welcome, as checked below.
                session.Execute("click " + welcome + "/Trailer/TrailerMatch/Title");
                Transform notice = ((Component)SceneManager.CurScene).transform.Find("UIRoot/WarnInfo");
                Assert.True(notice.gameObject.activeSelf);
                // The pattern accepts any start time written as two digits of hour and two of
                // minute, so the check does not depend on when the test runs.
                Assert.Matches("该场比赛尚未开始，将于\\d\\d时\\d\\d分开始比赛", notice.Find("Text").GetComponent<Text>().text);
                Assert.IsType<SceneWelcome>(SceneManager.CurScene);

                // A link with an unknown scheme gives no Behavior, and the call raises the
                // DataError dialog on its own.
                Assert.Null(Behavior.CreateWithString("ftp://elsewhere"));
                Assert.Equal(Localization.Get(R.Lang.DataError), DialogText());
                // The dialog is dismissed before the replay row is clicked.
                session.Execute("click GlobalUIManager/GlobalDialog/OK");
                session.Execute("click " + welcome + "/Replays/List/Replay/ReplayMatch");
                // The replay row loads the match scene, which opens in Review status with the
                // replay's final score.
                Assert.True(EngineLoop.RunUntil(() => SceneManager.CurScene is SceneFootball && !SceneManager.IsLoading, 20));
                SceneFootball scene = (SceneFootball)SceneManager.CurScene;
                Assert.Equal(LivingStatus.Review, scene.Status);
                Assert.Equal("2-1", scene.transform.Find("UIRoot/ArchSliderController/ShowStage/Score/ScoreWindow/Score").GetComponent<Text>().text);
            }
        }

        [Fact]
        public void ReplayLaunchOpensTheMatchSceneOnItsDefaultSlotAndPositionWithScoreAndEventMarkers()
        {
            using (HostSession session = HostSession.Start())
            {
                EngineLoop.RunSeconds(2);
                // Replay of match 2 on slot 1, with progress 600000 ms, that is ten minutes into
                // the match.
                session.Execute("msg StartScene^startSoccerVR^MatchInfo^{\"behave\":\"replay\",\"matchId\":2,\"defaultSlot\":1,\"progress\":600000}");
                // CameraSlot and its current slot can still be null while the scene is already
                // current, so all three conditions are checked before the scene is used.
                Assert.True(EngineLoop.RunUntil(() => SceneManager.CurScene is SceneFootball && ((SceneFootball)SceneManager.CurScene).CameraSlot != null
                    && ((SceneFootball)SceneManager.CurScene).CameraSlot.GetCurCameraSlot() != null, 20));
                SceneFootball scene = (SceneFootball)SceneManager.CurScene;
                // The first frame seeks to the launcher's progress (ms).
                Assert.True(EngineLoop.RunUntil(() => scene.Player.VideoInterface.VideopPlayer.CurPos() >= 600000, 10));
                Assert.Equal(LivingStatus.Review, scene.Status);
                // defaultSlot 1 opens on the Spidercam background, for replay match 2 here and for
                // live match 1 in the slot-switch test.
                Assert.Equal(VisualBackgroundType.Spidercam, scene.CameraSlot.CurVisualBackground);
                Transform arch = scene.transform.Find("UIRoot/ArchSliderController");
                Assert.True(arch.gameObject.activeSelf);
                Assert.Equal("2-1", arch.Find("ShowStage/Score/ScoreWindow/Score").GetComponent<Text>().text);
                // Match 2's events give three markers on the host line and two on the visitor
                // line.
                Assert.Equal(3, arch.Find("HiddenStage/EventWindows/HostArchEventLine/UpdateAnchor").childCount);
                Assert.Equal(2, arch.Find("HiddenStage/EventWindows/VistorArchEventLine/UpdateAnchor").childCount);
                // No dialog is showing, so this launch passed the data check that fails for match
                // 3.
                Assert.Null(DialogText());
            }
        }

        /// <summary>
        /// Builds the MatchInfo JSON from its arguments: ("replay", 2, 1) gives
        /// {"behave":"replay","matchId":2,"defaultSlot":1}, with no progress field, unlike the
        /// replay launch above. The failure message names the current scene and dialog text, so a
        /// launch that stalls shows where it stopped.
        /// </summary>
        static SceneFootball OpenMatch(HostSession session, string behave, int match, int slot)
        {
            EngineLoop.RunSeconds(2);
            session.Execute("msg StartScene^startSoccerVR^MatchInfo^{\"behave\":\"" + behave + "\",\"matchId\":" + match + ",\"defaultSlot\":" + slot + "}");
            Assert.True(EngineLoop.RunUntil(() => SceneManager.CurScene is SceneFootball && ((SceneFootball)SceneManager.CurScene).CameraSlot != null
                && ((SceneFootball)SceneManager.CurScene).CameraSlot.GetCurCameraSlot() != null, 20), "scene " + SceneManager.CurScene + " dialog " + DialogText());
            return (SceneFootball)SceneManager.CurScene;
        }

        [Fact]
        public void SlotSwitchesMoveTheWindowsAndLiveDirectorPushesGoBackToPublic()
        {
            using (HostSession session = HostSession.Start())
            {
                SceneFootball scene = OpenMatch(session, "live", 1, 1);
                Transform nav = scene.transform.Find("UIRoot/Navigation");
                // Window positions come from the scene config under keys of the form
                // "<slot>_<window>", so the navigation starts at the Spidercam entry.
                Assert.Equal(scene.Config.GetWindowConfig("Spidercam_NavigationWindow").LocalPos, nav.localPosition);
                Event_OnSwitchArgs seen = null;
                // The listener keeps the last switch arguments: lst is the slot left and cur the
                // slot entered.
                scene.Events.AddListener(SceneFootball.Event_OnSlotSwitch, m => seen = (Event_OnSwitchArgs)m);
                // No frame runs between the switch and the checks, so the switch event and the
                // window move happen within the SwithSlot call.
                scene.CameraSlot.SwithSlot(VisualBackgroundType.SlideCamera);
                Assert.Equal(VisualBackgroundType.Spidercam, seen.lst.VisualBackgroundType);
                Assert.Equal(VisualBackgroundType.SlideCamera, seen.cur.VisualBackgroundType);
                Assert.Equal(scene.Config.GetWindowConfig("SlideCamera_NavigationWindow").LocalPos, nav.localPosition);
                // The director's next push comes at 30:15 of the match: only Public is kept until Initial comes back.
                session.Server.State.Clock = () => DateTime.UtcNow.AddSeconds(20);
                // A real-time stopwatch bounds the frame-by-frame loop to five seconds; if it runs
                // out, the assertion below fails.
                var watch = System.Diagnostics.Stopwatch.StartNew();
                while (scene.CameraSlot.CurVisualBackground != VisualBackgroundType.Public && watch.Elapsed.TotalSeconds < 5) EngineLoop.RunFrame();
                Assert.Equal(VisualBackgroundType.Public, scene.CameraSlot.CurVisualBackground);
                // On Public the navigation window sits at (0, -2, 6), checked as a literal rather
                // than read from the config.
                Assert.Equal(new Vector3(0, -2, 6), nav.localPosition);
                // The director push names its target slot by name, so the test waits until a slot
                // with that name exists before sending the push.
                Assert.True(EngineLoop.RunUntil(() => scene.CameraSlot.GetSlotByName("轨道") != null, 5));
                // The push goes in as a native message to PluginManager.ReceiveNativeMessage: the
                // message name, then '^', then JSON with the data Path and the Data written there.
                session.Execute("send PluginManager ReceiveNativeMessage VRData_ReceivePush^{\"Path\":\"Data/GameInformation/RealTime/Push/Director\",\"Data\":{\"Action\":{\"SwitchScene\":\"轨道\"}}}");
                EngineLoop.RunFrames(2);
                // After two frames the named slot is current, which here is the SlideCamera
                // background.
                Assert.Equal(VisualBackgroundType.SlideCamera, scene.CameraSlot.CurVisualBackground);
                // A Shutdown push ends the match, and the viewer shows the EndMatch prompt.
                session.Execute("send PluginManager ReceiveNativeMessage VRData_ReceivePush^{\"Path\":\"Data/GameInformation/RealTime/Push/Director\",\"Data\":{\"Shutdown\":true}}");
                EngineLoop.RunFrames(2);
                Assert.Equal(Localization.Get(R.Lang.EndMatch), DialogText());
                // Pushes are stopped before the session is disposed.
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
                // currentVideoAddress is a private instance field read through reflection, so
                // renaming it breaks this test at run time.
                var address = typeof(FootballPlayer).GetField("currentVideoAddress", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                // The stream address ends in /football/<match>/<slot>_<behave>.mp4: match 2,
                // Spidercam, replay.
                Assert.EndsWith("/football/2/Spidercam_replay.mp4", (string)address.GetValue(player));
                // The picture-in-picture screen hangs under a slot-specific object: VIP_FeiMao for
                // Spidercam and VIP_DianTu for SlideCamera.
                Assert.Same(scene.CameraSlotEnv.VIP_FeiMao, player.VideoInterface.VitrualScreen.transform.parent.gameObject);
                scene.CameraSlot.SwithSlot(VisualBackgroundType.SlideCamera);
                // One frame passes before the address is read again; the switch event, by
                // contrast, was checked with no frame.
                EngineLoop.RunFrame();
                Assert.EndsWith("/football/2/SlideCamera_replay.mp4", (string)address.GetValue(player));
                Assert.Same(scene.CameraSlotEnv.VIP_DianTu, player.VideoInterface.VitrualScreen.transform.parent.gameObject);
                // The Public stream has no picture-in-picture part: the last slot's screen goes.
                scene.CameraSlot.SwithSlot(VisualBackgroundType.Public);
                // The screen is gone as soon as SwithSlot returns, with no frame run.
                Assert.Null(player.VideoInterface.VitrualScreen);
            }
        }

        [Fact]
        public void TheChooserHidesSlotsTheMatchLacksAndAClickSwitchesAndHighlights()
        {
            using (HostSession session = HostSession.Start())
            {
                SceneFootball scene = OpenMatch(session, "replay", 2, 1);
                // Two frames pass before the chooser is read.
                EngineLoop.RunFrames(2);
                Transform chooser = scene.transform.Find("UIRoot/Navigation/navigation");
                // ArmRight stays inactive on this replay of match 2.
                Assert.False(chooser.Find("ArmRight").gameObject.activeSelf);
                // The click targets the chooser's SlideCamera button, and the switch takes effect
                // before the next line runs.
                session.Execute("click SoccerVR/Scenes/Football/UIRoot/Navigation/navigation/SlideCamera");
                Assert.Equal(VisualBackgroundType.SlideCamera, scene.CameraSlot.CurVisualBackground);
                // Highlighting is done through overrideSprite; the sprite names, spelling
                // included, are the ones in the assets.
                Assert.Equal("selectedSprite", chooser.Find("SlideCamera/targetSprite").GetComponent<Image>().overrideSprite.name);
                Assert.Equal("normarSprite", chooser.Find("Spidercam/targetSprite").GetComponent<Image>().overrideSprite.name);
            }
        }

        [Fact]
        public void LosingTheFocusPausesTheMatchAndGettingItBackPlaysOn()
        {
            using (HostSession session = HostSession.Start())
            {
                // The player interface is taken once and queried directly, so the state checks
                // need no scene lookups.
                VideoPlayer.IVideoPlayer player = OpenMatch(session, "replay", 2, 1).Player.VideoInterface.VideopPlayer;
                // Play must be running before focus changes, otherwise a pause could not be told
                // apart from a stream that has not started.
                Assert.True(EngineLoop.RunUntil(() => player.CurState() == VideoPlayer.PlayState.PLAYING, 10));
                // Pause on focus loss and resume on focus return both take effect within the
                // command, as no frame runs before either check.
                session.Execute("focus false");
                Assert.Equal(VideoPlayer.PlayState.PAUSED, player.CurState());
                session.Execute("focus true");
                Assert.Equal(VideoPlayer.PlayState.PLAYING, player.CurState());
            }
        }

        [Fact]
        public void NetworkChangesStopReloadOrPauseThePlayerWithAPrompt()
        {
            using (HostSession session = HostSession.Start())
            {
                SceneFootball scene = OpenMatch(session, "replay", 2, 1);
                VideoPlayer.IVideoPlayer player = scene.Player.VideoInterface.VideopPlayer;
                Assert.True(EngineLoop.RunUntil(() => player.CurState() == VideoPlayer.PlayState.PLAYING, 10));
                // Thirteen seconds of play put the position well past the start before the network
                // changes.
                EngineLoop.RunSeconds(13);
                long position = player.CurPos();
                try
                {
                    // Losing the network stops the player and keeps its position within 100 ms of
                    // where it was.
                    session.Execute("net NotReachable");
                    Assert.Equal(VideoPlayer.PlayState.STOPPED, player.CurState());
                    Assert.InRange(player.CurPos(), position, position + 100);
                    // Wi-Fi again: the replay is reloaded and goes on from where it stopped.
                    session.Execute("net ReachableViaLocalAreaNetwork");
                    // The reload is awaited because it takes frames; the position check shows play
                    // goes on from the stop, not from zero.
                    Assert.True(EngineLoop.RunUntil(() => player.CurState() == VideoPlayer.PlayState.PLAYING && player.CurPos() >= position, 10));
                    // Moving to a carrier network pauses at once and asks with the NoWifiWarning
                    // prompt; OK resumes play.
                    session.Execute("net ReachableViaCarrierDataNetwork");
                    Assert.Equal(VideoPlayer.PlayState.PAUSED, player.CurState());
                    Assert.Equal(Localization.Get(R.Lang.NoWifiWarning), DialogText());
                    session.Execute("click GlobalUIManager/GlobalDialog/OK");
                    Assert.Equal(VideoPlayer.PlayState.PLAYING, player.CurState());
                }
                finally
                {
                    // Reachability is set back to the local network even when an assertion fails.
                    Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                }
            }
        }

        [Fact]
        public void LivePushesMoveTheScoreboardAndTheLastEndsTheMatch()
        {
            using (HostSession session = HostSession.Start())
            {
                // Live match 1 on slot 0 starts with a 1-0 score.
                SceneFootball scene = OpenMatch(session, "live", 1, 0);
                Transform arch = scene.transform.Find("UIRoot/ArchSliderController");
                Assert.Equal("1-0", arch.Find("ShowStage/Score/ScoreWindow/Score").GetComponent<Text>().text);
                // The AfterTheGame push comes at 105:00 of the match, which began 30 minutes ago.
                session.Server.State.Clock = () => DateTime.UtcNow.AddMinutes(75.5);
                var watch = System.Diagnostics.Stopwatch.StartNew();
                while (DialogText() == null && watch.Elapsed.TotalSeconds < 5) EngineLoop.RunFrame();
                // Pushes are stopped before the checks, so later pushes cannot change what is
                // checked.
                VRData.Instance.StopPush();
                Assert.Equal("1-1", arch.Find("ShowStage/Score/ScoreWindow/Score").GetComponent<Text>().text);
                // The visitor line grows to three markers. The third is a clone named
                // "ExchangeEventPoint(Clone) 2", whose Info shows the two players of the exchange.
                Assert.Equal(3, arch.Find("HiddenStage/EventWindows/VistorArchEventLine/UpdateAnchor").childCount);
                Transform exchange = arch.Find("HiddenStage/EventWindows/VistorArchEventLine/UpdateAnchor/ExchangeEventPoint(Clone) 2/Info");
                Assert.Equal("冯潇霆", exchange.Find("PlayerName1").GetComponent<Text>().text);
                Assert.Equal("黄博文", exchange.Find("PlayerName2").GetComponent<Text>().text);
                Assert.Equal(Localization.Get(R.Lang.EndMatch), DialogText());
                session.Execute("click GlobalUIManager/GlobalDialog/OK");
                // OK on the EndMatch prompt leaves the match for Welcome.
                Assert.True(EngineLoop.RunUntil(() => SceneManager.CurScene is SceneWelcome && !SceneManager.IsLoading, 20));
            }
        }
        [Fact]
        public void TheArchSliderSwapsStagesOnHoverAndItsVideoControlsPauseAndShowProgress()
        {
            using (HostSession session = HostSession.Start())
            {
                SceneFootball scene = OpenMatch(session, "replay", 2, 1);
                const string arch = "SoccerVR/Scenes/Football/UIRoot/ArchSliderController";
                // The gaze resting on the arch: its HoverBlock hands each frame's hover to the arch's handler.
                session.Execute("enter " + arch + "/BackgroundHover");
                session.Execute("frames 2");
                Transform root = scene.transform.Find("UIRoot/ArchSliderController");
                // While hovered, the stages swap: ScoreWindow moves under HiddenStage and
                // EventWindows under ShowStage; leaving, as checked later, puts ScoreWindow back
                // under ShowStage.
                Assert.Same(root.Find("HiddenStage"), root.GetComponent<ArchSliderController>().ScoreWindow.transform.parent);
                Assert.Same(root.Find("ShowStage"), root.GetComponent<ArchSliderController>().EventWindows.transform.parent);
                ArchVideoControllor controls = root.GetComponent<ArchSliderController>().VideoController;
                Assert.True(controls.gameObject.activeInHierarchy);
                // A new stream's first frame gives the controls its length; the bar then follows the player.
                scene.CameraSlot.SwithSlot(VisualBackgroundType.SlideCamera);
                // The Pause button shows once the new stream's first frame has reached the
                // controls.
                Assert.True(EngineLoop.RunUntil(() => controls.Pause.gameObject.activeSelf, 10));
                EngineLoop.RunSeconds(60);
                Image bar = controls.transform.Find("ProgressBar").GetComponent<Image>();
                // fillAmount is the played fraction of the stream as a 0–1 value, and after a
                // minute of play it must fall in this narrow range.
                Assert.InRange(bar.fillAmount, 0.396f, 0.4f);
                session.Execute("click " + arch + "/ShowStage/ArchVideoControllor/Pause");
                Assert.Equal(VideoPlayer.PlayState.PAUSED, scene.Player.VideoInterface.VideopPlayer.CurState());
                Assert.True(controls.Play.gameObject.activeSelf);
                session.Execute("click " + arch + "/ShowStage/ArchVideoControllor/Play");
                // The fill is taken right after Play, so the check below shows the bar moves again
                // after a pause.
                float resumed = bar.fillAmount;
                EngineLoop.RunSeconds(120);
                Assert.True(bar.fillAmount > resumed, "bar " + bar.fillAmount + " after play " + resumed);
                session.Execute("exit " + arch + "/BackgroundHover");
                // Leaving the hover puts ScoreWindow back under ShowStage.
                Assert.Same(root.Find("ShowStage"), root.GetComponent<ArchSliderController>().ScoreWindow.transform.parent);
                // Leaving destroys the player before the controls, which then have nothing to unhook.
                session.Execute("call SoccerVR/Scenes/Football/UIRoot/Navigation NavigationWindow.Exit");
                Assert.True(EngineLoop.RunUntil(() => SceneManager.CurScene is SceneWelcome && !SceneManager.IsLoading, 20));
                // EngineLoop.Exceptions collects errors thrown during frames; an empty list means
                // the teardown of player and controls raised none.
                Assert.Empty(EngineLoop.Exceptions);
            }
        }
        [Fact]
        public void TheWindowsSwitchTheirGroupsShowAPlayersCardFollowTheVolumeAndExitToWelcome()
        {
            using (HostSession session = HostSession.Start())
            {
                SceneFootball scene = OpenMatch(session, "replay", 2, 1);
                const string ui = "SoccerVR/Scenes/Football/UIRoot";
                // WindowMsgDef values travel as their int value in the command text, and the
                // broadcast reaches every window under UIRoot.
                session.Execute("call " + ui + " UIManager.BroadcastWindowMessage " + (int)WindowMsgDef.PlayerListVistitor);
                Transform info = scene.transform.Find("UIRoot/PlayerInfo");
                // The visitor player list hides team_1, so only team_2 shows.
                Assert.False(info.Find("team_1").gameObject.activeSelf);
                // Putting the pointer on a player's cell fills the detail card for that player.
                session.Execute("enter " + ui + "/PlayerInfo/team_2/Players-1/Player-1");
                Transform card = info.Find("detailWindow");
                Assert.Equal("于大宝", card.Find("playerDetailController/PlayerName").GetComponent<Text>().text);
                Assert.Equal("山东鲁能", card.Find("teamName").GetComponent<Text>().text);
                // Card name and value are joined with a space so both are checked in one
                // comparison.
                Assert.Equal("红牌 1", card.Find("cardName").GetComponent<Text>().text + " " + card.Find("cardValue").GetComponent<Text>().text);
                session.Execute("call " + ui + " UIManager.BroadcastWindowMessage " + (int)WindowMsgDef.TeamStatisticsVisitor);
                // Visitor statistics show page_2 and hide page_1.
                Assert.False(scene.transform.Find("UIRoot/Statistic/page_1").gameObject.activeSelf);
                Assert.True(scene.transform.Find("UIRoot/Statistic/page_2").gameObject.activeSelf);
                session.Execute("call " + ui + " UIManager.BroadcastWindowMessage " + (int)WindowMsgDef.SettingVolume);
                Text volume = scene.transform.Find("UIRoot/Setting/valueText").GetComponent<Text>();
                Assert.Equal("50%", volume.text);
                // The app reports every volume change back.
                PluginManager.Plugin.SetCurrentVolume(7);
                EngineLoop.RunFrames(2);
                Assert.Equal("70%", volume.text);
                session.Execute("call " + ui + "/Navigation NavigationWindow.Exit");
                Assert.True(EngineLoop.RunUntil(() => SceneManager.CurScene is SceneWelcome && !SceneManager.IsLoading, 20));
            }
        }

        [Fact]
        public void SettingStepsShowTheDevicesBrightnessAndAClickSetsBrightnessOrVolume()
        {
            using (HostSession session = HostSession.Start())
            {
                SceneFootball scene = OpenMatch(session, "replay", 2, 1);
                // Two frames pass before the setting messages are broadcast.
                EngineLoop.RunFrames(2);
                const string ui = "SoccerVR/Scenes/Football/UIRoot";
                session.Execute("call " + ui + " UIManager.BroadcastWindowMessage " + (int)WindowMsgDef.SettingBrightness);
                Transform setting = scene.transform.Find("UIRoot/Setting");
                Text value = setting.Find("valueText").GetComponent<Text>();
                // The brightness step starts from the device's value, shown as 60%.
                Assert.Equal("60%", value.text);
                session.Execute("click " + ui + "/Setting/percent/3");
                // The pointer leaves the step after the click and before the value is read.
                session.Execute("exit " + ui + "/Setting/percent/3");
                Assert.Equal("30%", value.text);
                // Step 3 shows 30% and sets the launcher's brightness to 77.
                Assert.Equal(77, AndroidHost.LauncherApp.Brightness);
                // Only the clicked step shows its selected mark.
                Assert.True(setting.Find("percent/3/selected").gameObject.activeSelf);
                Assert.False(setting.Find("percent/4/selected").gameObject.activeSelf);
                session.Execute("call " + ui + " UIManager.BroadcastWindowMessage " + (int)WindowMsgDef.SettingVolume);
                session.Execute("click " + ui + "/Setting/percent/9");
                // On the volume page, step 9 shows 90% and sets the launcher's volume to 14.
                Assert.Equal(14, AndroidHost.LauncherApp.Volume);
                Assert.Equal("90%", value.text);
            }
        }

        [Fact]
        public void TheSceneHeldVideoMenuTogglesInFrontOfTheHeadWithTheReplaysProgress()
        {
            using (HostSession session = HostSession.Start())
            {
                SceneFootball scene = OpenMatch(session, "replay", 2, 1);
                // Both panel fields are added as null, so the check below shows the menu finds
                // MovieProgressPanel itself, under UIRoot.
                session.Execute("add SoccerVR/Scenes/Football/VideoMenu PolyControlPanel(WindowsOpen=null; MovieProgressPanel=null)");
                PolyControlPanel menu = scene.transform.Find("VideoMenu").GetComponent<PolyControlPanel>();
                Assert.Same(scene.transform.Find("UIRoot"), menu.MovieProgressPanel.transform.parent);
                // The time text ends with the replay's full length of 95:00; the wait allows for
                // the first update to arrive.
                Assert.True(EngineLoop.RunUntil(() => menu.MovieProgressPanel.transform.Find("time").GetComponent<Text>().text.EndsWith("/95:00"), 5));
                // Each VideoMenu broadcast toggles the menu, so the first hides it and the second
                // shows it again.
                session.Execute("call SoccerVR/Scenes/Football/UIRoot UIManager.BroadcastWindowMessage " + (int)WindowMsgDef.VideoMenu);
                Assert.False(menu.gameObject.activeSelf);
                session.Execute("call SoccerVR/Scenes/Football/UIRoot UIManager.BroadcastWindowMessage " + (int)WindowMsgDef.VideoMenu);
                Assert.True(menu.gameObject.activeSelf);
                // When shown, the menu is placed ten units along the head's forward direction.
                Assert.Equal(VRManager.Viewer.Head.forward * 10f, menu.transform.position);
            }
        }

        [Fact]
        public void VipTabsShowOneGroupAtATime()
        {
            using (HostSession session = HostSession.Start())
            {
                SceneFootball scene = OpenMatch(session, "replay", 2, 1);
                const string tabs = "SoccerVR/Scenes/Football/Vip/Tabs";
                // Text components are added under each tab before the controller, so its texts
                // list of Teams, Statistic and Scoreboard has text on each tab.
                foreach (string tab in new[] { "Teams", "Statistic", "Scoreboard" }) session.Execute("add " + tabs + "/" + tab + " Text");
                session.Execute("add " + tabs + " VipTabButtonController(texts=Teams|Statistic|Scoreboard)");
                // Selecting a tab and colouring its text are separate calls, each given the tab
                // object's path.
                session.Execute("call " + tabs + " VipTabButtonController.SelectStatistic " + tabs + "/Statistic");
                session.Execute("call " + tabs + " VipTabButtonController.SetTextColor " + tabs + "/Statistic");
                VipTabButtonController vip = scene.transform.Find("Vip/Tabs").GetComponent<VipTabButtonController>();
                // The selected group gets alpha 1 and takes raycasts; the other groups get alpha 0
                // and are neither hit nor interactable.
                Assert.Equal(new[] { 0f, 1f, 0f }, new[] { vip.TeamsGroup.alpha, vip.StatisticGroup.alpha, vip.ScoreboardGroup.alpha });
                Assert.True(vip.StatisticGroup.blocksRaycasts && !vip.TeamsGroup.blocksRaycasts && !vip.ScoreboardGroup.interactable);
                // The selected tab's text takes selectedColor, and the rest are white.
                Assert.Equal(new[] { Color.white, vip.selectedColor, Color.white }, vip.texts.ConvertAll(t => t.color).ToArray());
                session.Execute("call " + tabs + " VipTabButtonController.SelectScoreboard " + tabs + "/Scoreboard");
                Assert.Equal(new[] { 0f, 0f, 1f }, new[] { vip.TeamsGroup.alpha, vip.StatisticGroup.alpha, vip.ScoreboardGroup.alpha });
            }
        }

        [Fact]
        public void EventPopUpsTakeTheLivePushesOneAtATime()
        {
            using (HostSession session = HostSession.Start())
            {
                SceneFootball scene = OpenMatch(session, "live", 1, 0);
                // The popup's Animator goes from Idle to eventShow on come, and back to Idle on
                // go.
                session.Execute("add SoccerVR/Scenes/Football/EventRigst/Popup Animator(transitions=Idle>come>eventShow|eventShow>go>Idle)");
                session.Execute("add SoccerVR/Scenes/Football/EventRigst EventRegist");
                var shown = new System.Collections.Generic.List<string>();
                var at = new System.Collections.Generic.List<float>();
                // One handler serves both push and score events and records the player name with
                // Time.time, so order and spacing can be checked.
                Action<object> seen = m => { shown.Add(((PushInfo)m).Player); at.Add(Time.time); };
                scene.Events.AddListener(SceneFootball.Event_Push, seen);
                scene.Events.AddListener(SceneFootball.Event_Score, seen);
                // Six frames let EventRegist start before the clock moves.
                EngineLoop.RunFrames(6);
                // The pushes of 30:03, 30:06 and 30:12 come at once; each shows two seconds after the last.
                session.Server.State.Clock = () => DateTime.UtcNow.AddSeconds(20);
                Animator popup = scene.transform.Find("EventRigst/Popup").GetComponent<Animator>();
                var watch = System.Diagnostics.Stopwatch.StartNew();
                while ((shown.Count < 3 || !popup.GetCurrentAnimatorStateInfo(0).IsName("Idle")) && watch.Elapsed.TotalSeconds < 5) EngineLoop.RunFrame();
                VRData.Instance.StopPush();
                Assert.Equal(new[] { "冯潇霆", "郜林", "侯森" }, shown);
                // Although the three pushes arrive together, the last two popups show about two
                // seconds apart.
                Assert.InRange(at[2] - at[1], 1.99f, 2.1f);
                Assert.True(popup.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
            }
        }

        [Fact]
        public void TeamLogosAndWebTexturesLoadOntoTheirMaterialsAndLogosFollowTheData()
        {
            using (HostSession session = HostSession.Start())
            {
                SceneFootball scene = OpenMatch(session, "replay", 2, 1);
                // TeamLogoHandler writes the logo of team index 0 onto the material it loads from
                // Materials/HostBanner.
                session.Execute("add SoccerVR/Scenes/Football/Stadium/HostBanner TeamLogoHandler(target=Materials/HostBanner; teamIndex=0)");
                session.Execute("add SoccerVR/Scenes/Football/Stadium/Screen MeshRenderer");
                // The loaded image's width follows the path's width parameter, hence 32 here and
                // 128 after the data write below.
                session.Execute("add SoccerVR/Scenes/Football/Stadium/Screen DynamicLoadTexture(texturePath=http://soccer-media.example/image/change?width=32&height=16)");
                Material banner = Resources.Load<Material>("Materials/HostBanner");
                MeshRenderer screen = scene.transform.Find("Stadium/Screen").GetComponent<MeshRenderer>();
                // Both textures load over frames, so the test waits until both are set.
                Assert.True(EngineLoop.RunUntil(() => banner.mainTexture != null && screen.sharedMaterial.mainTexture != null, 5));
                Assert.Equal(64, banner.mainTexture.width);
                Assert.Equal(32, screen.sharedMaterial.mainTexture.width);
                // Writing a new Img for team 0 in the data store makes the handler load the new
                // logo onto the same material.
                VRData.Instance.SetResultWithPaht("Data/GameInformation/RealTime/Pull_Push/TeamInformation/0/Img", "http://soccer-media.example/image/change?width=128&height=128&team=12");
                Assert.True(EngineLoop.RunUntil(() => banner.mainTexture.width == 128, 5));
            }
        }

        [Fact]
        public void DataBoundWidgetsFillFromTheirConfigAndRedrawOnWrites()
        {
            using (HostSession session = HostSession.Start())
            {
                SceneFootball scene = OpenMatch(session, "replay", 2, 1);
                Transform page = scene.transform.Find("UIRoot/Statistic/page_1");
                // The statistic page fills from match 2's data when the scene opens.
                Assert.Equal("55%", page.Find("Possession/progressValue").GetComponent<Text>().text);
                // Shots 12 against 8: the bar is 12/20 of its ten steps.
                Assert.Equal(2 + 28 * 10 * 0.6f, page.Find("Shots").GetComponent<ProgressBarControl>().progressRect.sizeDelta.x, 1);
                Assert.Equal("9", page.Find("Fouls").GetComponent<Text>().text);
                // Writing the Fouls path redraws the text at once; no frame runs before the check.
                VRData.Instance.SetResultWithPaht("Data/GameInformation/RealTime/Pull/Statistic/0/Fouls", "10");
                Assert.Equal("10", page.Find("Fouls").GetComponent<Text>().text);
                Transform hostList = scene.transform.Find("UIRoot/PlayerInfo/team_1/Players-0");
                // The host team's list is filled from the same data, first player first.
                Assert.Equal("郜林", hostList.Find("Player-1/Name-1").GetComponent<Text>().text);
            }
        }

        [Fact]
        public void TheDemoClockDrivesTheMatchTimeAndThePathStoreAndSettingsKeepTheirValues()
        {
            using (HostSession session = HostSession.Start())
            {
                try
                {
                    // TestTimer on a Demo object makes TimerExecutor.TimeProducer count
                    // milliseconds from the start, so two seconds later it reads 2000 to 2600.
                    session.Execute("add Demo TestTimer");
                    EngineLoop.RunSeconds(2);
                    Assert.InRange(TimerExecutor.TimeProducer(), 2000, 2600);
                    session.Execute("add Demo TestAssetBundle");
                    Assert.True(EngineLoop.RunUntil(() => AssetManager.HasInitialized, 5));
                }
                finally
                {
                    // TimeProducer goes back to local Unix time even if an assertion fails, so
                    // other tests see the real clock.
                    TimerExecutor.TimeProducer = TimerExecutor.GetNowLocalUnixTime;
                }
                var store = new JsonDataContainer();
                string heard = null;
                // A listener on a path hears writes below it, and is given the full path that was
                // written.
                store.GetMsgDispather().AddListener("m/teams", p => heard = p);
                store.SetWithPath("m", "{\"teams\":[{\"Name\":\"A\"}]}");
                // Writing index 1 appends to the one-element array, so the count becomes 2 and
                // index 2 still does not exist.
                store.SetWithPath("m/teams/1", "{\"Name\":\"B\"}");
                Assert.Equal("m/teams/1", heard);
                Assert.Equal(2, store.GetCountWithPath("m/teams"));
                Assert.Equal("B", store.GetWithPath("m/teams/1/Name"));
                Assert.False(store.ExistWithPath("m/teams/2"));
                // The key's default of 5 is returned until a value is set; after SetSetting the
                // stored 8 is read back.
                var key = new VRSetting.PrefKey<int>("soccer.test.volume", 5);
                Assert.Equal(5, VRSetting.GetSetting(key));
                VRSetting.SetSetting(key, 8);
                Assert.Equal(8, VRSetting.GetSetting(key));
            }
        }
    }
}
