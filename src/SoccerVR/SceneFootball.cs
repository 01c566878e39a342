/*
 * Runs the football match scene. Status, default slot and seek position, which Wait and OnLoaded
 * read, are set in OnPreload from the MatchInfo bundle, along with the MatchID URL parameter and
 * the arch slider handler. Wait pulls the match data and starts push updates for live matches.
 * OnLoaded validates slots, streams and the start time, then builds the camera, player, transition
 * and director widgets and the UI windows. A failed check shows an error and returns to the
 * welcome scene, and OnUnload undoes the URL parameter, listener and push.
 */
using System;
using System.Collections;
using LitJson;
using System.Collections.Generic;
namespace SoccerVR
{
	public class SceneFootball : BaseScene<SceneFootball,MatchInfo>
    {
        /// <summary>
        /// These are paths in the VRData tree. CheckDataValid requires the first three to exist.
        /// </summary>
        public static readonly string VideoStreamPath = "Data/GameInformation/Initial/VideoStream";
        public static readonly string CamraSlotPath = "Data/GameInformation/Initial/CameraSlot";
        public static readonly string LiveStartTimePath = "Data/GameInformation/Initial/LiveStartTime";
        public static readonly string LiveStatusPath = "Data/GameInformation/Initial/LiveStatus";

        public static readonly string Event_Push = "PushEvent";
        public static readonly string Event_Score = "SocreEvent";

        /// <summary>
        /// Slot-switch event name on the scene's Events. This scene and ViewPositionChoose both
        /// listen for it.
        /// </summary>
        public static readonly string Event_OnSlotSwitch = "SwitchSlot";

        /// <summary>
        /// This is the slot shown first. It comes from the bundle and is replaced by Public when no
        /// camera slot has that type.
        /// </summary>
        private VisualBackgroundType defaultSlot;
        private ArchSliderController archSliderWindow;
        private NavigationWindow navigationWindow;
        private VideoProgressWindow progressWindow;
        private PlayerInfoWindow playerInfoWindow;
        private SettingWindow settingWindow;
        private StatisticWindow statisticWindow;
        public CameraSlotEnv CameraSlotEnv;

        public long LiveStartTime { get; protected set; }

        public FootballCameraSlot CameraSlot { get; protected set; }

        public FootballPlayer Player { get; protected set; }

        public FootballDirector Director { get; protected set; }

        public CameraSlotTransition Transition { get; protected set; }

        public LivingStatus Status { get; protected set; }

        public ArchLineEventHandler ArchSliderEvent { get; protected set; }

        /// <summary>
        /// Playback position for review, taken from the bundle. When it is non-zero, the player
        /// seeks there once the first frame is ready.
        /// </summary>
        private int progress;
        /// <summary>
        /// Data paths pulled before the scene loads.
        /// </summary>
        protected static string[] ReqUrls = new string[] 
        { "Data/GameInformation/RealTime/Pull_Push/TeamInformation",
          "Data/GameInformation/RealTime/Pull_Push/TeamPlayerInformation", 
          "Data/GameInformation/RealTime/Pull/Statistic", 
          "Data/GameInformation/Initial",
          "Data/GameInformation/RealTime/Pull/Scoreboard"};


        /// <summary>
        /// The steps run in order: network and carrier data, then the listed paths, then review
        /// data. Push updates start only for a live match, and OnUnload stops them under the same
        /// condition.
        /// </summary>
        public override IEnumerator  Wait ()
        {

            yield return SceneHelper.RequireNetwrokAndAskForCarrierData();

            yield return VRData.Instance.WaitForPullData(ReqUrls);

            yield return VRData.Instance.WaitForReviewData();

            if (Status == LivingStatus.Living)
            {
               VRData.Instance.StartPush();
            }
            yield return 1;

           

        }


