/*
 * Plays the video stream that belongs to the current camera slot and keeps the player in step with
 * focus, network and game state. VideoTimeCode, VideoStream and VideoListItem are filled from the
 * JSON stream list read on attach. A slot switch arrives through HandleCameraSlot. The matching
 * stream then supplies, in that order, a VR item for the sphere player, an optional plane item for
 * a virtual screen and the timecode reader settings. Network changes, focus return and error retry
 * all reload currentVideoAddress; outside live play, lastplayerpos is restored after the first
 * frame.
 */
using LitJson;
using UnityEngine;
using System.Collections.Generic;
using VideoPlayer;
using System;

namespace SoccerVR
{
    public class VideoTimeCode
    {
        public enum TimeCodeType
        {
            OneRow      = 0,
            Grid        = 1,
            MetaTag     = 2,
        }

        /// <summary>
        /// Read as x, y, width and height when it has at least four entries; fewer entries give
        /// Rect.zero.
        /// </summary>
        public int[] Rect;
        public TimeCodeType Type;
    }

    public class VideoStream
    {
        public enum StreamType
        {
            Public  = 0,
            VIP     = 1,
        }

        public int ID;
        public string Name;
        /// <summary>
        /// Only indices 0 and 1 are read below, as the full frame width and height passed to every
        /// SetSlice and SetCodecRect call.
        /// </summary>
        public int[] Resolution = new int[] { 0, 0, 1920, 1920 };

        public string LiveURL;
        public string LiveURL2;
        public string ReplayURL;
        public string ReplayURL2;
        public VideoTimeCode TimeCode;
        public VideoListItem[] Videos;
    }

    public class VideoListItem
    {
        /// <summary>
        /// Matched against renderer type names: any of four VR names selects the sphere item, and
        /// "Plane" selects the virtual screen item.
        /// </summary>
        public string Type;
        /// <summary>
        /// Indices 0 to 3 are read as x, y, width and height of the item's region within the full
        /// frame.
        /// </summary>
        public int[] Rect;
    }

    public class FootballPlayer : CameraSlotSwitchHandler
    {
        protected string currentVideoAddress = string.Empty;
        /// <summary>
        /// Whether the player was playing when focus was lost; read when focus returns in Review
        /// status.
        /// </summary>
        private bool isPlayingOnPause;
        /// <summary>
        /// Playback position saved before a reload and applied by SeekLastPosition after the first
        /// frame.
        /// </summary>
        private long lastplayerpos;
        protected VideoLoadingWindow loadingWindow;
        protected List<VideoStream> streams = new List<VideoStream>();
        protected System.Action<VideoPlayer.IVideoPlayer> SeekCurrentPos;
        protected VideoInterface videoInterface;
        public VideoInterface VideoInterface
        {
            get
            {
                return videoInterface;
            }
        }

        /// <summary>
        /// Recomputed every frame in Update.
        /// </summary>
        private bool VideoTextureReady = false;
        
        

