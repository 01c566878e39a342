/*
 * Checks three jobs that need the engine loop: a colour time code made by a generator and read
 * back by the codec from a texture, a theatre picker in the cinema player that hides itself on a
 * timer, and a login and paused download that outlive one HostSession. The engine time comes from
 * the session's wait and frames commands. The last test clears the LoginToken table and the
 * in-memory user before it starts and in its finally block, so the tests after it start logged
 * out.
 */
using System;
using System.Linq;
using GamesMedia.Host;
using RallaLia.Data;
using UnityEngine;
using VideoPlayer;
using Xunit;

namespace Game.Tests
{
    // Jobs that rest on the engine's lifecycle calls, the prefab values and a data folder kept across host runs.
    public class EngineJobsTests
    {
        [Fact]
        public void TheGeneratorEncodesAtTheFixedStepAndTheCodecReadsItBackAfterItsCameraRenders()
        {
            using (HostSession session = HostSession.Start())
            {
                // Nine block positions joined with '|' for the generator, one block per cell of
                // the strip below.
                session.Execute("add Gen VideoColorGenerator(_TimeCodeType=Liner; Positions=" + string.Join("|", Enumerable.Repeat("0 0 0", 9)) + ")");
                session.Execute("add Codec FootballTimeCodec");
                FootballTimeCodec codec = EngineLoop.FindPath("Codec").GetComponent<FootballTimeCodec>();
                // GetTime takes the delegate by ref. The clock() call further down must return a
                // real time, not -1, so the codec has put its own reader into this variable.
                Func<long> clock = () => -1;
                codec.GetTime(ref clock);
                // Half a second of fixed steps lets the generator lay out its blocks and colour
                // them with the current time.
                session.Execute("wait 0.5");
                Transform gen = EngineLoop.FindPath("Gen").transform;
                // The first block's local position comes from the prefab layout; this is the block
                // the strip's first cell is painted from.
                Assert.Equal(new Vector3(-4, 0, 0.3f), gen.GetChild(0).localPosition);

                // The strip as a video carries it: nine 64 px cells of the blocks' colours in a 576x64 frame.
                DateTime now = DateTime.Now;
                var strip = new Texture2D(576, 64);
                for (int x = 0; x < 576; x++)
                    for (int y = 0; y < 64; y++) strip.SetPixel(x, y, gen.GetChild(x / 64).GetComponent<Renderer>().material.color);
                // The codec rectangle covers the whole 576 by 64 texture from the origin.
                codec.SetCodecRect(Vector2.zero, new Vector2(576, 64), Vector2.zero);
                codec.SetSource(strip);
                // One frame lets the codec's camera render the source and the codec decode it into
                // the clock.
                session.Execute("frames 1");
                long expected = (long)(now.TimeOfDay - TimeSpan.FromHours(8)).TotalMilliseconds;
                // The colours were set at a fixed step before now, so the range allows up to a
                // second earlier and only 10 ms later.
                Assert.InRange(clock(), expected - 1000, expected + 10);
            }
        }

        [Fact]
        public void TheCinemasTheatrePickerClosesItselfAfterFiveSeconds()
        {
            const string Picker = "CinemaPlayer/MovieCinema(Clone)/BottomBar/Panel/spaceSelection";
            // The remote message singleton is cleared so this session makes a new one on its own
            // notification center.
            APPMessageOperate.mInstance = null;
            using (HostSession session = HostSession.Start())
            {
                session.Execute("wait 1");
                session.Execute("msg StartScene^startPlayer^MediaInfo^{\"movieFormat\":\"2D\",\"movieMode\":\"NORMAL\",\"movieQuality\":\"SD\",\"movieSource\":\"MOGU\",\"progress\":0,"
                    + "\"sid\":\"film0002\",\"title\":\"T\",\"videoType\":\"movie\",\"path\":[{\"bittype\":\"SD\",\"url\":\"http://cdn.example.com/media/vod/short_2min.mp4\",\"renderType\":\"PLANE_2D\"}]}");
                session.Execute("wait 2");
                // The bottom bar shows when the head looks down.
                RallaLia.VrInterface.GetHead().transform.rotation = Quaternion.Euler(40, 0, 0);
                session.Execute("wait 1");
                session.Execute("call BottomBar CinemaBottomBarEx.OnSpaceSelection");
                // Four seconds after the call the picker is still showing; a further 1.5 seconds,
                // 5.5 in all, closes it, which brackets the five-second timer.
                session.Execute("wait 4");
                Assert.True(EngineLoop.FindPath(Picker).activeInHierarchy);
                session.Execute("wait 1.5");
                Assert.False(EngineLoop.FindPath(Picker).activeSelf);
            }
        }

