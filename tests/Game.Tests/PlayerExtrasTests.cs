/*
 * Drives the player's extras end to end through a HostSession. Each test starts a fresh session
 * and feeds it launcher messages and console commands such as msg, wait, call, click, add, send,
 * post and frames. It then checks the scene objects it finds by path, the notification observers
 * it registered beforehand, and the server's recorded state. The helpers build the start-movie
 * message and read back UI state, play position and the current URL. Static state such as
 * CinemaInteractManager's codes, PlayerPrefs and LauncherApp outlives a test, and tests run one at
 * a time. Observers are added before the message that fires them, and each wait advances the game
 * before the next check.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using AndroidHost;
using GamesMedia.Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The player's extras: interactive dramas, the theatre picker, live and voice comments, the pano
    // logo, the rooms' effects and the advert scene, started as the launcher app starts a movie.
    public class PlayerExtrasTests
    {
        /// <summary>
        /// Scene paths are slash-separated from the root, so every UI lookup below is prefixed with
        /// the cloned player prefab's path.
        /// </summary>
        const string Ui = "CinemaPlayer/MovieCinema(Clone)";
        const string Interact = Ui + "/InteractionGame";

        /// <summary>
        /// Nulls APPMessageOperate.mInstance so the new session starts without the previous test's
        /// instance in that static field. The one-second wait lets the scene come up before a test
        /// sends its first message.
        /// </summary>
        static HostSession Start()
        {
            APPMessageOperate.mInstance = null;
            HostSession session = HostSession.Start();
            session.Execute("wait 1");
            return session;
        }

        // The launcher app resumes a drama with the story it had from dynaprogram/findByCode, at its start node.
        static void PlayDrama(HostSession session, string code)
        {
            // Blocks on the request with .Result. The reply's data.startNode gives the first
            // node's code and its first media's playUrl, and the whole reply text is passed back
            // inside dramaInfo.
            string info = new HttpClient().GetStringAsync(session.Server.BaseUrl + "/newVR-service/dynaprogram/findByCode?uid=123&code=" + code).Result;
            JsonElement start = JsonDocument.Parse(info).RootElement.GetProperty("data").GetProperty("startNode");
            string first = start.GetProperty("code").GetString();
            string url = start.GetProperty("mediaDtos")[0].GetProperty("playUrl").GetString();
            session.Execute("msg StartScene^startPlayer^MediaInfo^" + JsonSerializer.Serialize(new
            {
                movieFormat = "2D", movieMode = "NORMAL", movieQuality = "HD", movieSource = "DRAMA", progress = 0, sid = code,
                title = code, videoType = "movie", path = new[] { new { bittype = "HD", url, renderType = "360_2D" } },
                dramaInfo = new { info, currentNode = first, nodeTrack = new[] { first } }
            }));
        }

        // The launcher app's start of a movie: one quality, a /media/ file of the server stand-in.
        static string Movie(string sid, string media, string renderType, string source = "MOGU")
        {
            return "msg StartScene^startPlayer^MediaInfo^{\"movieFormat\":\"2D\",\"movieMode\":\"NORMAL\",\"movieQuality\":\"SD\",\"movieSource\":\"" + source
                + "\",\"progress\":0,\"sid\":\"" + sid + "\",\"title\":\"" + sid + "\",\"videoType\":\"movie\",\"path\":[{\"bittype\":\"SD\",\"url\":\"http://cdn.example.com/media/"
                + media + "\",\"renderType\":\"" + renderType + "\"}]}";
        }

        /// <summary>
        /// Counts as hidden when the path is missing or when the object or any parent is inactive.
        /// </summary>
        static bool Shown(string path) { GameObject go = EngineLoop.FindPath(path); return go != null && go.activeInHierarchy; }

        /// <summary>
        /// GetComponentsInChildren skips inactive items by default, so only the visible choices are
        /// returned, in hierarchy order.
        /// </summary>
        static string[] Choices(string root)
        {
            return EngineLoop.FindPath(root).GetComponentsInChildren<CinemaInteractItem>().Select(i => i.txtName.text).ToArray();
        }

        /// <summary>
        /// Read in milliseconds, as the 20000–22000 range after about 20.5 s of play shows.
        /// </summary>
        static int Position { get { return CinemaPlayer.Instance.AndroidPlugin.GetSeekPosition(); } }

        /// <summary>
        /// Tells which node's media is on by its URL.
        /// </summary>
        static string Playing { get { return MovieMgr.Instance.CurrentUserData.CurrentVideoDetail.Url; } }

        [Fact]
        public void DramaOffersItsBranchesAtTheTipTimeGoesBackAndRestartsAfterTheLastNode()
        {
            using (HostSession session = Start())
            {
                var storyEnds = new List<object>();
                // Posts of notification 77 are collected from before the drama starts, so none can
                // be missed.
                NotificationCenter.GetInstance().AddObsever(77, storyEnds.Add);
                PlayDrama(session, "dyn0001");
                // The panel is still hidden at 19 s and shows by 20.5 s, so the first branch tip
                // falls between the two.
                session.Execute("wait 19");
                Assert.False(Shown(Interact));
                session.Execute("wait 1.5");
                Assert.Equal(new[] { "右路", "左路" }, Choices(Interact + "/CommonRoot"));
                Assert.Equal("向左还是向右？", EngineLoop.FindPath(Interact + "/TitleTip").GetComponent<Text>().text);
                Assert.False(Shown(Interact + "/BtnLastPlay"));

                // call acts on the first CommonItem(Clone) found, here 右路, which leads to node n3
                // and short_2min.mp4.
                session.Execute("call " + Interact + "/CommonRoot/CommonItem(Clone) CinemaInteractItem.OnItemClick");
                session.Execute("wait 1");
                Assert.EndsWith("/media/vod/short_2min.mp4", Playing);
                Assert.Equal("dyn0001_n3", CinemaInteractManager.cCode);
                // The analytics log reaches the server asynchronously, so the check polls for up
                // to 5 instead of asserting at once.
                Assert.True(EngineLoop.RunUntil(() => session.Server.State.AnalyticsLogs.Any(l => l.ToString().Contains("interact_select") && l.ToString().Contains("dyn0001_n3")), 5f));
                // After 10 s of n3 its own choices appear. Because n3 has a parent node, the back
                // button is now shown.
                session.Execute("wait 10");
                Assert.Equal(new[] { "宝箱", "左路" }, Choices(Interact + "/CommonRoot"));
                Assert.True(Shown(Interact + "/BtnLastPlay"));

                // Going back returns to n1's clip and seeks to about where the choice was made,
                // 20–22 s. parentCode empties because n1 has no parent.
                session.Execute("call " + Interact + " CinemaInteractManager.ClickLastPlay");
                session.Execute("wait 1");
                Assert.Equal("dyn0001_n1", CinemaInteractManager.cCode);
                Assert.EndsWith("/media/vod/clip_30s.mp4", Playing);
                Assert.InRange(Position, 20000, 22000);
                Assert.Empty(CinemaInteractManager.parentCode);

                // 右路, then 宝箱, a last node: no choice follows it, so the story starts again.
                session.Execute("call " + Interact + "/CommonRoot/CommonItem(Clone) CinemaInteractItem.OnItemClick");
                // Waits until n3 reaches its tip again so that the second click picks 宝箱.
                session.Execute("wait 11");
                session.Execute("call " + Interact + "/CommonRoot/CommonItem(Clone) CinemaInteractItem.OnItemClick");
                Assert.Equal("dyn0001_n4", CinemaInteractManager.cCode);
                // Nothing is posted on the click itself. n4 has no following choice, so the post
                // comes only when its media ends.
                Assert.Empty(storyEnds);
                session.Execute("wait 31");
                // After 31 s n4's media has ended: one post arrives, and the story is back at n1
                // within its first 2000 ms.
                Assert.Single(storyEnds);
                Assert.Equal("dyn0001_n1", CinemaInteractManager.cCode);
                Assert.InRange(Position, 0, 2000);
                // EngineLoop.Exceptions gathers exceptions thrown during frames, so an empty list
                // means the whole path ran without one.
                Assert.Empty(EngineLoop.Exceptions);
            }
        }

        [Fact]
        public void HotspotDramaPlacesItsBranchesInThePanoramaFacingTheViewer()
        {
            using (HostSession session = Start())
            {
                PlayDrama(session, "dyn0002");
                session.Execute("wait 6");
                // A hotspot drama uses HotRoot instead of the flat CommonRoot list.
                Assert.False(Shown(Interact + "/CommonRoot"));
                CinemaInteractItem[] spots = EngineLoop.FindPath(Interact + "/HotRoot").GetComponentsInChildren<CinemaInteractItem>();
                Assert.Equal(new[] { "溪边", "山洞", "树屋" }, spots.Select(i => i.txtName.text));
                // Three distinct local positions mean no two spots sit on top of each other.
                Assert.Equal(3, spots.Select(i => i.transform.localPosition).Distinct().Count());
                Quaternion head = RallaLia.VrInterface.GetMainCamera().transform.rotation;
                // Each spot's rotation must be within 0.1 degrees of the camera's, so its face
                // turns to the viewer.
                Assert.All(spots, i => Assert.True(Quaternion.Angle(head, i.transform.rotation) < 0.1f));
                session.Execute("call " + Interact + "/HotRoot/HotItem(Clone) CinemaInteractItem.OnItemClick");
                Assert.Equal("dyn0002_n2", CinemaInteractManager.cCode);
                // After a spot is picked, the whole interaction panel hides rather than only
                // HotRoot.
                Assert.False(Shown(Interact));
            }
        }
    
        const string Picker = Ui + "/BottomBar/Panel/spaceSelection";

        [Fact]
        public void TheatrePickerDownloadsAnUncachedTheatreThenSwitchesToItAndKeepsTheChoice()
        {
            // Removes the cached cinema_home bundle so the home theatre must be downloaded during
            // the test.
            string bundle = System.IO.Path.Combine(Application.temporaryCachePath, "AssetBundles", "cinema_home");
            if (System.IO.File.Exists(bundle)) System.IO.File.Delete(bundle);
            using (HostSession session = Start())
            {
                session.Execute(Movie("film0002", "vod/short_2min.mp4", "PLANE_2D"));
                session.Execute("wait 2");
                Assert.NotNull(EngineLoop.FindPath("CinemaPlayer/space/IMAX(Clone)"));
                RallaLia.VrInterface.GetHead().transform.rotation = Quaternion.Euler(40, 0, 0);
                session.Execute("wait 1");
                session.Execute("call BottomBar CinemaBottomBarEx.OnSpaceSelection");
                session.Execute("wait 1");
                // Uncached theatres show their size in the label. "1/2" on the next line means the
                // first of two pages, and Tile0 carries CurrentUse because IMAX is the room in
                // use.
                Assert.Equal(new[] { "IMax影院", "家庭影院(12M)", "户外影院(15M)", "教堂影院(18M)", "泳池影院(20M)", "画廊影院(9M)" },
                    EngineLoop.FindPath(Picker).GetComponentsInChildren<MovieSceneButtonEvent>().Select(t => t.TxtSceneName.text));
                Assert.Equal("1/2", EngineLoop.FindPath(Picker + "/PageNumText").GetComponent<Text>().text);
                Assert.True(Shown(Picker + "/Content/Grid/Tile0/CurrentUse"));

                var selected = new List<object>();
                NotificationCenter.GetInstance().AddObsever(NotificationKeys.PlayMovieSceneSelected, selected.Add);
                // The first click on an uncached tile only downloads it: the bundle becomes
                // cached, the tile reads 100%, and no selection is posted.
                session.Execute("click " + Picker + "/Content/Grid/Tile1");
                session.Execute("wait 1");
                Assert.True(RallaLia.AssetBundles.AssetBundleManager.IsCached("cinema_home"));
                Assert.Equal("100%", EngineLoop.FindPath(Picker + "/Content/Grid/Tile1/LoadImageRoot/TxtLoadPercent").GetComponent<Text>().text);
                Assert.Empty(selected);

                // The second click on the now-cached tile selects it. One post carries SM_HOME,
                // the home room is built, the choice is saved under SpaceMode, and the picker
                // closes.
                session.Execute("click " + Picker + "/Content/Grid/Tile1");
                session.Execute("wait 1");
                Assert.Equal(new object[] { SpaceMode.SM_HOME }, selected);
                Assert.NotNull(EngineLoop.FindPath("CinemaPlayer/space/HomeTheater(Clone)"));
                Assert.Equal((int)SpaceMode.SM_HOME, PlayerPrefs.GetInt("SpaceMode"));
                Assert.False(EngineLoop.FindPath(Picker).activeSelf);
                // Removes the saved room so later tests start in the IMAX room again.
                PlayerPrefs.DeleteKey("SpaceMode");
            }
        }
    
        const string Live = "live/channel_1.m3u8";

        [Fact]
        public void LiveCommentsEnterTheRoomComeBackThroughTheSocketAndLeaveWithThePlayer()
        {
            using (HostSession session = Start())
            {
                // Empty user info, then device info with isTest false, are sent before the live
                // room is entered.
                session.Execute("msg PLUGIN_SYN_DATA^UserInfo^");
                session.Execute("msg EVENT_SEND_ISTEST^client^{\"isTest\":false,\"versionCode\":100,\"versionName\":\"1.0.0\",\"deviceId\":\"D0001\"}");
                session.Execute(Movie("live0002", Live, "360_2D", "LIVE"));
                session.Execute("wait 2");
                session.Execute("call BottomBar CinemaBottomBarEx.ClickDanmuGame");
                session.Execute("wait 1");
                // The socket's other end and its pushes go on in real time, beside the game's frames.
                string room = Mivetix.Seldador.RoomModel.Instance.Current.RoomD.RoomId;
                // SpinWait polls in real time rather than game time, because the server's listener
                // count changes on the socket's own schedule.
                Assert.True(SpinWait.SpinUntil(() => session.Server.State.RoomListeners(room).Count == 1, 5000));

                // The comment goes out through the room socket and must come back before the
                // bubble shows it.
                session.Execute("send DanmakuController ListenMessage 大家好");
                Text comment = EngineLoop.FindPath(Ui + "/DanmakuController/chat/bubble/Comment").GetComponent<Text>();
                // One frame runs inside each poll so the pushed comment can reach the Text.
                Assert.True(SpinWait.SpinUntil(() => { session.Execute("frames 1"); return comment.text == "大家好"; }, 5000));
                Assert.True(comment.gameObject.activeInHierarchy);

                session.Execute("call BottomBar CinemaBottomBarEx.OnReturn");
                session.Execute("wait 1");
                // Leaving the player must drop the room's listener count back to 0.
                Assert.True(SpinWait.SpinUntil(() => session.Server.State.RoomListeners(room).Count == 0, 5000));
            }
        }

        [Fact]
        public void VoiceCommentListensFiveSecondsMutedWhenLoggedInElseAsksToLogIn()
        {
            using (HostSession session = Start())
            {
                // Logged-in user info, which the first half of the test needs.
                session.Execute("msg PLUGIN_SYN_DATA^UserInfo^{\"mwid\":10001,\"nickname\":\"Tom\",\"access_token\":\"tok\"}");
                session.Execute(Movie("live0002", Live, "360_2D", "LIVE"));
                session.Execute("wait 2");
                // A non-zero volume lets the test see it muted while listening and restored
                // afterwards.
                LauncherApp.Volume = 9;
                session.Execute("call BottomBar CinemaBottomBarEx.StartVoiceRecording");
                session.Execute("wait 1");
                Assert.True(LauncherApp.Listening);
                Assert.Equal(0, LauncherApp.Volume);
                // One second in, the countdown reads 3. By 5.5 s (1 + 4.5) listening has stopped,
                // the volume is back to 9 and the countdown canvas is hidden.
                Assert.Equal("3", EngineLoop.FindPath(Ui + "/canvas/countdown").GetComponent<Text>().text);
                session.Execute("wait 4.5");
                Assert.False(LauncherApp.Listening);
                Assert.Equal(9, LauncherApp.Volume);
                Assert.False(Shown(Ui + "/canvas"));

                // Empty user info counts as logged out. Recording then does not start and the
                // login tip window shows instead.
                session.Execute("msg PLUGIN_SYN_DATA^UserInfo^");
                session.Execute("call BottomBar CinemaBottomBarEx.StartVoiceRecording");
                Assert.False(LauncherApp.Listening);
                Assert.Equal("请先返回竖屏进行登录，再进行该操作", EngineLoop.FindPath("PayMediaWarningView/CommonTipWindow/Main/ContentTip").GetComponent<Text>().text);

                // The dictation end the app calls back (XunFeiRespond): its results go to each listener.
                session.Execute("add Voice XunFeiRespond");
                var heard = new List<string>();
                // The registered callback receives each result that ListenMessage delivers, so
                // exactly one "你好" is expected.
                EngineLoop.FindPath("Voice").GetComponent<XunFeiRespond>().AddRespondCall(heard.Add);
                session.Execute("call Voice XunFeiRespond.StartListening");
                Assert.True(LauncherApp.Listening);
                session.Execute("send Voice ListenMessage 你好");
                session.Execute("call Voice XunFeiRespond.StopListening");
                Assert.False(LauncherApp.Listening);
                Assert.Equal(new[] { "你好" }, heard);
            }
        }
    
        [Fact]
        public void PanoLogoTakesTheServersPictureAndDistanceEvery100SecondsUntilThePlayerCloses()
        {
            using (HostSession session = Start())
            {
                // Where the room prefab puts the logo: one unit in front, scaled by the server's radius.
                Resources.Load<GameObject>(RallaLia.AutoResourceDefine.Pano.Path).transform.Find("Logo").localPosition = new Vector3(0, 0, -1);
                var updates = new List<object>();
                // The payload is an object array whose first element is the logo's URL.
                NotificationCenter.GetInstance().AddObsever(NotificationDefine.HTTP_UPDATE_VIDEO_INFO, updates.Add);
                session.Execute(Movie("film0001", "vod/short_2min.mp4", "360_2D"));
                session.Execute("wait 3");
                GameObject logo = EngineLoop.FindPath("CinemaPlayer/space/Pano(Clone)/Logo");
                Assert.EndsWith("/img/logo_film0001.png", (string)((object[])updates.Single())[0]);
                // The 4-pixel width shows that the texture is the downloaded picture.
                Assert.Equal(4, logo.GetComponent<RawImage>().texture.width);
                Assert.Equal(-1.5f, logo.transform.localPosition.z, 3);
                Texture first = logo.GetComponent<RawImage>().texture;
                // One more update after 100 s, making two in all.
                session.Execute("wait 100");
                Assert.Equal(2, updates.Count);
                // The picture before is freed once the next one shows.
                Assert.True(first == null && logo.GetComponent<RawImage>().texture != null);
                Assert.Equal(-1.5f, logo.transform.localPosition.z, 3);
                session.Execute("call BottomBar CinemaBottomBarEx.OnReturn");
                session.Execute("wait 101");
                // After returning, another 101 s brings no third update, so the refresh stops with
                // the player.
                Assert.Equal(2, updates.Count);
            }
        }
    
        static Material Shared(string path) { return EngineLoop.FindPath(path).GetComponent<Renderer>().sharedMaterial; }

        [Fact]
        public void RoomEffectsFollowTheLightsAndTheReflectorAndTheTitlesScroll()
        {
            using (HostSession session = Start())
            {
                session.Execute(Movie("film0002", "vod/short_2min.mp4", "PLANE_2D"));
                session.Execute("wait 2");
                // The room's effect objects, as the theatre scenes carry them.
                const string Room = "CinemaPlayer/space/IMAX(Clone)";
                // Each "add path Component" line adds one component, and the wait lets the effects
                // run for a second.
                foreach (string line in new[] { "eyePosition MeshFilter", Room + "/Floor MeshRenderer", Room + "/Floor DynamicReflectMap",
                    Room + "/Dome MeshRenderer", Room + "/Dome DynamicCubeMap", Room + "/Pool MeshRenderer", Room + "/Pool Sea",
                    Room + "/Glow MeshRenderer", Room + "/Glow RenderQueueOperator", Room + "/Seat/Chair MeshRenderer", Room + "/Seat ModelEffect" })
                    session.Execute("add " + line);
                session.Execute("wait 1");
                // RenderQueueOperator has set the glow's own material instance to queue 3100.
                Assert.Equal(3100, EngineLoop.FindPath(Room + "/Glow").GetComponent<Renderer>().material.renderQueue);
                Assert.True(EngineLoop.FindPath(Room + "/Pool").GetComponent<Renderer>().material.GetFloat("_time") > 0.9f);
                Assert.NotNull(Shared(Room + "/Pool").GetTexture("_ReflectTex"));
                Assert.True(Shared(Room + "/Dome").IsKeywordEnabled("typetwo"));

                // Pointing the reflector at Screen switches the floor to typeone at once.
                session.Execute("post NotificationId.ChangeReflector " + Room + "/Screen");
                Assert.True(Shared(Room + "/Floor").IsKeywordEnabled("typeone"));
                session.Execute("post NotificationId.LightOn");
                session.Execute("post ReflectEvent.LIGHTOFF");
                // Right after lights off, both floor and dome show typezero before any transition
                // has run.
                Assert.True(Shared(Room + "/Floor").IsKeywordEnabled("typezero") && Shared(Room + "/Dome").IsKeywordEnabled("typezero"));
                session.Execute("wait 2");
                // Two seconds later the floor has moved on to typetwo with _NowTime near 0, while
                // the dome is on typeone with _NowTime near 1.
                Assert.True(Shared(Room + "/Floor").IsKeywordEnabled("typetwo") && !Shared(Room + "/Floor").IsKeywordEnabled("typezero"));
                Assert.True(Shared(Room + "/Floor").GetFloat("_NowTime") < 0.05f);
                Assert.True(Shared(Room + "/Dome").IsKeywordEnabled("typeone") && Shared(Room + "/Dome").GetFloat("_NowTime") > 0.95f);
                // The seat faded in, blended and took the reflect material, which the floor now carries too.
                Material seat = Shared(Room + "/Seat/Chair");
                Assert.Contains(seat, EngineLoop.FindPath(Room + "/Floor").GetComponent<Renderer>().sharedMaterials);

                // The menu's long title scrolls inside its mask; a hover quad takes a rect's corners.
                RallaLia.VrInterface.GetHead().transform.rotation = Quaternion.Euler(40, 0, 0);
                session.Execute("wait 1");
                session.Execute("call BottomBar CinemaBottomBarEx.OpenMainWindow");
                session.Execute("call cinemaWindowScript CinemaWindowEx.OnSoundSetting");
                // The title is long enough to overflow its mask, so the scroll has somewhere to
                // go.
                NotificationCenter.GetInstance().PostNotification(NotificationDefine.NOTICE_MOVIE_START_TITLE, "长城往事：一段关于长城修筑者的漫长故事");
                Transform title = EngineLoop.FindPath(Ui + "/BottomBar/Panel/cinemaWindowScript/mainWindow/TitleMask/movieTitle").transform;
                session.Execute("wait 1");
                float x = title.localPosition.x;
                session.Execute("wait 1");
                // x falls between two one-second samples, so the title scrolls left.
                Assert.True(title.localPosition.x < x);

                session.Execute("add Hover MaskMesh");
                session.Execute("add Hover MeshFilter");
                session.Execute("add " + Ui + "/BottomBar/Panel/returnBtn MeshRenderer");
                // The returnBtn's rect is turned into a quad on Hover: four vertices, one per
                // corner.
                session.Execute("call Hover MaskMesh.SetRectMesh " + Ui + "/BottomBar/Panel/returnBtn");
                Assert.Equal(4, EngineLoop.FindPath("Hover").GetComponent<MeshFilter>().mesh.vertices.Length);
                session.Execute("call Hover MaskMesh.RemoveRectMesh");
                Assert.Empty(EngineLoop.Exceptions);
            }
        }
    
        [Fact]
        public void AfterAnAdTheMovieGoesOnUnlessTheAdSaysWaitAndItsButtonRecenters()
        {
            using (HostSession session = Start())
            {
                session.Execute(Movie("film0002", "vod/short_2min.mp4", "2D"));
                session.Execute("wait 2");
                // Cleared so that only messages sent after this point are checked.
                LauncherApp.Sent.Clear();
                BraribexAdData.IsWait = true;
                // With IsWait set, the ad's end scene clears the flag but does not resume the
                // movie, so no onPreparing is sent.
                session.Execute("add new_theater/AdEnd AdFinishScene");
                session.Execute("wait 1");
                Assert.False(BraribexAdData.IsWait);
                Assert.DoesNotContain("[host] SplitPlayerTool.onPreparing", LauncherApp.Sent);

                // With the flag now clear, a second end scene resumes: onPreparing is sent and the
                // player is PLAYING.
                session.Execute("add new_theater/AdEnd2 AdFinishScene");
                session.Execute("wait 1");
                Assert.Contains("[host] SplitPlayerTool.onPreparing", LauncherApp.Sent);
                Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, CinemaPlayer.Instance.AndroidPlugin.GetCurrentState());

                Transform head = RallaLia.VrInterface.GetHead().transform;
                // Turns the head 50 degrees in yaw to check where the reset button is placed.
                head.rotation = Quaternion.Euler(0, 50, 0);
                session.Execute("add new_theater/AdReset BraribexResetBtn");
                session.Execute("frames 1");
                Transform reset = EngineLoop.FindPath("new_theater/AdReset").transform;
                // The button follows the head's 50° yaw and sits 32° below the horizon.
                Assert.Equal(50, reset.eulerAngles.y, 1);
                Assert.Equal(32, reset.eulerAngles.x, 1);
                // Clicking recenters: the head's yaw returns to 0 and the button's yaw follows it.
                session.Execute("click new_theater/AdReset/m_resetBtn");
                session.Execute("frames 1");
                Assert.Equal(0, head.localEulerAngles.y, 1);
                Assert.Equal(0, reset.eulerAngles.y, 1);
            }
        }
    }
}