        public override void OnAttach()
        {
            base.OnAttach();
            // 开始初始化
            if (streams.Count == 0)
            {
                // The stream list is read only while empty, so re-attaching keeps it.
                string streamStr = VRSingleton<VRData>.Instance.GetResultWithPath("Data/GameInformation/Initial/VideoStream").ToString();

                streams = JsonMapper.ToObject<List<VideoStream>>(streamStr);
            }

            if (loadingWindow == null)
            {
                // Created once and placed in front of the view at a small fixed scale; player
                // events show and hide it while loading.
                loadingWindow = CurScene.UIRoot.CreateWindow<VideoLoadingWindow>();
                loadingWindow.SetLocalPosition(new Vector3(0.0f, 10.0f, 30.0f));
                loadingWindow.SetLocalScale(Vector3.one * 0.05f);
            }

            VRSingleton<NetworkManager>.Instance.Events.AddListener("on_status_changed", new Action<NetworkReachability>(OnNetwrokChange));
            VRSingleton<VRData>.Instance.RegisterListener("Data/GameInformation/RealTime/Push/CurrentTime/GameState", OnDisplayGameState);

            if (videoInterface == null)
            {
                // Built once with a Sphere180 renderer and a linear timecode fetcher;
                // HandleVRVideo and HandleTimeCodec swap both to match each stream.
                videoInterface = VideoPlayer.Builder.BuildInstance(PlayerType.IjkPlayer, RendererType.Sphere180, ColorFetcherType.Liner);

                videoInterface.gameObject.transform.localScale = Vector3.one * 200.0f;
                videoInterface.VideopPlayer.AutoPlay = true;
                // First frame, unblock and seek completion all hide the loading UI and block shows
                // it; focus loss and focus return go through OnPause.
                videoInterface.VideopPlayer.Events.AddListener<IVideoPlayer>("EVENT_FIRSTFRAME",    HideLoadingUI);
                videoInterface.VideopPlayer.Events.AddListener<IVideoPlayer>("EVENT_ERROR",          OnVideoError);
                videoInterface.VideopPlayer.Events.AddListener<IVideoPlayer>("EVENT_UNBLOCK",        HideLoadingUI);
                videoInterface.VideopPlayer.Events.AddListener<IVideoPlayer>("EVENT_BLOCK",          ShowLoadingUI);
                videoInterface.VideopPlayer.Events.AddListener<IVideoPlayer>("EVENT_SEEKCOMPLETE",   HideLoadingUI);
                videoInterface.VideopPlayer.Events.AddListener<IVideoPlayer>("EVENT_UNDERFOCUS",     UnderFoucs);
                videoInterface.VideopPlayer.Events.AddListener<IVideoPlayer>("EVENT_FOCUS",          OnFoucs);
            }
        }

        void Update()
        {
            if (videoInterface.VideopPlayer != null && videoInterface.VideoRenderer != null)
            {
                // The texture may not exist yet when a video loads, so it is bound here, once,
                // while the renderer material still has no main texture.
                VideoTextureReady = videoInterface.VideopPlayer.GetTexture() != null;
                if (VideoTextureReady && videoInterface.VideoRenderer.GetMaterial().mainTexture == null)
                {
                    videoInterface.VideoRenderer.SetSource(videoInterface.VideopPlayer.GetTexture());
                }
            }
        }

        

        public override void OnDetach()
        {
            base.OnDetach();
            // Cleared because HandleTimeCodec passes this shared reference to the codec of the
            // instance destroyed below.
            TimerExecutor.TimeProducer = null;

            VRSingleton<VRData>.Instance.UnregisterListener("Data/GameInformation/RealTime/Push/CurrentTime/GameState", OnDisplayGameState);
            VRSingleton<NetworkManager>.Instance.Events.RemoveListner("on_status_changed", new Action<NetworkReachability>(OnNetwrokChange));

            if (videoInterface != null)
            {
                videoInterface.VideopPlayer.Events.ClearAll();
                VideoPlayer.Builder.DestroyInstance(videoInterface);
            }
        }