        [Fact]
        public void ALoginAndAPausedDownloadCarryOverToTheNextRunOnTheSameDataFolder()
        {
            const string Login = "VRPlayer/ViewRoot/UserLogin";
            // The stored tokens and the in-memory user are cleared, so the first run starts logged
            // out.
            var tokens = new PlayerPref("LoginToken");
            tokens.DeleteAll();
            PluginDataManager.GetInstance().userInfo = null;
            try
            {
                using (HostSession session = HostSession.Start())
                {
                    // Sends the client info, opens the home page, opens the login view through the
                    // coin button on the right view, then types the account and clicks login.
                    foreach (string c in new[] { "msg EVENT_SEND_ISTEST^client^{\"isTest\":false,\"versionCode\":100,\"versionName\":\"1.0.0\",\"deviceId\":\"D0001\"}",
                        "msg StartScene^startScene", "wait 6", "call HomePageRightView(Clone)/HomePageRightView HomePageRightView.OnMivetixCoinButton", "wait 1",
                        "type " + Login + "/username 13800000001", "type " + Login + "/password test1234", "click " + Login + "/loginBtn", "wait 1" })
                        session.Execute(c);
                    Assert.True(PluginDataManager.GetInstance().isLogin());

                    // The URL base is read from the GAME_SERVER environment variable, and the
                    // download is recorded under the name kept.mp4.
                    DownloadData paused = DownLoadManager.Instance.DownLoad(Environment.GetEnvironmentVariable("GAME_SERVER") + "/media/vod/film_90min.mp4", "kept.mp4", "", "2D", "360_2D", "film0001");
                    // Switching to a mobile network pauses the running download, which shows as
                    // Stop.
                    session.Execute("msg INTERNET_STATUS_CHANGED^changed^mobile");
                    session.Execute("wait 1");
                    Assert.Equal(DownloadStatu.Stop, paused.DType);
                }
                // Only the in-memory user is cleared. A login in the second run must come from the
                // stored token and the kept data folder.
                PluginDataManager.GetInstance().userInfo = null;
                using (HostSession session = HostSession.Start())
                {
                    // RunUntil returns false if five seconds pass without a login.
                    Assert.True(EngineLoop.RunUntil(() => PluginDataManager.GetInstance().isLogin(), 5));
                    session.Execute("msg StartScene^startScene");
                    session.Execute("wait 2.1");
                    // After the start scene, the splash shows the login icon for the restored
                    // user.
                    Assert.True(EngineLoop.FindPath("Splash/LoginIcon").activeSelf);

                    // The paused download is found again by its name in the second run.
                    DownloadData kept = DownLoadManager.Instance.GetDownLoadDataByName("kept.mp4");
                    kept.Start();
                    var clock = System.Diagnostics.Stopwatch.StartNew();
                    // Frames run in real time with a short sleep so the download can progress,
                    // capped at 20 seconds.
                    while (kept.DType != DownloadStatu.Complete && clock.Elapsed.TotalSeconds < 20) { EngineLoop.RunFrame(); System.Threading.Thread.Sleep(1); }
                    Assert.Equal(DownloadStatu.Complete, kept.DType);
                    // Removing the finished download keeps it out of later runs on the same
                    // folder.
                    DownLoadManager.Instance.DeleteListItem(new System.Collections.Generic.List<DownloadData> { kept });
                }
            }
            finally
            {
                // Runs even when an assertion fails, so no token or user is left for other tests.
                tokens.DeleteAll();
                PluginDataManager.GetInstance().userInfo = null;
            }
        }
    }
}