        /// <summary>
        /// Checks run in order and throw at the first problem with a localized message. The catch
        /// turns that into false, fills errorDes and logs the exception. The checks require the
        /// start time, slot and stream paths, non-empty lists, at least one Public slot, and a
        /// stream matching every slot's VideoStreamID. Each stream then needs the URL for the
        /// current status, a two-value resolution, content videos, and four-value rects on its time
        /// code and on every video.
        /// </summary>
        private bool CheckDataValid(ref string errorDes)
        {
            bool ret = false;
            try
            {
                if (!VRData.Instance.ExistWithPath(LiveStartTimePath))
                {
                    throw new ArgumentException(Localization.Get(R.Lang.NoLiveStartTime));
                }
                if (!VRData.Instance.ExistWithPath(CamraSlotPath))
                {
                    throw new ArgumentException(Localization.Get(R.Lang.NoCameraSlot));
                }
                if (!VRData.Instance.ExistWithPath(VideoStreamPath))
                {
                    throw new ArgumentException(Localization.Get(R.Lang.NoVideoStream));
                }

                string camraSlotString = VRData.Instance.GetResultWithPath(CamraSlotPath).ToString();
                string videoStreamString = VRData.Instance.GetResultWithPath(VideoStreamPath).ToString();

                var slots = JsonMapper.ToObject<List<CameraSlot>>(camraSlotString);
                var streams = JsonMapper.ToObject<List<VideoStream>>(videoStreamString);

                if (slots == null || slots.Count <= 0)
                {
                    throw new ArgumentException(Localization.Get(R.Lang.NoCameraSlot));
                }

                if (streams == null || streams.Count <= 0)
                {
                    throw new ArgumentException(Localization.Get(R.Lang.NoVideoStream));
                }

                bool hasPublic = slots.Exists(
                     (CameraSlot slot) =>
                     {
                         return slot.VisualBackgroundType == VisualBackgroundType.Public;
                     }
                );
                if (!hasPublic)
                {
                    throw new ArgumentException(Localization.Get(R.Lang.NoPublicCameraSlot));
                }

                bool hasDefault = slots.Exists(
                     (CameraSlot slot) =>
                     {
                         return slot.VisualBackgroundType == defaultSlot;
                     }
                );
                if (!hasDefault)
                {
                    // A missing default slot is not an error here. The scene falls back to Public,
                    // which the check above has already required.
                    defaultSlot = VisualBackgroundType.Public;
                }

                //check if each one has a video stream
                for (int i = 0; i < slots.Count; i++)
                {
                    bool exist = streams.Exists(
                        (VideoStream stream) =>
                        {
                            return stream.ID == slots[i].VideoStreamID;
                        }
                    );
                    if (!exist)
                    {
                        throw new ArgumentException(string.Format(Localization.Get(R.Lang.NoVideoStreamForCameraSlot), slots[i].Name));
                    }
                }

                //check stream urls, resolution, time code and content videos
                for (int i = 0; i < streams.Count; i++)
                {
                    if (string.IsNullOrEmpty(streams[i].LiveURL) && this.Status == LivingStatus.Living)
                    {
                        throw new ArgumentException(Localization.Get(R.Lang.VideoStreamUrlError));
                    }
                    if (string.IsNullOrEmpty(streams[i].ReplayURL) && this.Status == LivingStatus.Review)
                    {
                        throw new ArgumentException(Localization.Get(R.Lang.VideoStreamUrlError));
                    }
                    if (streams[i].Resolution.Length != 2)
                    {
                        throw new ArgumentException(string.Format(Localization.Get(R.Lang.VideoStreamResError), slots[i].Name));
                    }
                    if (streams[i].Videos == null || streams[i].Videos.Length <= 0)
                    {
                        throw new ArgumentException(string.Format(Localization.Get(R.Lang.NoContentVideoStream), slots[i].Name));
                    }
                    if (streams[i].TimeCode.Rect.Length != 4)
                    {
                        throw new ArgumentException(string.Format(Localization.Get(R.Lang.VideoStreamCodeError), slots[i].Name));
                    }
                    for (int j = 0; j < streams[i].Videos.Length; j++)
                    {
                        if (streams[i].Videos[j].Rect.Length != 4)
                        {
                            throw new ArgumentException(string.Format(Localization.Get(R.Lang.VideoStreamContentError),slots[i].Name,j));
                        }
                    }
                    // The stream list is known to be non-empty here, so a loop that finishes
                    // without throwing leaves ret true.
                    ret = true;
                }
               
            }
            catch (Exception e)
            {
                ret = false;
                errorDes = e.Message;
                UnityEngine.Debug.LogException(e);
            }
            return ret;
        }
        /// <summary>
        /// Parses the start time as a Unix timestamp, stores it in LiveStartTime, and compares it
        /// with the local clock. Text that is not numeric makes long.Parse throw.
        /// </summary>
        private bool IsMatchStarted()
        {
            LiveStartTime = long.Parse(VRData.Instance.GetResultWithPath(LiveStartTimePath).ToString());
            long now = TimerExecutor.GetNowLocalUnixTime();
            return now > LiveStartTime;
        }
        /// <summary>
        /// Each failed check shows an error dialog whose callback goes to the welcome scene, and
        /// returns before any widget or window is built.
        /// </summary>
        protected override void OnLoaded()
        {
            string errorDes = string.Empty;
            VRManager.UserCtrl.SetResetActive(true);
            VRManager.UserCtrl.SetReturnActive(false);
            if (!CheckDataValid(ref errorDes))
            {
                GlobalUIManager.Instance.Show(errorDes, () =>
                {
                    SceneWelcome.Goto("SoccerVR/Scenes/Welcome");
                },null,string.Empty,string.Empty,GlobalUIIcon.Error);
                return;
            }
            if (!IsMatchStarted())
            {
                GlobalUIManager.Instance.Show(Localization.Get(R.Lang.GameNotStart), () =>
                {
                    SceneWelcome.Goto("SoccerVR/Scenes/Welcome");
                },null,string.Empty,string.Empty,GlobalUIIcon.Error);
                return;
            }
            // This listener is removed again in OnUnload.
            Events.AddListener(Event_OnSlotSwitch, OnSwitchSlot);
            
            CameraSlot = CreateSceneWidget<FootballCameraSlot>();
            
            Player = CreateSceneWidget<FootballPlayer>();
            
            Transition = CreateSceneWidget<CameraSlotTransition>();
            
            Director = CreateSceneWidget<FootballDirector>();


            archSliderWindow = UIRoot.CreateWindow<ArchSliderController>();
            // ArchSliderEvent was created and pre-initialized in OnPreload. Here it is initialized
            // and handed to the slider window.
            ArchSliderEvent.Init();
            archSliderWindow.Init(ArchSliderEvent);
            
            navigationWindow = UIRoot.CreateWindow<NavigationWindow>();
            
            settingWindow = UIRoot.CreateWindow<SettingWindow>();
            
            playerInfoWindow = UIRoot.CreateWindow<PlayerInfoWindow>();
            
            statisticWindow = UIRoot.CreateWindow<StatisticWindow>();
            

            // Deferred one frame, after the widgets and windows above exist. Review matches get a
            // progress window and video controls, the default slot is selected, and a non-zero
            // progress registers the first-frame seek.
            this.InvokeNextFrame(() =>
            {
               
                if (Status == LivingStatus.Review)
                {
                    progressWindow = UIRoot.CreateWindow<VideoProgressWindow>(Player.VideoInterface);
                    progressWindow.Show();
                    archSliderWindow.DoLoadVideoControl(Player.VideoInterface);
                }
                CameraSlot.SwithSlot(defaultSlot);
            
                if(progress != 0)
                    Player.VideoInterface.VideopPlayer.Events.AddListener("EVENT_FIRSTFRAME",FirstFrameReady);
            });

        }