        private void OnNetwrokChange(NetworkReachability reachabilty)
        {
            // Local files need no network, so reachability changes are ignored for them.
            if (videoInterface.VideopPlayer.IsLocalUrl)
                return;

            if (reachabilty == NetworkReachability.NotReachable)
            {
                if (videoInterface != null)
                {
                    videoInterface.VideopPlayer.Stop();
                }
            }

            // On a LAN connection a live stream is simply reloaded; otherwise the position is
            // saved first and restored after the first frame of the reloaded video.
            if (reachabilty == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                if (videoInterface != null)
                {
                    if (CurScene.Status == LivingStatus.Living)
                    {
                        videoInterface.VideopPlayer.Load(currentVideoAddress);
                    }
                    else
                    {
                        lastplayerpos = (long)videoInterface.VideopPlayer.CurPos();
                        videoInterface.VideopPlayer.Events.AddListener<IVideoPlayer>("EVENT_FIRSTFRAME", SeekLastPosition);
                        videoInterface.VideopPlayer.Load(currentVideoAddress);
                    }
                }
            }

            // On mobile data, playback pauses until the user chooses. Ignoring the warning reloads
            // a live stream or resumes any other; cancelling returns to the welcome scene.
            if (reachabilty == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                if (videoInterface != null)
                {
                    videoInterface.VideopPlayer.Pause();
                    VRSingleton<GlobalUIManager>.Instance.Show(Localization.Get(R.Lang.NoWifiWarning),
                        delegate
                        {
                            if (CurScene.Status == LivingStatus.Living)
                            {
                                videoInterface.VideopPlayer.Load(currentVideoAddress);
                            }
                            else
                            {
                                videoInterface.VideopPlayer.Resume();
                            }
                        },
                        delegate { BaseScene<SceneWelcome>.Goto("SoccerVR/Scenes/Welcome"); }
                        , Localization.Get(R.Lang.Ignore)
                        , Localization.Get(R.Lang.Cancel)
                        , GlobalUIIcon.NoNetwrok
                        );
                }
            }
        }

        private void OnVideoError(IVideoPlayer player)
        {
            // The player is stopped before the message is shown, and the retry button starts a
            // fresh load of whatever currentVideoAddress holds when it is pressed.
            player.Stop();
            string error = Localization.Get(R.Lang.PlayerErrorTryAgain);
            // Three known error codes get their own message; any other code gives the generic
            // stream load error.
            if (player.GetError() == "Error_UnsupportedFormat")
            {
                error = Localization.Get(R.Lang.FormatError);
            }
            else if (player.GetError() == "Error_TimeOut")
            {
                error = Localization.Get(R.Lang.TimeOutError);
            }
            else if (player.GetError() == "Error_NetwrokNotReachable")
            {
                error = Localization.Get(R.Lang.NoNetWorkError);
            }
            else
            {
                error = Localization.Get(R.Lang.StreamLoadError);
            }
            VRSingleton<GlobalUIManager>.Instance.Show(error, () => { player.Load(currentVideoAddress); }, null, string.Empty, string.Empty, GlobalUIIcon.None);
        }

