/*
 * Boots the host as a device would and checks the launcher side: the core objects and launcher
 * tools at start, launcher messages turned into notifications, the StartScene variants, the sync
 * of user data, redeem codes and test settings, the login prompts, the back key, the settings, the
 * device facade, timers and sound. Boot gives each test a clean start in a shared process by
 * removing stored tokens, the observers of the boot's keys and the current user before
 * HostSession.Start. LauncherApp.Sent records the calls the app makes to the launcher, and tests
 * look for them by prefix or by whole line. Output captures console output for the tests that
 * check server request lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AndroidHost;
using GamesMedia.Host;
using GamesMedia.Server;
using RallaLia;
using RallaLia.Data;
using RallaLia.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The boot, the launcher app's requests, settings, back and exit, from the host start.
    public class BootTests
    {
        /// <summary>
        /// A full startPlayer message: the MediaInfo JSON, with single quotes, carries one SDA
        /// stream path with a 360_2D render type.
        /// </summary>
        const string Player = "msg StartScene^startPlayer^MediaInfo^{'movieFormat':'2D','movieMode':'SPHERE','movieQuality':'SDA','movieSource':'LIVE','progress':0.1,"
            + "'sid':'s1','title':'T','videoType':'VR','path':[{'bittype':'SDA','renderType':'360_2D','url':'http://media.example/a.mp4'}]}";

        // A device boots once; earlier tests' boots in this process left their observers of the keys
        // a boot observes, their user and its saved tokens, which the server keeps valid across runs.
        static HostSession Boot()
        {
            // With no saved tokens, start-up makes no login request unless a test stores tokens
            // itself.
            new PlayerPref("LoginToken").DeleteAll();
            foreach (int key in new[] { NotificationDefine.GLOBAL_ONBACK, NotificationDefine.PLUGIN_SYN_DATA, NotificationDefine.EVENT_SEND_ISTEST, NotificationDefine.PLUGIN_LOGIN_DIALOG })
                NotificationCenter.GetInstance().RemoveObsever(key, null);
            PluginDataManager.GetInstance().userInfo = null;
            return HostSession.Start();
        }

        static string Text(string path) { return EngineLoop.FindPath(path).GetComponent<Text>().text; }

        /// <summary>
        /// Launcher calls are logged with a "[host] " prefix, and the check ignores whatever
        /// arguments follow the given text.
        /// </summary>
        static bool SentStarting(string line) { return LauncherApp.Sent.Any(l => l.StartsWith("[host] " + line)); }

        // Runs the action with standard output (the server's request lines too) captured.
        static string Output(Action action)
        {
            TextWriter old = Console.Out;
            var log = new StringWriter();
            Console.SetOut(TextWriter.Synchronized(log));
            try { action(); }
            finally { Console.SetOut(old); }
            return log.ToString();
        }

        [Fact]
        public void BootStartsTheCoreConfiguresTheLauncherAndHearsItsMessages()
        {
            using (HostSession session = Boot())
            {
                Assert.NotNull(EngineLoop.FindPath("VRApplication").GetComponent<VRApplication>());
                Assert.NotNull(EngineLoop.FindPath("PluginInterface").GetComponent<PluginMessageCenter>());
                Assert.NotNull(EngineLoop.FindPath("ContextManager"));
                Assert.NotNull(GvrViewer.Instance);
                foreach (string tool in new[] { "LocalMediaTool", "Convertor3DTool", "SettingTool" })
                    Assert.Contains("[host] " + tool + ".InitConfigure", LauncherApp.Sent);
                Assert.True(VRUtil.ReticleDisplayable());

                object heard = null;
                // A launcher message with an unknown name is posted under the hash of that name,
                // with the whole message split on '^' as a string array.
                NotificationCenter.GetInstance().AddObsever("Hello".GetHashCode(), o => heard = o);
                session.Execute("msg Hello^a^b");
                Assert.Equal(new[] { "Hello", "a", "b" }, (string[])heard);

                // After quit, no exception has been recorded by the engine loop during the whole
                // session.
                session.Execute("quit");
                Assert.Empty(EngineLoop.Exceptions);
            }
        }

        [Fact]
        public void SavedTokensLogInAgainThroughTheServerAndNoneSendNothing()
        {
            var tokens = new PlayerPref("LoginToken");
            tokens.DeleteAll();
            HostSession session = null;
            try
            {
                // With the tokens cleared, booting and waiting 1 s sends no user-info request and
                // sets no user.
                Assert.DoesNotContain("getinfo.do", Output(() => { session = Boot(); session.Execute("wait 1"); }));
                Assert.Null(PluginDataManager.GetInstance().userInfo);

                UserRecord user = session.Server.State.FindUser("13800000001");
                TokenPair pair = session.Server.State.IssueTokens(user);
                tokens.SetString("accesstoken", pair.AccessToken);
                tokens.SetString("refreshtoken", pair.RefreshToken);
                string log = Output(() =>
                {
                    // Reloading the first scene starts again with the stored tokens; the engine
                    // runs for up to 5 s until a user is logged in.
                    SceneManager.LoadScene(HostSession.FirstScene);
                    EngineLoop.RunUntil(() => PluginDataManager.GetInstance().isLogin(), 5f);
                });
                // The saved pair is enough: user info comes back with 200 and fills in the user's
                // nickname, id and access token.
                Assert.Contains("[server] POST /unify/user/getinfo.do 200", log);
                UserInfo info = PluginDataManager.GetInstance().userInfo;
                Assert.Equal(user.Nickname, info.nickname);
                Assert.Equal(user.UserId, info.mwid);
                Assert.Equal(pair.AccessToken, info.access_token);
            }
            finally
            {
                tokens.DeleteAll();
                session?.Dispose();
            }
        }

        [Fact]
        public void StartSceneWelcomesTheUserThenShowsTheHomePageOnce()
        {
            using (HostSession session = Boot())
            {
                // The avatar URL is sent percent-escaped and is decoded before it is loaded.
                session.Execute("msg PLUGIN_SYN_DATA^UserInfo^{\"mwid\":10001,\"nickname\":\"Tom\",\"access_token\":\"tok\",\"avatar\":\"http%3A%2F%2Fimg.example%2Fa.png\"}");
                session.Execute("msg StartScene^startScene");
                session.Execute("msg StartScene^startScene");
                // Each of the two starts tells the launcher SceneReady.
                Assert.Equal(2, LauncherApp.Sent.Count(l => l.StartsWith("[host] AndroidMessageCenter.SendMessageToAndroid SceneReady")));
                session.Execute("wait 2.1");
                Assert.True(EngineLoop.FindPath("Splash/LoginIcon").activeSelf);
                Assert.False(EngineLoop.FindPath("Splash/UnLoginIcon").activeSelf);
                // The welcome text puts a space between every character of the nickname and
                // message.
                Assert.Equal("T o m , 欢 迎 回 来", Text("Splash/LoginIcon/LoginIcon/Welcome"));
                // The avatar loads within 1 s, and the loaded image is 128 pixels wide.
                Assert.True(EngineLoop.RunUntil(() => EngineLoop.FindPath("Splash/LoginIcon/LoginIcon/User_iconMask/User_icon").GetComponent<RawImage>().texture != null, 1f));
                Assert.Equal(128, EngineLoop.FindPath("Splash/LoginIcon/LoginIcon/User_iconMask/User_icon").GetComponent<RawImage>().texture.width);

                session.Execute("wait 3");
                Assert.Same(ContextDefine.scene_VRPlayer, ContextManager.Instance.ActiveScene);
                Assert.NotNull(EngineLoop.FindPath("VRPlayer/ViewRoot/MainView").GetComponent<MainView>());
                // The home page appears once, so the launcher is told LaunchFinish once even
                // though the scene was started twice.
                Assert.Single(LauncherApp.Sent, "[host] LauncherTool.LaunchFinish");
            }
        }

        [Fact]
        public void StartPlayerHandsTheMediaInfoToThePlayerAndAMissingKeyFails()
        {
            using (HostSession session = Boot())
            {
                // A MediaInfo without the other keys throws KeyNotFoundException, which the engine
                // loop records, and SceneReady is never sent.
                session.Execute("msg StartScene^startPlayer^MediaInfo^{'movieFormat':'2D'}");
                Assert.Contains(EngineLoop.Exceptions, e => e is KeyNotFoundException);
                Assert.False(SentStarting("AndroidMessageCenter.SendMessageToAndroid SceneReady"));

                session.Execute(Player);
                MediaInfo info = PluginDataManager.GetInstance().mediaInfo;
                Assert.Equal("T", info.title);
                // A tag missing from the message comes out as an empty string.
                Assert.Equal("", info.videoTag);
                Assert.Equal("360_2D", info.PathUrls.Single().renderType);
                // The player's URL list is keyed by each path's bittype.
                Assert.Equal("http://media.example/a.mp4", SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.URLList["SDA"]);
                Assert.True(SentStarting("AndroidMessageCenter.SendMessageToAndroid SceneReady"));
            }
        }

        [Fact]
        public void StartSoccerVRWaitsForTheSceneUrlPrefixThenShowsItsSplash()
        {
            using (HostSession session = Boot())
            {
                // The soccer scene waits until the settings have fetched the scene URL prefix, so
                // right after the message no scene is active yet.
                session.Execute("msg StartScene^startSoccerVR^MatchInfo^{'matchId':'1'}");
                Assert.False(Singleton<ApplicationSetting>.Instance.IsAndroidManifestUrlGet);
                Assert.Null(ContextManager.Instance.ActiveScene);
                Assert.True(EngineLoop.RunUntil(() => ContextManager.Instance.ActiveScene == ContextDefine.scene_soccerVR_Splash, 3f));
                // The scene receives the whole launcher message, split on '^', as its initData.
                Assert.Equal(new[] { "StartScene", "startSoccerVR", "MatchInfo", "{'matchId':'1'}" }, (string[])ContextDefine.scene_soccerVR_Splash.GetBundle("initData"));
                Assert.NotNull(EngineLoop.FindPath("SoccerVRSplash"));
            }
        }

        [Fact]
        public void HostDataSyncSetsTheUserRedeemCodesAndTestSettings()
        {
            using (HostSession session = Boot())
            {
                // A 1 s wait lets the boot finish before observers are added.
                session.Execute("wait 1");
                var changes = new List<object>();
                NotificationCenter.GetInstance().AddObsever(NotificationDefine.PLUGIN_DATA_USERINFO_CHANGED, o => changes.Add(o));
                session.Execute("msg PLUGIN_SYN_DATA^UserInfo^{\"mwid\":10001,\"nickname\":\"Tom\",\"access_token\":\"tok\",\"avatar\":\"a.png\",\"device_id\":\"d1\",\"mobile\":\"138\"}");
                UserInfo info = PluginDataManager.GetInstance().userInfo;
                // mwid is stored as a long, hence 10001L; the avatar field is named avater.
                Assert.Equal(new object[] { 10001L, "Tom", "tok", "a.png", "d1", "138" }, new object[] { info.mwid, info.nickname, info.access_token, info.avater, info.device_id, info.mobile });
                Assert.Contains(info, changes);

                // Redeem info arrives URL-escaped; each code has the form user&&sid, and lookups
                // go by the sid part.
                session.Execute("msg PLUGIN_SYN_DATA^RedeemInfo^" + WWW.EscapeURL("{\"redeemInfoList\":[{\"code\":\"10001&&s1\",\"redeemCode\":\"R1\"}]}"));
                Assert.Equal("R1", PersistentDataManager.Instance.GetExchageCodeBySid("s1"));

                // An empty UserInfo logs the user out and posts a null change.
                session.Execute("msg PLUGIN_SYN_DATA^UserInfo^");
                Assert.Null(PluginDataManager.GetInstance().userInfo);
                Assert.Null(changes.Last());

                // The test flag also sets the HTTP debug mode, the app version and its name, and
                // the device id returned by getDeviceToken.
                session.Execute("msg EVENT_SEND_ISTEST^x^{\"isTest\":true,\"versionCode\":12,\"versionName\":\"1.2\",\"deviceId\":\"dev9\"}");
                ApplicationSetting setting = Singleton<ApplicationSetting>.Instance;
                Assert.True(setting.HttpDebug);
                Assert.Equal(12, setting.AppVersion);
                Assert.Equal("1.2", setting.AppVersionName);
                Assert.Equal("dev9", PluginInterface.getDeviceToken());
            }
        }

        [Fact]
        public void LoginGateAsksTheLauncherForATokenAndRunsAfterLoginOnTheNextUser()
        {
            using (HostSession session = Boot())
            {
                object after = "none";
                // With no user logged in, Login shows a prompt naming the action and holds the
                // callback.
                PluginDataManager.GetInstance().Login("购买", o => after = o);
                session.Execute("frames 1");
                Assert.Equal("购买操作需要先登录账号 \n是否跳出全景模式去登录?", Text("WarningSubmitInfo/Bg/Text"));
                session.Execute("call WarningSubmitInfo UISubmitWarnning.OnSubmitButtonClicked");
                // Submitting asks the launcher for a token; the callback has not run yet at this
                // point.
                Assert.True(SentStarting("AndroidMessageCenter.SendMessageToAndroid requireToken"));
                Assert.Equal("none", after);

                session.Execute("msg PLUGIN_SYN_DATA^UserInfo^{\"mwid\":10001,\"nickname\":\"Tom\",\"access_token\":\"tok\"}");
                // The next user sync runs the held callback with the new user.
                Assert.Same(PluginDataManager.GetInstance().userInfo, after);
            }
        }

        [Fact]
        public void HostLoginDialogShowsItsTitleAndPassesTheAnswerOn()
        {
            using (HostSession session = Boot())
            {
                object answer = null;
                NotificationCenter.GetInstance().AddObsever(NotificationDefine.PLUGIN_LOGIN_DIALOG_EVENT, o => answer = o);
                // A launcher login dialog message shows the same prompt, titled with the given
                // action.
                session.Execute("msg PLUGIN_LOGIN_DIALOG^收藏");
                Assert.Equal("收藏操作需要先登录账号 \n是否跳出全景模式去登录?", Text("WarningSubmitInfo/Bg/Text"));
                session.Execute("call WarningSubmitInfo UISubmitWarnning.OnSubmitButtonClicked");
                // The submit answer reaches PLUGIN_LOGIN_DIALOG_EVENT as {"0","1"}.
                Assert.Equal(new[] { "0", "1" }, (string[])answer);
            }
        }

        [Fact]
        public void BackKeyClosesViewsThenOnTheHomePageLeavesForTheLauncher()
        {
            using (HostSession session = Boot())
            {
                session.Execute("msg StartScene^startScene");
                session.Execute("wait 2.1");
                Assert.True(EngineLoop.FindPath("Splash/UnLoginIcon").activeSelf);
                session.Execute("wait 3");
                // presses starts at 1 and goes up after each Escape, so after the loop it is one
                // more than the Escapes sent, which equals the total once the final Escape below
                // is sent.
                int backs = 0, toManager = 0, presses = 1;
                NotificationCenter.GetInstance().AddObsever(NotificationDefine.GLOBAL_ONBACK, o => backs++);
                NotificationCenter.GetInstance().AddObsever(NotificationDefine.UNITY_BACKTO_MANAGER, o => toManager++);
                // Opens the net-error dialog over the home page, so Escape has something to close
                // first.
                NetTools.NetErrorWithTryAgain(() => { });
                // Up to three Escapes, stopping once the home page is the active context; presses
                // > 1 shows at least one was needed.
                for (; presses < 4 && ContextManager.Instance.ActiveContext != ContextDefine.page_Home; presses++) session.Execute("key Escape");
                Assert.Same(ContextDefine.page_Home, ContextManager.Instance.ActiveContext);
                Assert.True(presses > 1);
                Assert.Equal(0, toManager);

                // Escape on the home page leaves for the launcher: one back-to-manager post, no
                // active scene, the splash's AppInit again, and CloseApplication sent.
                session.Execute("key Escape");
                Assert.Equal(1, toManager);
                Assert.Null(ContextManager.Instance.ActiveScene);
                Assert.NotNull(EngineLoop.FindPath("Splash").GetComponent<AppInit>());
                Assert.Contains("[host] SettingTool.CloseApplication", LauncherApp.Sent);
                // Every Escape, including the last one, posted GLOBAL_ONBACK once.
                Assert.Equal(presses, backs);
            }
        }

        [Fact]
        public void SettingsComeFromTheBuiltInFileAndTheServer()
        {
            using (HostSession session = Boot())
            {
                ApplicationSetting setting = Singleton<ApplicationSetting>.Instance;
                // The engine runs for up to 3 s until the server settings have arrived; the
                // version comes from the built-in file, and the scene URL comes from the server's
                // base URL.
                Assert.True(EngineLoop.RunUntil(() => setting.IsAndroidManifestUrlGet, 3f));
                Assert.Equal("1.0.0", setting.AppVersionName);
                Assert.Equal(100, setting.AppVersion);
                Assert.Equal(session.Server.BaseUrl + "/scenes/", CinemaSceneManager.URL);
            }
        }

        [Fact]
        public void DeviceFacadeAnswersFromTheLauncherApp()
        {
            using (HostSession session = Boot())
            {
                // The call command passes 5 and false to setVolumn as arguments.
                session.Execute("call PluginInterface PluginInterface.setVolumn 5 false");
                Assert.Equal(5, PluginInterface.getCurrentVolume());
                // Unmuting brings back the volume from before the mute, 5.
                PluginInterface.MuteVolume();
                Assert.Equal(0, PluginInterface.getCurrentVolume());
                PluginInterface.UnMute();
                Assert.Equal(5, PluginInterface.getCurrentVolume());
                Assert.Equal(LauncherApp.MaxVolume, PluginInterface.getMaxVolume());
                PluginInterface.setBrightness(40);
                Assert.Equal(40f, PluginInterface.getScreenBrightness());
                // setTime takes milliseconds, and the clock read afterwards must fall within 60 s
                // after the value set.
                Assert.True(PluginInterface.setTime(1700000000000L));
                Assert.InRange(PluginInterface.getTimeLong(), 1700000000000L, 1700000060000L);
                Assert.Equal(LauncherApp.DeviceModel, PluginInterface.GetDeviceModel());
                Assert.Equal(LauncherApp.DeviceModel, PluginInterface.getSystemPropConfig("ro.product.model"));
                // An unknown property name, here one containing a semicolon, gives an empty
                // string.
                Assert.Equal("", PluginInterface.getSystemPropConfig("x;reboot"));
                Assert.Equal(LauncherApp.TotalBytes, PluginInterface.getSDTotalSize());
                Assert.Equal(0, PluginInterface.GetLocalAppNum());
                Assert.False(PluginInterface.isWifiConnected());
            }
        }

        [Fact]
        public void TimersRunOnTheLoopAndSoundButtonsPlayThroughTheAudioManager()
        {
            using (HostSession session = Boot())
            {
                bool fired = false;
                // The 0.5 s timer has not fired at 0.4 s and has fired by 0.6 s.
                SynSingleton<TimeManager>.Instance.SetTime(0.5f, () => fired = true);
                session.Execute("wait 0.4");
                Assert.False(fired);
                session.Execute("wait 0.2");
                Assert.True(fired);

                bool zFired = false;
                FunCanleAndConfirm x = () => { };
                SynSingleton<TimeManager>.Instance.SetTime(5f, x);
                // The 0.1 s timer detaches the 5 s one from inside a callback, and the 0.5 s timer
                // must still fire afterwards.
                SynSingleton<TimeManager>.Instance.SetTime(0.1f, () => SynSingleton<TimeManager>.Instance.DetachOneFun(x));
                SynSingleton<TimeManager>.Instance.SetTime(0.5f, () => zFired = true);
                session.Execute("wait 0.7");
                Assert.True(zFired);

                // Adds a SoundButton to a splash object, then hovers and clicks it, so the audio
                // manager creates its SoundPlayer source.
                session.Execute("add Splash/Btn SoundButton");
                session.Execute("enter Splash/Btn");
                session.Execute("click Splash/Btn");
                AudioSource sound = EngineLoop.FindPath("AudioManager/SoundPlayer").GetComponent<AudioSource>();
                Assert.NotNull(sound);
                // The manager's volume and mute reach its sources.
                Singleton<AudioManager>.Instance.Volume = 0.5f;
                Singleton<AudioManager>.Instance.Mute = true;
                Assert.True(sound.mute);
                Assert.Equal(0.5f, sound.volume);
                Assert.Empty(EngineLoop.Exceptions);
            }
        }
    }
}