        /// <summary>
        /// Seeks to the stored progress and then unregisters itself so later first-frame events
        /// don't seek again. It does nothing for a live match.
        /// </summary>
        void FirstFrameReady(VideoPlayer.IVideoPlayer obj)
        {
            if (Status != LivingStatus.Living)
            {
                if (Player.VideoInterface.VideopPlayer != null)
                {
                    UnityEngine.Debug.LogError("progress = " + progress);
                    Player.VideoInterface.VideopPlayer.SeekPos(progress);
                    Player.VideoInterface.VideopPlayer.Events.RemoveListner("EVENT_FIRSTFRAME",FirstFrameReady);
                }
                
            }
        }

        protected void OnSwitchSlot(object obj)
        {
        }


		/// <summary>
		/// IsReview selects Review over Living. The MatchID is set as the VRData URL parameter in
		/// the form ?MatchID=&lt;id&gt;.
		/// </summary>
		protected override void OnPreload (MatchInfo bundle)
		{
            Status = bundle.IsReview ? LivingStatus.Review : LivingStatus.Living;
            defaultSlot = bundle.DefaultSlot;
            progress = bundle.progress;
            VRData.Instance.SetURLParameter(string.Format("?MatchID={0}", bundle.MatchID));
            ArchSliderEvent = CreateSceneWidget<ArchLineEventHandler>();
            ArchSliderEvent.PreInit();
        }

        /// <summary>
        /// Clears what the other steps set up: the URL parameter, the slot-switch listener and, for
        /// live matches, push updates.
        /// </summary>
        protected override void OnUnload()
        {
            VRManager.UserCtrl.SetResetActive(false);
            VRManager.UserCtrl.SetReturnActive(false);
            VRData.Instance.SetURLParameter(string.Empty);
            Events.RemoveListner(Event_OnSlotSwitch, OnSwitchSlot);
            if (Status == LivingStatus.Living)
            {
                VRData.Instance.StopPush();
            }
        }

        /// <summary>
        /// Return first goes back to the Public view from any other camera slot. Only when already
        /// on Public, or when no slot is active, does it leave for the welcome scene.
        /// </summary>
        protected override void OnSceneReturn()
        {
            if (this.CameraSlot != null && this.CameraSlot.GetCurCameraSlot() != null
                && this.CameraSlot.CurVisualBackground != VisualBackgroundType.Public)
            {
                this.CameraSlot.SwithSlot(VisualBackgroundType.Public);
            }
            else
            {
                SceneWelcome.Goto("SoccerVR/Scenes/Welcome");
            }
        }

    }
}