        private void OnDisplayGameState(string o)
        {
            if (o != null)
            {
                // Only AfterTheGame acts, offering a return to the welcome scene; the other states
                // change nothing.
                switch (VRData.Instance.GetResultWithPath(o) as string)
                {
                    case "BeforeTheGame":
                    case "FirstHalf":
                    case "MiddlePause":
                    case "SecondHalf":
                        break;
                    case "AfterTheGame":
                        VRSingleton<GlobalUIManager>.Instance.Show(Localization.Get(R.Lang.EndMatch),
                            () => { BaseScene<SceneWelcome>.Goto("SoccerVR/Scenes/Welcome"); },
                            null, string.Empty, string.Empty, GlobalUIIcon.None);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 显示圆形的加载UI
        /// </summary>
        private void ShowLoadingUI(IVideoPlayer player)
        {
            if (null != loadingWindow)
                loadingWindow.Show();
        }

        /// <summary>
        /// 隐藏圆形的加载UI
        /// </summary>
        private void HideLoadingUI(IVideoPlayer player)
        {
            if (null != loadingWindow)
                loadingWindow.Hide();
        }

        public VideoStream GetStreamByCameraSlot(CameraSlot slot)
        {
            VideoStream refStream = null;
            // The loop does not break, so with duplicate IDs the last one wins. Example: stream
            // IDs 1, 2, 1 and a slot with VideoStreamID 1 return the third stream; no match
            // returns null.
            for (var sIndex = 0; sIndex < streams.Count; ++sIndex)
            {
                if (slot.VideoStreamID == streams[sIndex].ID)
                {
                    refStream = streams[sIndex];
                }
            }
            return refStream;
        }

        public Rect GetTimecodeRectByCameraSlot(VideoTimeCode TimeCode)
        {
            int[] rect = TimeCode.Rect;
            // Example: [10, 20, 300, 40] gives a rect at x 10 and y 20, 300 wide and 40 high.
            if (rect.Length > 3)
            {
                Rect refRect = new Rect(rect[0], rect[1], rect[2], rect[3]);
                return refRect;
            }
            return Rect.zero;
        }

        public VideoListItem GetVRVideoItem(VideoStream videoSteam)
        {
            string vrRederType = System.Enum.GetName(typeof(RendererType), RendererType.Sphere180);
            if (videoSteam == null || videoSteam.Videos == null || videoSteam.Videos.Length < 0)
            {
                UnityEngine.Debug.LogErrorFormat("[FootballPlayer]NO Video info of Stream {0},{1}", videoSteam.ID, videoSteam.Name);
                return null;
            }
            // The first item with one of the four VR types wins; Plane and unknown types are
            // skipped, and finding none logs an error and returns null.
            for (int i = 0; i < videoSteam.Videos.Length; ++i)
            {
                vrRederType = videoSteam.Videos[i].Type;
                switch (vrRederType)
                {
                    case "Sphere360":
                        return videoSteam.Videos[i];
                    case "Sphere180":
                        return videoSteam.Videos[i];
                    case "Octahedron360":
                        return videoSteam.Videos[i];
                    case "Octahedron180":
                        return videoSteam.Videos[i];
                    case "Plane":
                        continue;
                }
            }
            UnityEngine.Debug.LogErrorFormat("[FootballPlayer]NO Vaild VR Video of Stream {0},{1}", videoSteam.ID, videoSteam.Name);
            return null;
        }

        public VideoListItem GetNonVRVideoItem(VideoStream videoSteam)
        {
            // Enum.GetName gives "Plane". The first item with exactly that type is returned; no
            // match returns null without logging.
            string vrRederType = System.Enum.GetName(typeof(RendererType), RendererType.Plane);
            if (videoSteam == null || videoSteam.Videos == null || videoSteam.Videos.Length < 0)
            {
                UnityEngine.Debug.LogErrorFormat("[FootballPlayer]NO Video info of Stream {0},{1}", videoSteam.ID, videoSteam.Name);
                return null;
            }
            for (int i = 0; i < videoSteam.Videos.Length; ++i)
            {
                if (vrRederType == videoSteam.Videos[i].Type)
                {
                    return videoSteam.Videos[i];
                }
            }
            return null;
        }

        protected ColorFetcherType GetTimeCodecTypeBySlot(VideoTimeCode TimeCode)
        {
            VideoTimeCode.TimeCodeType refType = VideoTimeCode.TimeCodeType.MetaTag;
            refType = TimeCode.Type;
            // OneRow maps to Liner and Grid to Grid. MetaTag throws NotSupportedException, which
            // leaves HandleCameraSlot after the video and virtual screen are already set. Any
            // other value falls back to Liner.
            switch (refType)
            {
                case VideoTimeCode.TimeCodeType.OneRow:
                    return ColorFetcherType.Liner;
                case VideoTimeCode.TimeCodeType.Grid:
                    return ColorFetcherType.Grid;
                case VideoTimeCode.TimeCodeType.MetaTag:
                    throw new System.NotSupportedException();
            }
            return ColorFetcherType.Liner;
        }

        private void SeekLastPosition(IVideoPlayer e)
        {
            // The listener removes itself only when the seek runs, so in live status it stays
            // registered.
            if (CurScene.Status != LivingStatus.Living && videoInterface.VideopPlayer != null)
            {
                videoInterface.VideopPlayer.SeekPos(lastplayerpos);
                videoInterface.VideopPlayer.Events.RemoveListner<IVideoPlayer>("EVENT_FIRSTFRAME", SeekLastPosition);
            }
        }

        /// <summary>
        /// Handle camera slot change,include video change and timecode change.
        /// </summary> 
        protected override void HandleCameraSlot(CameraSlot lst, CameraSlot cur)
        {
            // A slot with no matching stream leaves the player unchanged; otherwise the same
            // stream drives the video, the virtual screen and the timecode in turn.
            VideoStream sphereStream = GetStreamByCameraSlot(cur);
            if (sphereStream == null)
                return;
            HandleVRVideo(sphereStream);

            HandleVirtualScreen(sphereStream, cur);

            HandleTimeCodec(sphereStream, cur);
        }

        private void HandleVirtualScreen(VideoStream stream, CameraSlot cur)
        {
            VideoListItem nonVritem = GetNonVRVideoItem(stream);

            // The old virtual screen is released on every switch, so slots without a plane item,
            // or without a screen case below, end up with none.
            if (videoInterface.VitrualScreen)
            {
                videoInterface.VitrualScreen.ReleaseSource();
                videoInterface.VitrualScreen = null;
            }
            if (nonVritem == null)
            {
                return;
            }

            // Public and the two Alternative types get no virtual screen; the arm types,
            // SlideCamera and Spidercam each attach a screen prefab under their anchor in
            // CameraSlotEnv.
            switch (cur.VisualBackgroundType)
            {
                case VisualBackgroundType.Public:
                case VisualBackgroundType.AlternativeLeft:
                case VisualBackgroundType.AlternativeRight:
                    {
                        break;
                    }
                case VisualBackgroundType.ArmLeft:
                case VisualBackgroundType.ArmRight:
                    {
                        videoInterface.VitrualScreen = CurScene.CameraSlotEnv.VIP_YaoBi.AddChild<VideoPlayer.VideoRendererVirtualScreen>(AssetManager.Load<GameObject>("Prefabs\\SceneFootball\\VirtualScreen\\MovingCamera_Screen"));
                        break;
                    }
                case VisualBackgroundType.SlideCamera:
                    {
                        videoInterface.VitrualScreen = CurScene.CameraSlotEnv.VIP_DianTu.AddChild<VideoPlayer.VideoRendererVirtualScreen>(AssetManager.Load<GameObject>("Prefabs\\SceneFootball\\VirtualScreen\\RabbitCamera_Screen"));
                        break;
                    }
                case VisualBackgroundType.Spidercam:
                    {
                        videoInterface.VitrualScreen = CurScene.CameraSlotEnv.VIP_FeiMao.AddChild<VideoPlayer.VideoRendererVirtualScreen>(AssetManager.Load<GameObject>("Prefabs\\SceneFootball\\VirtualScreen\\SpiderCamera_Screen"));
                        break;
                    }
            }
            if (videoInterface.VitrualScreen)
            {
                // The slice comes straight from the plane item's rect within the full frame,
                // unlike the VR slice, whose x is counted from the right edge.
                videoInterface.VitrualScreen.SetSlice(new Vector2(nonVritem.Rect[0], nonVritem.Rect[1]),
                   new Vector2(nonVritem.Rect[2], nonVritem.Rect[3]),
                   new Vector2(stream.Resolution[0], stream.Resolution[1]));
            }
             
        }

        private void HandleVRVideo(VideoStream stream)
        {
            if (videoInterface == null || videoInterface.VideopPlayer == null)
            {
                return;
            }
            if (stream == null)
            {
                return;
            }
            //获得stream中的vr类型
            VideoListItem item = GetVRVideoItem(stream);
            if (item == null)
            {
                return;
            }
            //创建对应的vrrenderer类型
            RendererType vrType = (RendererType)System.Enum.Parse(typeof(RendererType), item.Type);

            //将vr Player与renderer 适配
            VideoPlayer.Builder.ChangeRendererType(videoInterface, vrType);

            //播放对应的vrVideo
            currentVideoAddress = CurScene.Status != LivingStatus.Review ? stream.LiveURL : stream.ReplayURL;
            // currentVideoAddress above takes ReplayURL only in Review status and LiveURL
            // otherwise. The position is read before Load, and a seek is queued only outside live
            // status and only when that position is not zero.
            lastplayerpos = (long)videoInterface.VideopPlayer.CurPos();
            ShowLoadingUI(videoInterface.VideopPlayer);
            if (CurScene.Status != LivingStatus.Living && Mathf.Abs(lastplayerpos) > Mathf.Epsilon)
            {
                videoInterface.VideopPlayer.Events.AddListener<IVideoPlayer>("EVENT_FIRSTFRAME", SeekLastPosition);
            }
            videoInterface.VideopPlayer.Load(currentVideoAddress);

            // The x offset is the frame width minus (the item's right edge minus 4). Example:
            // Resolution[0] 3840 and Rect [0, 0, 1920, 1920] give 3840 - (0 - 4 + 1920) = 1924, so
            // the slice starts at x 1924, y 0 and is 1920 by 1920.
            videoInterface.VideoRenderer.SetSlice(new Vector2(Mathf.Abs(stream.Resolution[0] - (item.Rect[0] - 4 + item.Rect[2])), item.Rect[1]),
                    new Vector2(item.Rect[2], item.Rect[3]),
                    new Vector2(stream.Resolution[0], stream.Resolution[1]));
        }

        private void HandleTimeCodec(VideoStream stream, CameraSlot cur)
        {
            //根据视频信息对timestamp进行设置 偏移量与color types

            ColorFetcherType timeCodecType = GetTimeCodecTypeBySlot(stream.TimeCode);
            Rect rect = GetTimecodeRectByCameraSlot(stream.TimeCode);

            // The rect, offset and time source are set after the type change, on whichever
            // VideoTimeCodec the interface holds at that point.
            VideoPlayer.Builder.ChangeTimecodeType(videoInterface, timeCodecType);

            videoInterface.VideoTimeCodec.SetCodecRect
            (new Vector2(rect.x, rect.y), new Vector2(rect.width, rect.height), new Vector2(stream.Resolution[0], stream.Resolution[1]));
            VideoInterface.VideoTimeCodec.SetTimeOffset(CurScene.LiveStartTime);
            // The shared TimerExecutor.TimeProducer is passed by reference, so the codec can
            // assign it; OnDetach clears it again.
            videoInterface.VideoTimeCodec.GetTime(ref TimerExecutor.TimeProducer);

            FootballTimeCodec plCodec = (FootballTimeCodec)VideoInterface.VideoTimeCodec;
            // True only when the current slot is the Public one.
            plCodec.IsPublicCode = cur.VisualBackgroundType == VisualBackgroundType.Public;
        }

        private void UnderFoucs(IVideoPlayer v)
        {
            OnPause(true);
        }

        private void OnFoucs(IVideoPlayer v)
        {
            OnPause(false);
        }

        private void OnPause(bool onPause)
        {
            var rPlayer = videoInterface.VideopPlayer;
            if (rPlayer == null)
            {
                return;
            }
            if (onPause)
            {
                // The playing state is recorded before pausing, so in Review status a later focus
                // return restarts only a video that was actually playing.
                isPlayingOnPause = rPlayer.CurState() == PlayState.PLAYING;
                rPlayer.Pause();
            }
            else
            {
                // Review resumes only if the video was playing. Living reloads the address and
                // shows the loading UI instead of resuming. Any other status resumes
                // unconditionally.
                if (CurScene.Status == LivingStatus.Review)
                {
                    if (isPlayingOnPause)
                    {
                        rPlayer.Resume();
                    }
                }
                else if (CurScene.Status == LivingStatus.Living)
                {
                    rPlayer.Load(currentVideoAddress);
                    if (loadingWindow)
                    {
                        loadingWindow.Show();
                    }
                }
                else
                {
                    rPlayer.Resume();
                }
            }
        }
    }
}
