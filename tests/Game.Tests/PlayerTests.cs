/*
 * Starts the cinema player as the launcher app does and checks playback, the player's bars and
 * menus, the history, episodes, trials and errors. Play builds the start message from an extra
 * JSON prefix and quality paths, and Start clears the remote singleton and sends it. Some tests
 * instead start from the catalog or call ShopWindowModel to play a film. Checks read the player's
 * position, the lines the launcher app was sent, the active screen type and which UI paths are
 * shown.
 */
using System.Linq;
using AndroidHost;
using GamesMedia.Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The cinema player, started as the launcher app starts it: msg StartScene^startPlayer^<tag>^<json>.
    public class PlayerTests
    {
        // The launcher app's MediaInfo JSON: one path per quality "bittype=path=renderType", served from /media/.
        static string Play(string extra, params string[] paths)
        {
            // Each path is split on '=' into bittype, URL tail and render type.
            // "SD=vod/clip_30s.mp4=2D" gives a URL under /media/, while an empty middle as in
            // "SD==2D" gives an empty url.
            string list = string.Join(",", paths.Select(p => p.Split('=')).Select(p =>
                "{\"bittype\":\"" + p[0] + "\",\"url\":\"" + (p[1].Length == 0 ? "" : "http://cdn.example.com/media/" + p[1]) + "\",\"renderType\":\"" + p[2] + "\"}"));
            // The extra text is placed first inside the object, so a test can add fields such as a
            // pay model.
            return "msg StartScene^startPlayer^MediaInfo^{" + extra + "\"movieFormat\":\"2D\",\"movieMode\":\"NORMAL\",\"movieQuality\":\"SD\",\"movieSource\":\"MOGU\",\"progress\":0,\"sid\":\"v1\",\"title\":\"Clip\",\"videoType\":\"movie\",\"path\":[" + list + "]}";
        }

        static HostSession Start(string play)
        {
            // A new app process: the remote's observers went with the last session's notification center.
            APPMessageOperate.mInstance = null;
            HostSession session = HostSession.Start();
            session.Execute("wait 1");
            session.Execute(play);
            return session;
        }

        /// <summary>
        /// Matches one whole line sent to the launcher app under SplitPlayerTool.
        /// </summary>
        static bool Heard(string line) { return LauncherApp.Sent.Contains("[host] SplitPlayerTool." + line); }

        /// <summary>
        /// The player's seek position in milliseconds.
        /// </summary>
        static int Position { get { return CinemaPlayer.Instance.AndroidPlugin.GetSeekPosition(); } }

        [Fact]
        public void StartPlayerPlaysOnTheRoomScreenToTheEndAndTellsTheApp()
        {
            using (HostSession session = Start(Play("", "SD=vod/clip_30s.mp4=2D")))
            {
                session.Execute("wait 2");
                Assert.NotNull(EngineLoop.FindPath("CinemaPlayer/space/DefaultCinema(Clone)/Screen"));
                Assert.IsType<CinemaScreen>(MovieScreenMgr.GetCurrentActiveScreen());
                // The current time has moved off zero after two seconds, and the total shows the
                // 30-second clip.
                Assert.NotEqual("00:00", EngineLoop.FindPath("CinemaPlayer/MovieCinema(Clone)/Progress/currentTime").GetComponent<Text>().text);
                Assert.Equal("00:30", EngineLoop.FindPath("CinemaPlayer/MovieCinema(Clone)/Progress/totalTime").GetComponent<Text>().text);
                session.Execute("wait 29");
                // After 31 seconds the clip has ended. The prepared line carries the 30,000 ms
                // length and a start of 0.
                Assert.True(Heard("onPrepared 30000 0") && Heard("onStarted") && Heard("onCompleted"));
                // The range allows about two progress lines per second of the 30-second clip, with
                // some slack.
                Assert.InRange(LauncherApp.Sent.Count(l => l.StartsWith("[host] SplitPlayerTool.onProgress ")), 55, 62);
                Assert.True(MovieMgr.Instance.CurrentUserData.MovieEnd);
                Assert.Empty(EngineLoop.Exceptions);
            }
            // Each room carries its space mode, so its 3D and sphere screens bind too.
            foreach (var room in new[] { ("360_3D_LR", "Pano", typeof(Pano3DScreenLR)), ("180_3D_UD", "SemiPano", typeof(CinemaSemisphereScreenUD)), ("PLANE_3D_UD", "IMAX", typeof(Cinema3DScreenUD)) })
            {
                // A new session for each room, so no screen from the last room remains.
                using (HostSession session = Start(Play("", "SD=vod/clip_30s.mp4=" + room.Item1)))
                {
                    session.Execute("wait 2");
                    Assert.NotNull(EngineLoop.FindPath("CinemaPlayer/space/" + room.Item2 + "(Clone)"));
                    Assert.IsType(room.Item3, MovieScreenMgr.GetCurrentActiveScreen());
                }
            }
        }

        [Fact]
        public void CatalogFilmDetailPlaysInTheMovieSceneAndStoppedIsKeptInTheHistory()
        {
            using (HostSession session = CatalogTests.Home())
            {
                // The film detail callback hands its video detail to MovieMgr to play.
                ShopWindowModel.Instance.GetFilmDetail("film0002", d => MovieMgr.Instance.PlayVideo(((FilmDetailData)d).GetDetail()));
                session.Execute("wait 2");
                Assert.Equal(RallaLia.UI.ContextDefine.scene_movie, Singleton<RallaLia.UI.ContextManager>.Instance.ActiveScene);
                Assert.IsType<CinemaScreen>(MovieScreenMgr.GetCurrentActiveScreen());
                // The prepared length 5,400,000 ms is the 90-minute film, starting from 0.
                Assert.True(Heard("onPrepared 5400000 0") && Heard("onStarted"));

                // Back from the player: the history lists the film where it stopped, and its row plays on from there.
                session.Execute("wait 3");
                // The stop point is taken in whole seconds just before Escape leaves the player.
                int at = Position / 1000;
                session.Execute("key Escape");
                session.Execute("wait 2");
                session.Execute("call HomePageRightView(Clone)/HomePageRightView HomePageRightView.OnBrowseHistory");
                session.Execute("wait 1");
                BrowsHistoryData row = (BrowsHistoryData)CatalogTests.One<JBrowseHistoryPanel>().HistoryList.ListData.ListData[0];
                // Row 0 is the stopped film, listed as a program with a total of 5,400 seconds.
                Assert.Equal(new object[] { "film0002", "program", 5400 }, new object[] { row.code, row.linkArrangeType, row.TotalTime });
                // One second of slack covers the time between reading the position and leaving.
                Assert.InRange(row.playTime, at, at + 1);
                string item = "VRPlayer/ViewRoot/BrowseHistoryPanel/HistoryList/Renderer/HistoryItem(Clone)#0";
                // Entering the row first shows its normal state, which holds the play button that
                // is clicked next.
                session.Execute("enter " + item);
                session.Execute("click " + item + "/NomalStatu/PlayBtn");
                session.Execute("wait 1");
                // Playing from the row prepares the film at the saved point, the row's seconds
                // times 1,000.
                Assert.True(Heard("onPrepared 5400000 " + row.playTime * 1000));
            }
        }

        [Fact]
        public void RemoteAndQualityChangeKeepThePositionAndSwitchTheScreen()
        {
            using (HostSession session = Start(Play("", "SD=vod/short_2min.mp4=2D", "HD=vod/short_2min.mp4=3D_LR")))
            {
                session.Execute("wait 2");
                session.Execute("msg APP_PAUSE^x");
                int paused = Position;
                session.Execute("wait 1");
                // While paused, the position stays the same over a second.
                Assert.Equal(paused, Position);
                session.Execute("msg APP_STARTPLAY^x");
                session.Execute("msg APP_CHANGEPROGRESS^60000");
                session.Execute("wait 1");
                // The remote seek to 60,000 ms lands within two seconds of it after one second of
                // play.
                Assert.InRange(Position, 60000, 62000);
                session.Execute("msg APP_CHANGEQUALITY^x");
                session.Execute("wait 1");
                // The quality change moves to the HD path, whose render type 3D_LR binds the
                // left-right 3D screen.
                Assert.Equal("HD", MovieMgr.Instance.CurrentPlaySetting.CurrentQuality);
                Assert.IsType<Cinema3DScreenLR>(MovieScreenMgr.GetCurrentActiveScreen());
                // The position carries over the switch, a little past the earlier 60 to 62
                // seconds.
                Assert.InRange(Position, 61000, 63000);
                Assert.True(Heard("onPaused") && Heard("onDefinitionChange HD"));
                session.Execute("msg APP_DESTROY^x");
                // APP_DESTROY asks the app to close and returns to the Splash scene.
                Assert.Contains("[host] SettingTool.CloseApplication", LauncherApp.Sent);
                Assert.Equal("Splash", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            }
        }

        const string Bar = "CinemaPlayer/MovieCinema(Clone)/BottomBar";
        const string Settings = Bar + "/Panel/cinemaWindowScript/settingWindow";

        /// <summary>
        /// A path that isn't found counts as not shown.
        /// </summary>
        static bool Shown(string path) { GameObject go = EngineLoop.FindPath(path); return go != null && go.activeInHierarchy; }

        [Fact]
        public void BottomBarFollowsThePitchLocksAndReturnsToTheViewStack()
        {
            using (HostSession session = HostSession.Start())
            {
                session.Execute("wait 2");
                ShopWindowModel.Instance.GetFilmDetail("film0002", d => MovieMgr.Instance.PlayVideo(((FilmDetailData)d).GetDetail()));
                session.Execute("wait 2");
                Transform head = RallaLia.VrInterface.GetHead().transform;
                // Looking 40 degrees down shows the bar's panel with its open button, without the
                // voice item.
                head.rotation = Quaternion.Euler(40, 0, 0);
                session.Execute("frames 8");
                Assert.True(Shown(Bar + "/Panel") && Shown(Bar + "/Panel/Open/openBtn") && !Shown(Bar + "/Panel/Voice"));
                head.rotation = Quaternion.identity;
                // With the head level again, the panel hides.
                session.Execute("frames 8");
                Assert.False(Shown(Bar + "/Panel"));
                head.rotation = Quaternion.Euler(40, 30, 0);
                session.Execute("frames 8");
                session.Execute("call BottomBar CinemaBottomBarEx.OpenMainWindow");
                Assert.True(Shown(Bar + "/Panel/cinemaWindowScript") && Shown(Bar + "/Panel/Close/closeBtn"));
                // Locking hides the panel, shows the unlock button and turns the head back to a
                // yaw of 0.
                session.Execute("call BottomBar CinemaBottomBarEx.ClickLockBtn");
                session.Execute("wait 1");
                Assert.True(Shown(Bar + "/Lock/UnlockBtn") && !Shown(Bar + "/Panel"));
                Assert.Equal(0, head.localEulerAngles.y, 1);
                session.Execute("call BottomBar CinemaBottomBarEx.OpenMainWindow");
                // While locked, OpenMainWindow opens no window.
                Assert.False(Shown(Bar + "/Panel/cinemaWindowScript"));
                session.Execute("call BottomBar CinemaBottomBarEx.ClickUnlockBtn");
                // With a URL error set, OpenMainWindow shows the panel but not the menu window.
                SynSingleton<MovieException>.Instance.SetURLError();
                session.Execute("call BottomBar CinemaBottomBarEx.OpenMainWindow");
                Assert.True(Shown(Bar + "/Panel") && !Shown(Bar + "/Panel/cinemaWindowScript"));
                // Return leaves the movie scene.
                session.Execute("call BottomBar CinemaBottomBarEx.OnReturn");
                session.Execute("wait 1");
                Assert.NotEqual(RallaLia.UI.ContextDefine.scene_movie, Singleton<RallaLia.UI.ContextManager>.Instance.ActiveScene);
            }
        }

        [Fact]
        public void MenuSettingsSetTheAppVolumeAndBrightnessAndMute()
        {
            // A live source: only outside offline mode does the picture setting open the brightness window.
            using (HostSession session = Start(Play("", "SD=live/channel_1.m3u8=2D").Replace("MOGU", "LIVE")))
            {
                RallaLia.VrInterface.GetHead().transform.rotation = Quaternion.Euler(40, 0, 0);
                session.Execute("wait 2");
                session.Execute("call BottomBar CinemaBottomBarEx.OpenMainWindow");
                session.Execute("call cinemaWindowScript CinemaWindowEx.OnMovieQuality");
                // Here the quality call opens no quality window, so the sound setting is next.
                Assert.False(Shown(Settings + "/movieQuality"));
                session.Execute("wait 1");
                session.Execute("call cinemaWindowScript CinemaWindowEx.OnSoundSetting");
                // Only the sound page of the settings window is shown.
                Assert.True(Shown(Settings + "/movieSound") && !Shown(Settings + "/movieBrightness") && !Shown(Settings + "/cinemaProperty") && !Shown(Settings + "/formatAndMode"));
                session.Execute("click " + Settings + "/movieSound/Volume/Step03");
                // Step03 sets 0.3 of the app's maximum volume, rounded; with a maximum of 15 that
                // is 4.5, and Math.Round gives 4.
                Assert.Equal((int)System.Math.Round(0.3 * LauncherApp.MaxVolume), LauncherApp.Volume);
                session.Execute("call " + Settings + "/movieSound/Volume CustomStepSlider.ClickNoSound");
                // Mute sets the volume to 0 and changes the tip text. A second click brings back
                // the 0.3 level.
                Assert.Equal(0, LauncherApp.Volume);
                Assert.Equal("取消静音", EngineLoop.FindPath(Settings + "/movieSound/Volume/NoSoundTip").GetComponent<Text>().text);
                session.Execute("call " + Settings + "/movieSound/Volume CustomStepSlider.ClickNoSound");
                Assert.Equal((int)System.Math.Round(0.3 * LauncherApp.MaxVolume), LauncherApp.Volume);
                session.Execute("wait 1");
                session.Execute("call cinemaWindowScript CinemaWindowEx.OnGlossySetting");
                session.Execute("click " + Settings + "/movieBrightness/Brightness/Step05");
                // Step05 sets brightness 128 and shows 50%.
                Assert.Equal(128, LauncherApp.Brightness);
                Assert.Equal("50%", EngineLoop.FindPath(Settings + "/movieBrightness/Brightness/Text-Percent").GetComponent<Text>().text);
                // A volume notification with 1 raises the volume one step, from 0.3 to 0.4 of the
                // maximum, and leaves brightness alone.
                NotificationCenter.GetInstance().PostNotification(NotificationDefine.GLOBAL_NOTIFY_VOLUMN, (object)1);
                session.Execute("frames 3");
                Assert.Equal(128, LauncherApp.Brightness);
                Assert.Equal((int)System.Math.Round(0.4 * LauncherApp.MaxVolume), LauncherApp.Volume);
            }
        }

        [Fact]
        public void ProgressBarSeeksOnClickOrDragAndShowsTheClockLive()
        {
            using (HostSession session = Start(Play("", "SD=vod/episode_45min.mp4=2D")))
            {
                session.Execute("wait 2");
                CinemaProgressEx progress = EngineLoop.FindPath("CinemaPlayer/MovieCinema(Clone)/Progress").GetComponent<CinemaProgressEx>();
                ((RectTransform)progress.bgTransform).sizeDelta = new Vector2(1000, 20);
                var pointer = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current) { pointerDrag = new GameObject("pointer") };
                pointer.position = (Vector2)progress.bgTransform.position + new Vector2(250, 0);
                progress.OnOK(pointer);
                Assert.InRange(Position, 2024000, 2026000);
                session.Execute("wait 2");
                // Two seconds after the seek to 33:45 the clock reads 33:4x.
                Assert.StartsWith("33:4", progress.currentTime.text);
                // Dragging to 0.25 seeks to a quarter of 2,700,000 ms, 675,000.
                progress.slider.value = 0.25f;
                session.Execute("call Progress CinemaProgressEx.OnDragCB");
                Assert.InRange(Position, 674000, 677000);
            }
            using (HostSession session = Start(Play("", "SD=live/channel_1.m3u8=2D").Replace("MOGU", "LIVE")))
            {
                session.Execute("wait 2");
                CinemaProgressEx progress = EngineLoop.FindPath("CinemaPlayer/MovieCinema(Clone)/Progress").GetComponent<CinemaProgressEx>();
                // A live source shows the live-time text instead of the slider.
                Assert.True(progress.liveTime.gameObject.activeInHierarchy && !progress.slider.gameObject.activeInHierarchy);
                Assert.StartsWith("[直播时长  ", progress.liveTime.text);
            }
        }

        [Fact]
        public void AnEpisodeKnowsItsNeighboursAndPlaysTheNextAtItsEnd()
        {
            using (HostSession session = HostSession.Start())
            {
                session.Execute("wait 2");
                // Plays item 1 of the three-item arrangement, so it has both a previous and a next
                // episode.
                ShopWindowModel.Instance.GetArrangeDetail("arr0001", d => MovieHelper.GetVideoDetail(d.ListData[1], vd => MovieMgr.Instance.PlayVideo(vd)));
                session.Execute("wait 2");
                PlaySetting ps = MovieMgr.Instance.CurrentPlaySetting;
                Assert.Equal(3, ps.VideoPlayList.Count);
                Assert.True(MovieHelper.HasNextVideo() && MovieHelper.HasPreviousVideo());
                session.Execute("wait 1");
                // The neighbours' details are checked after a further second, once they have
                // loaded.
                Assert.Equal("极地之光", ps.AdajcentVideoDetails.prevVideodetail.Title);
                Assert.Equal("城市之夜", ps.AdajcentVideoDetails.nextVideodetail.Title);
                // Moved to the very end, the episode finishes within ten seconds and the next one
                // plays.
                CinemaPlayer.Instance.SetProgress(0.999f);
                session.Execute("wait 10");
                Assert.Equal("城市之夜", MovieMgr.Instance.CurrentUserData.CurrentVideoDetail.Title);
                // Episode index 2 is the last of three, so there is no next video.
                Assert.Equal(2, ps.CurrentEpisode);
                Assert.False(MovieHelper.HasNextVideo());
            }
        }

        [Fact]
        public void TheBarTurnsWithTheHeadAndARollGoesBack()
        {
            using (HostSession session = HostSession.Start())
            {
                session.Execute("wait 2");
                ShopWindowModel.Instance.GetFilmDetail("film0002", d => MovieMgr.Instance.PlayVideo(((FilmDetailData)d).GetDetail()));
                session.Execute("wait 2");
                Transform head = RallaLia.VrInterface.GetHead().transform;
                // The bar turns to the head's yaw of 90 degrees while the film keeps playing.
                head.rotation = Quaternion.Euler(10, 90, 0);
                session.Execute("wait 2");
                Assert.Equal(90, EngineLoop.FindPath(Bar).transform.rotation.eulerAngles.y, 0.5);
                Assert.Equal(RallaLia.UI.ContextDefine.scene_movie, Singleton<RallaLia.UI.ContextManager>.Instance.ActiveScene);
                // A roll of 35 degrees leaves the movie scene within two frames.
                head.rotation = Quaternion.Euler(10, 90, 35);
                session.Execute("frames 2");
                Assert.NotEqual(RallaLia.UI.ContextDefine.scene_movie, Singleton<RallaLia.UI.ContextManager>.Instance.ActiveScene);
            }
        }

        [Fact]
        public void TrialStopsAtItsFreeTimeAndOpensTheBuyPrompt()
        {
            // Three free seconds and a coupon price of "500".
            string pay = "\"isChargeable\":1,\"payModel\":{\"freeTime\":3,\"couponDto\":{\"price\":\"500\",\"code\":\"C1\"}},";
            using (HostSession session = Start(Play(pay, "SD=vod/short_2min.mp4=2D")))
            {
                session.Execute("wait 2");
                Assert.True(MovieMgr.Instance.GetIsTrySee());
                // The trial toast shows the price "500" as ￥5.
                Assert.Contains(LauncherApp.Sent, l => l.Contains("onToast 试看还剩") && l.Contains("(￥5)"));
                Assert.True(Shown("CinemaPlayer/MovieCinema(Clone)/TipWindow/TexttipWindow/TextWindowTip"));
                session.Execute("wait 3");
                // At the end of the trial the position holds at about three seconds and the pay
                // prompt opens in see-over-buy mode.
                Assert.InRange(Position, 3000, 3100);
                Assert.True(EngineLoop.FindPath("PayMediaWarningView/PayMentTipWindow").activeInHierarchy);
                Assert.Equal(showType.Pay_SeeOverBuyType, Singleton<PayMediaWarningManager>.Instance.mCurrentType);
                // A start-play message doesn't carry play past the trial.
                session.Execute("msg APP_STARTPLAY^x");
                session.Execute("wait 1");
                Assert.InRange(Position, 3000, 3100);
            }
        }

        [Fact]
        public void EmptyOrMissingUrlSetsTheErrorAndTellsTheApp()
        {
            using (HostSession session = Start(Play("", "SD==2D")))
            {
                session.Execute("wait 1");
                // An empty url sets EI_URLEMPTY and sends "onError url empty".
                Assert.Equal(ErrorInfo.EI_URLEMPTY, SynSingleton<MovieException>.Instance.GetErrorCode());
                Assert.True(Heard("onError url empty"));
                // The handlers are in error mode: the reticle controller, and the bar opens no menu.
                Assert.True(MovieMgr.Instance.CurrentUserData.recticle.exceptionMode);
                RallaLia.VrInterface.GetHead().transform.rotation = Quaternion.Euler(40, 0, 0);
                session.Execute("frames 8");
                // In error mode the bar's panel still shows, but OpenMainWindow opens no menu.
                session.Execute("call BottomBar CinemaBottomBarEx.OpenMainWindow");
                Assert.True(Shown(Bar + "/Panel") && !Shown(Bar + "/Panel/cinemaWindowScript"));
            }
            using (HostSession session = Start(Play("", "SD=vod/missing.mp4=2D")))
            {
                session.Execute("wait 1");
                // A file that isn't on the server sets EI_URLERROR, and an onError line is sent.
                Assert.Equal(ErrorInfo.EI_URLERROR, SynSingleton<MovieException>.Instance.GetErrorCode());
                Assert.Contains(LauncherApp.Sent, l => l.StartsWith("[host] SplitPlayerTool.onError"));
            }
        }
    }
}
