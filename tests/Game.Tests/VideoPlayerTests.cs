/*
 * Drives the video-player library inside a host session, and each test opens its own HostSession
 * and advances the engine through EngineLoop until a condition holds or a limit runs out. Players
 * and instances come from Builder. Time-code images are fed to a codec by setting Inspector fields
 * through reflection, and the decoded clock is then read from a Func<long> that the tests expect
 * GetTime to replace. The last test replays a fixed script of host commands and counts
 * "IntegrationTest" log lines. It restores the process-wide log handler, VRData push and
 * TimerExecutor clock in a finally block so later tests start clean.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GamesMedia.Host;
using SoccerVR;
using UnityEngine;
using UnityEngine.UI;
using VideoPlayer;
using Xunit;

namespace Game.Tests
{
    // The video-player library, the time codes and the in-engine test scenes.
    public class VideoPlayerLibraryTests
    {
        // The editor's part: an Inspector value on a script.
        static void Wire(object script, string field, object value)
        {
            // GetField searches only the runtime type's own and inherited non-private fields, so a
            // private field declared on a base class, or a misspelled name, yields null and
            // SetValue then throws a NullReferenceException.
            script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
        }

        [Fact]
        public void BuilderAssemblesSwapsAndTearsDownAnInstanceAndItsPipScreens()
        {
            using (HostSession.Start())
            {
                SoccerVR.SceneManager.Goto("PipScene", typeof(PersistentTest), null);
                // Building only after PersistentTest is current and loading has finished puts the
                // instance into that scene; the test fails if this does not happen within the
                // limit of 20.
                Assert.True(EngineLoop.RunUntil(() => SoccerVR.SceneManager.CurScene is PersistentTest && !SoccerVR.SceneManager.IsLoading, 20));
                VideoInterface inst = Builder.BuildInstance(PlayerType.AvPro, RendererType.Octahedron180, ColorFetcherType.Grid);
                Assert.IsType<VideoRendererSemiShereOtc>(inst.VideoRenderer);
                Assert.Equal(ColorFetcherType.Grid, inst.VideoTimeCodec.ColorFecther);
                // Any renderer or fetcher value outside the enum, here 99, is expected to throw
                // rather than fall back to a default.
                Assert.Throws<NotImplementedException>(() => Builder.BuildInstance(PlayerType.AvPro, (RendererType)99, ColorFetcherType.Liner));
                Assert.Throws<NotImplementedException>(() => Builder.BuildInstance(PlayerType.AvPro, RendererType.Plane, (ColorFetcherType)99));

                // The renderer and time-code types are swapped on the existing instance, so the
                // rest of the test checks the swapped parts, not the ones built above.
                Builder.ChangeRendererType(inst, RendererType.Plane);
                Builder.ChangeTimecodeType(inst, ColorFetcherType.Liner);
                Builder.AddUGUIPIPWindow(inst);
                Assert.Equal("UIRoot", inst.VitrualScreen.transform.parent.name);
                var mesh = GameObject.CreatePrimitive(PrimitiveType.Quad).GetComponent<MeshRenderer>();
                // The third argument is passed as null; the mesh is still expected to show the
                // same frame texture as the renderer.
                Builder.AttachPipToMesh(inst, mesh, null);
                inst.VideopPlayer.Load("streamasset://logo.mp4");
                inst.VideopPlayer.Events.AddListener("EVENT_READY", p => p.Play());
                Assert.True(EngineLoop.RunUntil(() => inst.VideopPlayer.GetTexture() != null, 5));
                // One more frame after the texture first appears lets the renderer's material and
                // the mesh's material pick it up; Assert.Same requires the very same Texture
                // object, not a copy.
                EngineLoop.RunFrame();
                Texture frame = inst.VideopPlayer.GetTexture();
                Assert.Same(frame, inst.VideoRenderer.GetMaterial().mainTexture);
                Assert.Same(frame, mesh.material.mainTexture);
                // Two children are expected under the instance at this point, and none once
                // DestroyInstance has run and a frame has passed.
                Assert.Equal(2, inst.gameObject.transform.childCount);

                Builder.RemoveUGUIPIPWindow(inst);
                Assert.Null(inst.VitrualScreen);
                Builder.DestroyInstance(inst);
                // The frame runs before the checks so that removals made through Unity's deferred
                // Destroy have taken effect.
                EngineLoop.RunFrame();
                // The player component is still found on the instance's GameObject after teardown,
                // and it reports STOPPED.
                Assert.Equal(PlayState.STOPPED, inst.gameObject.GetComponent<IVideoPlayer>().CurState());
                Assert.Equal(0, inst.gameObject.transform.childCount);
            }
        }

        [Fact]
        public void PlayerRaisesItsEventsThroughPlayPauseSeekAndEndAndAnErrorForABadStream()
        {
            using (HostSession.Start())
            {
                IVideoPlayer player = Builder.BuildPlayer();
                var heard = new List<string>();
                // Substring(6) drops the six characters "EVENT_", and the state is read when the
                // event fires, so a pause that leaves the player PAUSED is recorded as "PAUSE
                // PAUSED".
                foreach (string e in new[] { "EVENT_READY", "EVENT_FIRSTFRAME", "EVENT_PAUSE", "EVENT_RESUME", "EVENT_SEEKCOMPLETE", "EVENT_END", "EVENT_ERROR" })
                    player.Events.AddListener(e, p => heard.Add(e.Substring(6) + " " + p.CurState()));
                player.Load("streamasset://logo.mp4");
                // The state is NOT_READY right after Load, before any frame has run.
                Assert.Equal(PlayState.NOT_READY, player.CurState());
                Assert.True(EngineLoop.RunUntil(() => heard.Count > 0, 5));
                // Once the first event (READY) has arrived and before Play, there is still no
                // texture.
                Assert.Null(player.GetTexture());
                player.Play();
                EngineLoop.RunSeconds(1);
                player.Pause();
                player.Resume();
                // Seeking to 500 short of TotalDuration, in SeekPos's units, makes the END event
                // arrive within the wait limit below.
                player.SeekPos(player.TotalDuration - 500);
                Assert.True(EngineLoop.RunUntil(() => heard.Contains("END END"), 5));
                // The exact list is compared, so a repeated, missing or reordered event, or a
                // stray ERROR, fails the test.
                Assert.Equal(new[] { "READY READY", "FIRSTFRAME PLAYING", "PAUSE PAUSED", "RESUME PLAYING", "SEEKCOMPLETE PLAYING", "END END" }, heard);
                Assert.NotNull(player.GetTexture());

                heard.Clear();
                // Nothing is expected to answer on port 1 of the loopback address; the larger
                // limit of 40 gives the failure time to be reported as an event.
                player.Load("http://127.0.0.1:1/none.mp4");
                Assert.True(EngineLoop.RunUntil(() => heard.Count > 0, 40));
                Assert.Equal("ERROR ERROR", heard[0]);
                Assert.NotEqual("", player.GetError());
            }
        }

        // The generator's strip, as the video carries it: nine 64 px cells in a 576x64 frame.
        static Texture2D Strip(GameObject generator)
        {
            // The width is 9 × 64 = 576. Cell i fills columns i*64 through i*64+63 over all 64
            // rows, so cell 2 covers x 128–191 with the colour of the generator's third child.
            var tex = new Texture2D(576, 64);
            for (int i = 0; i < 9; i++)
            {
                Color c = generator.transform.GetChild(i).GetComponent<Renderer>().material.color;
                for (int x = 0; x < 64; x++) for (int y = 0; y < 64; y++) tex.SetPixel(i * 64 + x, y, c);
            }
            return tex;
        }

        [Fact]
        public void GeneratorStripDecodesThroughTheCodecToTheTimeScoreAndEachRepeatedEvent()
        {
            using (HostSession.Start())
            {
                var gen = new GameObject("Generator").AddComponent<VideoColorGenerator>();
                gen._TimeCodeType = VideoColorGenerator.TimeCodeType.Liner;
                // Nine zero vectors, one for each of the nine cells that Strip reads.
                Wire(gen, "Positions", new Vector3[9]);
                var holder = new GameObject("TimeCodeTest");
                FootballTimeCodec codec = holder.AddComponent<FootballTimeCodec>();
                // 3 × 86,400,000 = 259,200,000 ms of whole days, plus 5000 ms.
                codec.SetTimeOffset(3 * 86400000L + 5000);
                Func<long> clock = () => -1;
                // The starting delegate returns -1, so a later clock() value in range shows that
                // GetTime replaced it.
                codec.GetTime(ref clock);
                EngineLoop.RunFrames(3);
                VRData.Instance.SetResultWithPaht("Data/GameInformation/RealTime/Push/GameScore", "{\"Score\":[2,1]}");

                // The loop runs twice with a fresh feeder each time, so the referee event must
                // decode again on the second pass and not only once.
                foreach (string push in new[] { "first", "second" })
                {
                    VRData.Instance.SetResultWithPaht("Data/GameInformation/RealTime/Push/Referee", "{\"Action\":{\"CardGiven\":\"Red\"}}");
                    DateTime now = DateTime.Now;
                    // One generator step driven by hand sets its children's colours from the
                    // current time and the pushed data before Strip copies them.
                    gen.SendMessage("FixedUpdate");
                    var feeder = holder.AddComponent<TimeCodeTest_Liner>();
                    Wire(feeder, "LinerColorCode", Strip(gen.gameObject));
                    Wire(feeder, "LinerFetcher", codec);
                    EngineLoop.RunFrames(2);
                    // The feeder is destroyed so that the next pass adds a new one, wired to its
                    // own strip.
                    UnityEngine.Object.Destroy(feeder);

                    // The cast to long applies to TotalMilliseconds before the integer division,
                    // which drops the sub-second part. For example, at 10:00:00.700 the sum is
                    // 259,200,000 + 36,000,700 − 28,800,000 = 266,400,700, and this becomes
                    // 266,400,000; the 1000 ms upper margin covers a second that ticks over in
                    // between.
                    long expected = (long)(TimeSpan.FromDays(3) + now.TimeOfDay - TimeSpan.FromHours(8)).TotalMilliseconds / 1000 * 1000;
                    Assert.InRange(clock(), expected, expected + 1000);
                    ColorDecoder.DecodeResult r = holder.GetComponent<ColorDecoder>().DecodedData;
                    Assert.Equal(new[] { 2, 1 }, r.Score);
                    // The comparison is an exact string match, and the expected form has a space
                    // after the colon, unlike the JSON that was pushed.
                    Assert.Equal("{\"CardGiven\": \"Red\"}", r.EventString);
                }
            }
        }

        [Fact]
        public void AGridCodecReadsTheTimeOfAGridCodeFedByTimeCodeTestGrid()
        {
            using (HostSession.Start())
            {
                // Encodes 13:14:15 on 1 January 2000 with an 8x8 matrix set; the colour blocks are
                // then painted into a 3x3 grid.
                var code = new QuaternaryEncodingUtilities(new MatrixSet8X8(), 8);
                code.EncodingTime(new DateTime(2000, 1, 1, 13, 14, 15));
                List<Color> colours = code.GetColorBlockList();
                // The grid as GridFetcher samples it on 64 px: three cells a side around 21, 32 and 42, block 0 at (21, 21).
                Func<int, int> cell = v => v < 27 ? 0 : v < 37 ? 1 : 2;
                var grid = new Texture2D(64, 64);
                // y picks the row and x the column, so colour index = row*3 + column; pixel (32,
                // 21) gives cell(21)=0 and cell(32)=1, which is colours[1].
                for (int x = 0; x < 64; x++) for (int y = 0; y < 64; y++) grid.SetPixel(x, y, colours[cell(y) * 3 + cell(x)]);
                // FootballPlayer's instance for time code type 1.
                VideoInterface inst = Builder.BuildInstance(PlayerType.IjkPlayer, RendererType.Sphere180, ColorFetcherType.Grid);
                Func<long> clock = () => -1;
                inst.VideoTimeCodec.GetTime(ref clock);
                // The feeder sits on the codec's own GameObject and is wired to that codec.
                var feeder = inst.VideoTimeCodec.gameObject.AddComponent<TimeCodeTest_Grid>();
                Wire(feeder, "GridColorCode", grid);
                Wire(feeder, "GridFetcher", inst.VideoTimeCodec);
                EngineLoop.RunFrames(3);
                // Only the time of day is compared: 5 h 14 min 15 s, which is 18,855,000 ms, the
                // encoded hour 13 less 8.
                Assert.Equal(new TimeSpan(13 - 8, 14, 15), TimeSpan.FromMilliseconds(clock()));
            }
        }

        // The test scenes as the host runs them (their Inspector values given with add); the time-code scenes ask for a
        // match the server does not have, so they go first, before the others pull match 2.
        static readonly string[] SceneCommands =
        {
            "add testLoad VideoPlayerTests_testLoad",
            "add testPlay VideoPlayerTests_testPlay",
            "add testPauseAndResume VideoPlayerTests_testPauseAndResume",
            "add testPlayState VideoPlayerTests_testPlayState",
            "add Splash/LitJsonTest LitJsonTest",
            "add Splash/TimeCodeSceneTest/InputF InputField(m_Text=streamasset://footballwithTimeDecoder.flv)",
            "add Splash/TimeCodeSceneTest TimeCodeSceneTest",
            "add Splash/TimeCodeTest_LocalVideoPlayer TimeCodeTest_LocalVideoPlayer(VideoFileName=footballwithTimeDecoder.flv)",
            "add Splash/TimeCodeTest_Liner TimeCodeTest_Liner",
            "add Splash/TimeCodeTest_Grid TimeCodeTest_Grid",
            "wait 10",
            "add Splash/DataValidateTest DataValidateTest(ConfigDataValidate=StatisticHost; ConfigDataListValidate=)",
            "add Splash/DirectorTest DirectorTest(LiveBeheavor=live://live?MatchID=2)",
            "add Splash/PersistentTest/Message Text",
            "add Splash/PersistentTest PersistentTest(Message=Message)",
            "frames 4",
            "send PluginManager ReceiveNativeMessage VRData_ReceivePush^{\"Path\":\"Data/GameInformation/RealTime/Push/Director\",\"Data\":{\"Action\":{\"SwitchScene\":\"轨道\"}}}",
            "add Splash/PresistConnectionTest PresistConnectionTest",
            "add Splash/EventRigstTest EventRigstTest",
            "add Splash/NewPipMeshTest/DropDownScreen MeshRenderer(mats=Frame|Screen)",
            "add Splash/NewPipMeshTest NewPipMeshTest",
            "add Splash/NewPipWindowsTest NewPipWindowsTest",
            "add Splash/DataPollingTest DataPollingTest",
            "add Splash/ArchSliderTest/ArchSlider ArchSliderController(VideoController=null; ScoreWindow=null; EventWindows=null)",
            "add Splash/ArchSliderTest ArchSliderTest",
            "wait 8",
        };

        [Fact]
        public void TestScenesAddedFromTheHostPassReportAndRunTheirFlowWithoutAnException()
        {
            using (HostSession session = HostSession.Start())
            {
                var results = new List<string>();
                // Only lines starting with "IntegrationTest" are kept; the handler is global and
                // is removed in the finally block below.
                Application.LogCallback log = (line, stack, type) => { if (line.StartsWith("IntegrationTest")) results.Add(line); };
                Application.logMessageReceived += log;
                // The exception list is cleared first so the later check counts only exceptions
                // raised by these scenes.
                EngineLoop.Exceptions.Clear();
                try
                {
                    // The asserts follow straight after the loop, so the script's "wait" and
                    // "frames" commands are what give the scenes time to finish.
                    foreach (string line in SceneCommands) session.Execute(line);
                    Assert.Empty(EngineLoop.Exceptions);
                    // The four player scenes, LitJsonTest and DataValidateTest.
                    Assert.Equal(Enumerable.Repeat("IntegrationTest Pass", 6), results);
                    // PersistentTest's connection is VRData's, for its match: a director push over it switches DirectorTest's slot.
                    Assert.Equal("?MatchID=2", AndroidHost.LauncherApp.PushParameter);
                    // The Director push sent in the script is expected to reach DirectorTest's
                    // camera slot and set it to SlideCamera.
                    Assert.Equal(VisualBackgroundType.SlideCamera, EngineLoop.FindPath("Splash/DirectorTest").GetComponent<FootballCameraSlot>().CurVisualBackground);
                    // The same push is expected to show up in PersistentTest's Message text.
                    Assert.Contains("SwitchScene", EngineLoop.FindPath("Splash/PersistentTest/Message").GetComponent<Text>().text);
                    Assert.NotNull(EngineLoop.FindPath("Splash/EventRigstTest/EventRigst").GetComponent<EventRegist>());
                    // The PIP screens wait, hidden, for a first frame: the scenes load the stream but do not play it.
                    Assert.False(EngineLoop.FindPath("Splash/NewPipWindowsTest/DropDownScreen/PipWindow").activeSelf);
                    Assert.NotNull(EngineLoop.FindPath("Splash/NewPipMeshTest/DropDownScreen").GetComponent<VideoRendererVirtualScreen>());
                    // ArchSliderTest's clock runs ten times as fast: 100 ms more of real time are a second more.
                    System.Threading.Thread.Sleep(100);
                    // After the 100 ms sleep the sped-up clock should lead the real one by about
                    // 1000 ms; the lower bound of 900 leaves slack, and the upper bound is kept
                    // wide.
                    Assert.InRange(TimerExecutor.TimeProducer() - TimerExecutor.GetNowLocalUnixTime(), 900, 100000);
                }
                finally
                {
                    // The cleanup is in finally so that a failed assert does not leave the log
                    // handler, the push connection or the sped-up clock in place for later tests.
                    Application.logMessageReceived -= log;
                    VRData.Instance.StopPush();
                    TimerExecutor.TimeProducer = TimerExecutor.GetNowLocalUnixTime;
                }
            }
        }
    }
}
