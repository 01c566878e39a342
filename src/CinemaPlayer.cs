using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RallaLia;
using RallaLia.UI;

/// <summary>
/// 影院播放器: the movie scene's player. PlayMovie loads the room of the current space mode, binds
/// the screen of the current format and plays MovieMgr's current video through the decoder
/// (AndroidPlugin). The UI hears of the playback by notifications, the launcher app through
/// APPMessageOperate. A trial stops at its end with the buy prompt; an interactive drama shows its
/// branch window at the node's tip time and goes on to the chosen branch at the end.
/// </summary>
public class CinemaPlayer : Singleton_Des<CinemaPlayer>
{
    //解码器
    public MediaPlayerCtrl AndroidPlugin { get; private set; }
    //影厅的父节点
    public GameObject space { get; private set; }
    //当前影厅 (BaseSpace.SetupScreen sets it too)
    public GameObject SpaceUI { get; set; }
    //影厅是否锁定在头上
    public bool IsLockScreen { get; set; }

    /// <summary>
    /// In ms; 0 until the video is prepared, and for a live stream.
    /// </summary>
    public float MovieLength { get { return AndroidPlugin.GetDuration(); } }

    private SpaceMode roomMode_;
    //解码器播放的地址, null until RebindScreen loads the video
    private string url_;
    //当前视频已出首帧 (an endplay log is due)
    private bool started_;
    private bool trialOver_;
    private float reportTime_;

    void Awake()
    {
        AndroidPlugin = gameObject.AddComponent<MediaPlayerCtrl>();
        AndroidPlugin.OnReady = OnPrepared;
        AndroidPlugin.OnVideoFirstFrameReady = OnFirstFrame;
        AndroidPlugin.OnBufferingStart = OnBufferingStart;
        AndroidPlugin.OnBufferingEnd = OnBufferingEnd;
        AndroidPlugin.OnEnd = OnMovieEnd;
        AndroidPlugin.OnVideoError = OnVideoError;
        space = new GameObject("space");
        space.transform.SetParent(transform, false);
        // 影院界面 (in the player the movie scene holds it): bottom bar, menus, progress, trial tip, guiRootManager.
        GameObject ui = (GameObject)Singleton<VRResourceManager>.Instance.Load(ResourceDefine.UI_VIEW_MovieCinema);
        // What the prefab's Inspector sets: the bar's pitch, the progress background, the menu buttons, the theatre tiles, the brightness bar's type and the mute button's sprites.
        ui.GetComponentInChildren<CinemaBottomBarEx>(true).lowerAnagle = 30;
        CinemaProgressEx progress = ui.GetComponentInChildren<CinemaProgressEx>(true);
        progress.bgTransform = progress.transform.Find("bgTransform");
        CinemaWindowEx menu = ui.GetComponentInChildren<CinemaWindowEx>(true);
        menu.btns = menu.mainWindow.GetComponentsInChildren<UnityEngine.UI.Button>(true);
        ui.GetComponentInChildren<CinemaSceneManager>(true).ContentGame = ui.GetComponentsInChildren<MovieSceneButtonEvent>(true);
        foreach (CustomStepSlider bar in ui.GetComponentsInChildren<CustomStepSlider>(true))
        {
            Transform mute = bar.transform.Find("BtnNoSound");
            Sprite on = Sprite.Create(null, new Rect(), Vector2.zero), off = Sprite.Create(null, new Rect(), Vector2.zero);
            on.name = "sound";
            off.name = "nosound";
            mute.GetComponent<UnityEngine.UI.Image>().sprite = on;
            mute.GetComponent<NewButton>().spriteState = new UnityEngine.UI.SpriteState { highlightedSprite = off };
            bar.sliderType = bar.name == "Brightness" ? CustomStepSlider.StepSliderType.TYPE_BRIGHTNESS : bar.sliderType;
        }
        Instantiate(ui, transform, false);

        NotificationCenter nc = NotificationCenter.GetInstance();
        nc.AddObsever(NotificationKeys.PlayMovieSceneSelected, OnSpaceSelected);
        nc.AddObsever(NotificationDefine.EVENT_NOTICE, OnLockNotice);
        nc.AddObsever(NotificationDefine.NOTIFICATION_DispathAdd, OnUnlock);
        nc.AddObsever(NotificationDefine.DISPATCH_MSG_TYPE_PAUSE_PLAY, OnPause);
        nc.AddObsever(NotificationDefine.DISPATCH_MSG_TYPE_RESUME_PLAY, OnResume);
        // 72: the mobile-network warning is up; 71: go on (network confirmed, or the trial bought).
        nc.AddObsever(72, OnPause);
        nc.AddObsever(71, OnResume);
        nc.AddObsever(NotifyEvent.GETPROGRESS, OnGetProgress);
        nc.AddObsever(NotificationDefine.EVENT_REFRESH_MOVIE_PROGRESSBAR, OnGetProgress);
        // 77: the interactive drama has no branch left.
        nc.AddObsever(77, OnStoryEnd);
        nc.AddObsever(NotificationDefine.UNITY_BACKTO_MANAGER, OnBackToApp);
        MovieScreenMgr.Start();
    }

    /// <summary>
    /// Plays MovieMgr's current video: a new room when the space mode changed, else the current
    /// room's screen for the format, then the video once the screen is bound.
    /// </summary>
    public void PlayMovie()
    {
        MovieMgr mgr = MovieMgr.Instance;
        PlaySetting ps = mgr.CurrentPlaySetting;
        AndroidPlugin.UnLoad();
        url_ = null;
        started_ = false;
        trialOver_ = false;
        mgr.Interact_StartBufferTimePause = DateTime.MinValue;
        if (!mgr.CurrentUserData.CurrentVideoDetail.IsInteractShow)
        {
            mgr.Interact_AddUpTime = 0;
        }
        mgr.LiveBufferTime = 0;
        mgr.bufferTime = DateTime.MinValue;
        SynSingleton<MovieException>.Instance.ResetErrorMode();

        NotificationCenter nc = NotificationCenter.GetInstance();
        nc.PostNotification(NotificationDefine.NOTICE_MOVIE_START_TITLE, mgr.CurrentUserData.CurrentVideoDetail.Title);
        nc.PostNotification(NotificationDefine.EVENT_NOTICE_RESET_UIVIEW, null);
        nc.PostNotification(TimeManager.RESETUIVIEW, null);
        if (mgr.GetIsTrySee())
        {
            nc.PostNotification(NotificationDefine.EVENT_MOVIE_TIP_WINDOW, true);
        }
        nc.PostNotification(NotificationDefine.EVENT_MOVIE_WAITING_START, null);
        APPMessageOperate.getInstace().SendOnPreparing();

        if (SpaceUI == null || roomMode_ != ps.CurrentSpaceMode)
        {
            StartCoroutine(LoadSpace(ps.CurrentSpaceMode));
        }
        else
        {
            nc.PostNotification(NotificationKey.SWITCH_SCREEN, ps.CurrentFormatMode);
            nc.PostNotification(NotificationKey.SET_CB_MODE, ps.CurrentCBMode);
            RebindScreen();
        }
    }

    /// <summary>
    /// Binds the current screen to the decoder (BaseSpace calls it once the room is set up), and
    /// loads the video the first time.
    /// </summary>
    public void RebindScreen()
    {
        MovieScreenMgr.BindMovieScreen(this);
        if (url_ == null)
        {
            LoadVideo();
        }
    }

    public void PauseMovie()
    {
        if (AndroidPlugin.GetCurrentState() != MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
        {
            return;
        }
        AndroidPlugin.Pause();
        MovieMgr.Instance.Interact_StartBufferTimePause = DateTime.Now;
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.NOTICE_MOVIE_STOP, null);
        APPMessageOperate.getInstace().SendPauseEvent();
        if (MovieMgr.Instance.IsWritePauseLog)
        {
            SynSingleton<ActivityLogMgr>.Instance.MovieLog("pause");
        }
    }

    /// <summary>
    /// Goes on after a pause; a trial that is over stays paused until the video is bought.
    /// </summary>
    void ResumeMovie()
    {
        MovieMgr mgr = MovieMgr.Instance;
        if (trialOver_)
        {
            if (mgr.GetIsTrySee())
            {
                return;
            }
            trialOver_ = false;
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.EVENT_MOVIE_TIP_WINDOW, false);
        }
        if (AndroidPlugin.GetCurrentState() != MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED)
        {
            return;
        }
        AndroidPlugin.Play();
        if (mgr.Interact_StartBufferTimePause != DateTime.MinValue)
        {
            mgr.Interact_AddUpTime += (DateTime.Now - mgr.Interact_StartBufferTimePause).TotalMilliseconds;
            mgr.Interact_StartBufferTimePause = DateTime.MinValue;
        }
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.NOTICE_MOVIE_START, null);
        APPMessageOperate.getInstace().SendPlayEvent();
        SynSingleton<ActivityLogMgr>.Instance.MovieLog("continue");
    }

    /// <summary>
    /// Seeks to a fraction of the movie.
    /// </summary>
    public void SetProgress(float ratio)
    {
        AndroidPlugin.SeekTo((int)(ratio * MovieLength));
        MovieMgr.Instance.CurrentPlaySetting.CurrentProgress = ratio;
        ReportProgress();
    }

    /// <summary>
    /// 换码率: the stream of that quality goes on from the same point, on the screen of its format
    /// and the mesh of that quality.
    /// </summary>
    public void ChooseQuality(string quality)
    {
        MovieMgr mgr = MovieMgr.Instance;
        PlaySetting ps = mgr.CurrentPlaySetting;
        if (quality == ps.CurrentQuality)
        {
            return;
        }
        ps.CurrentProgress = MovieLength > 0 ? AndroidPlugin.GetSeekPosition() / MovieLength : 0;
        ps.HistoryFlag = true;
        ps.CurrentQuality = quality;
        FormatMode fm;
        SpaceMode sm;
        MovieHelper.GetFormatMode(ps.renderTypeList[quality], mgr.CurrentUserData.CurrentVideoDetail.VideoFrom, out fm, out sm);
        ps.CurrentFormatMode = fm;

        NotificationCenter nc = NotificationCenter.GetInstance();
        nc.PostNotification(NotifyEvent.REFRESHQUALITYVIEW, null);
        nc.PostNotification(NotificationDefine.EVENT_MOVIE_WAITING_START, null);
        APPMessageOperate.getInstace().SendChangeQuality(quality);
        AndroidPlugin.UnLoad();
        url_ = null;
        // The new stream plays from the same point, so an ended trial ends it again.
        trialOver_ = false;
        nc.PostNotification(NotificationKey.SWITCH_SCREEN, fm);
        nc.PostNotification(NotificationKey.SET_CB_MODE, ps.CurrentCBMode);
        RebindScreen();
    }

    /// <summary>
    /// The launcher app's quality button: the next quality of the list, round.
    /// </summary>
    public void SetNextQuality()
    {
        PlaySetting ps = MovieMgr.Instance.CurrentPlaySetting;
        List<string> qualities = new List<string>(ps.URLList.Keys);
        ChooseQuality(qualities[(qualities.IndexOf(ps.CurrentQuality) + 1) % qualities.Count]);
    }

    void Update()
    {
        if (!started_)
        {
            return;
        }
        MovieMgr mgr = MovieMgr.Instance;
        PlaySetting ps = mgr.CurrentPlaySetting;
        int position = AndroidPlugin.GetSeekPosition();
        bool playing = AndroidPlugin.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING;
        if (playing && !ps.HistoryFlag && MovieLength > 0)
        {
            ps.CurrentProgress = position / MovieLength;
        }
        // 试看: SeeTime is in 1/100 s.
        if (mgr.GetIsTrySee() && !trialOver_ && position >= mgr.SeeTime * 10)
        {
            TrialOver();
        }
        // 互动剧: the branch window from the node's tip time (mActiveTime is tipTime/10) until a branch is chosen.
        if (mgr.CurrentUserData.CurrentVideoDetail.IsInteractShow)
        {
            Singleton<guiRootManager>.Instance.SetWindowVisiable("InteractWindow", position >= mgr.mActiveTime * 10 && !mgr.IsSelectInteract);
        }
        if (playing && Time.time - reportTime_ >= 0.5f)
        {
            ReportProgress();
        }
    }

    void OnDestroy()
    {
        if (started_)
        {
            SynSingleton<ActivityLogMgr>.Instance.MovieLog("endplay");
            MovieMgr.Instance.CacheHistory(false);
        }
        MovieMgr.Instance.SetIsTrySee(false);
        MovieScreenMgr.Clear();

        NotificationCenter nc = NotificationCenter.GetInstance();
        nc.RemoveObsever(NotificationKeys.PlayMovieSceneSelected, OnSpaceSelected);
        nc.RemoveObsever(NotificationDefine.EVENT_NOTICE, OnLockNotice);
        nc.RemoveObsever(NotificationDefine.NOTIFICATION_DispathAdd, OnUnlock);
        nc.RemoveObsever(NotificationDefine.DISPATCH_MSG_TYPE_PAUSE_PLAY, OnPause);
        nc.RemoveObsever(NotificationDefine.DISPATCH_MSG_TYPE_RESUME_PLAY, OnResume);
        nc.RemoveObsever(72, OnPause);
        nc.RemoveObsever(71, OnResume);
        nc.RemoveObsever(NotifyEvent.GETPROGRESS, OnGetProgress);
        nc.RemoveObsever(NotificationDefine.EVENT_REFRESH_MOVIE_PROGRESSBAR, OnGetProgress);
        nc.RemoveObsever(77, OnStoryEnd);
        nc.RemoveObsever(NotificationDefine.UNITY_BACKTO_MANAGER, OnBackToApp);
    }

    /// <summary>
    /// The room of the space mode under space; its screens register in their Awake or Start, so
    /// it is set up a frame later.
    /// </summary>
    private IEnumerator LoadSpace(SpaceMode sm)
    {
        roomMode_ = sm;
        IsLockScreen = false;
        if (SpaceUI != null)
        {
            Destroy(SpaceUI);
        }
        MovieScreenMgr.Clear();
        MovieScreenMgr.Start();
        GameObject room = (GameObject)Instantiate(MovieResource.LoadSpace(sm), space.transform, false);
        SpaceUI = room;
        yield return null;
        // Another room may have replaced it meanwhile.
        if (room == null)
        {
            yield break;
        }
        BaseSpace baseSpace = room.GetComponent<BaseSpace>();
        baseSpace.DownLoadScene();
        baseSpace.SetupScreen();
    }

    private void LoadVideo()
    {
        PlaySetting ps = MovieMgr.Instance.CurrentPlaySetting;
        if (SynSingleton<MovieException>.Instance.AssetMovieURL())
        {
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.EVENT_MOVIE_WAITING_END, null);
            APPMessageOperate.getInstace().SendPlayError("url empty");
            return;
        }
        url_ = ps.URLList[ps.CurrentQuality];
        AndroidPlugin.Load(url_);
    }

    /// <summary>
    /// A resumed video (history, a quality change, an interactive parent node) goes on where it
    /// was: CurrentProgress is a fraction of the length, or from 1 up a position in ms.
    /// </summary>
    private void OnPrepared()
    {
        PlaySetting ps = MovieMgr.Instance.CurrentPlaySetting;
        if (ps.HistoryFlag)
        {
            AndroidPlugin.SeekTo((int)(ps.CurrentProgress < 1 ? ps.CurrentProgress * MovieLength : ps.CurrentProgress));
            ps.HistoryFlag = false;
        }
        ps.movieLength = MovieLength;
        APPMessageOperate.getInstace().SendOnPrepared(AndroidPlugin.GetDuration(), AndroidPlugin.GetSeekPosition());
    }

    private void OnFirstFrame()
    {
        MovieMgr mgr = MovieMgr.Instance;
        DateTime now = DateTime.Now;
        if (mgr.CurrentUserData.CurrentVideoDetail.IsInteractShow)
        {
            // One viewing of the drama runs over its branches until the endplay log.
            if (!mgr.IsInSameInteract)
            {
                mgr.IsInSameInteract = true;
                mgr.Interact_StartTime = now;
                mgr.Interact_AddUpTime = 0;
            }
            if (mgr.Interact_StartBufferTimeSwitch != DateTime.MinValue)
            {
                mgr.Interact_AddUpTime += (now - mgr.Interact_StartBufferTimeSwitch).TotalMilliseconds;
                mgr.Interact_StartBufferTimeSwitch = DateTime.MinValue;
            }
        }
        else
        {
            mgr.PanoStartTime = now;
        }
        mgr.CurrentUserData.startPlayTime = (now - mgr.CurrentUserData.startTime).TotalMilliseconds;
        started_ = true;

        NotificationCenter nc = NotificationCenter.GetInstance();
        nc.PostNotification(NotificationDefine.EVENT_MOVIE_WAITING_END, null);
        nc.PostNotification(NotificationDefine.NOTICE_MOVIE_START, null);
        APPMessageOperate.getInstace().SendPlayEvent();
        SynSingleton<ActivityLogMgr>.Instance.MovieLog("startplay");
        ReportProgress();
    }

    private void OnBufferingStart()
    {
        MovieMgr.Instance.bufferTime = DateTime.Now;
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.EVENT_MOVIE_START_CACHING, null);
        APPMessageOperate.getInstace().SendOnBufferingEvent(string.Empty);
        SynSingleton<ActivityLogMgr>.Instance.MovieLog("startbuffer");
    }

    private void OnBufferingEnd()
    {
        MovieMgr mgr = MovieMgr.Instance;
        UsageData ud = mgr.CurrentUserData;
        long buffered = (long)(DateTime.Now - mgr.bufferTime).TotalMilliseconds;
        ud.bufferTime = buffered;
        ud.totalStuckTime += buffered;
        ud.NetTraffic = PluginInterface.getNetTraffic();
        if (mgr.CurrentPlaySetting.CurrentSourceMode == SourceMode.SM_LIVE)
        {
            mgr.LiveBufferTime += buffered;
        }
        mgr.bufferTime = DateTime.MinValue;
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.EVENT_MOVIE_END_CACHING, null);
        APPMessageOperate.getInstace().SendOnBufferOffEvent();
        SynSingleton<ActivityLogMgr>.Instance.MovieLog("endbuffer");
    }

    /// <summary>
    /// The screen goes black and the bar back to 0. A drama goes on to its chosen or default
    /// branch (56); another video plays the next of its list, if there is one.
    /// </summary>
    private void OnMovieEnd()
    {
        MovieMgr mgr = MovieMgr.Instance;
        mgr.CurrentUserData.MovieEnd = true;
        NotificationCenter nc = NotificationCenter.GetInstance();
        nc.PostNotification(NotifyEvent.MOVIE_END, null);
        nc.PostNotification(NotificationKey.MOVIEEND, null);
        nc.PostNotification(NotificationDefine.NOTICE_MOVIE_STOP, null);
        APPMessageOperate.getInstace().SendOnCompleted();
        if (mgr.CurrentUserData.CurrentVideoDetail.IsInteractShow)
        {
            nc.PostNotification(56, null);
            return;
        }
        SynSingleton<ActivityLogMgr>.Instance.MovieLog("endplay");
        mgr.CacheHistory(true);
        started_ = false;
        VideoDetail next = mgr.CurrentPlaySetting.AdajcentVideoDetails.nextVideodetail;
        if (next != null)
        {
            mgr.PlayVideo(next);
        }
    }

    private void OnVideoError(string error)
    {
        Debug.LogError("CinemaPlayer: " + url_ + ": " + error);
        MovieMgr.Instance.CurrentUserData.ErrorCode = (int)ErrorInfo.EI_URLERROR;
        SynSingleton<MovieException>.Instance.SetURLError();
        NotificationCenter nc = NotificationCenter.GetInstance();
        nc.PostNotification(NotificationDefine.EVENT_MOVIE_WAITING_END, null);
        nc.PostNotification(NotificationDefine.NOTICE_MOVIE_STOP_IMMEDIATE, null);
        APPMessageOperate.getInstace().SendPlayError(error);
    }

    /// <summary>
    /// The trial has played its time: the movie stops there and the buy prompt opens.
    /// </summary>
    private void TrialOver()
    {
        MovieMgr mgr = MovieMgr.Instance;
        trialOver_ = true;
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.EVENT_RECORD_ID_TICK_TIME, (int)(mgr.SeeTime * 10));
        PauseMovie();
        showType type = mgr.CurrentPlaySetting.CurrentSourceMode == SourceMode.SM_LIVE ? showType.Pay_LiveSeeOverBuyType : showType.Pay_SeeOverBuyType;
        Singleton<PayMediaWarningManager>.Instance.ShowSomeTipWindow(type, mgr.CurrentUserData.CurrentVideoDetail);
    }

    /// <summary>
    /// "position&length" in ms to the progress bar, the position to the launcher app, and during a
    /// trial the time played to the trial countdown.
    /// </summary>
    private void ReportProgress()
    {
        reportTime_ = Time.time;
        int position = AndroidPlugin.GetSeekPosition();
        NotificationCenter.GetInstance().PostNotification(NotifyEvent.ONSETPROGRESS, position + "&" + AndroidPlugin.GetDuration());
        APPMessageOperate.getInstace().SendOnProgress(position);
        if (MovieMgr.Instance.GetIsTrySee())
        {
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.EVENT_RECORD_ID_TICK_TIME, position);
        }
    }

    /// <summary>
    /// A theatre chosen in the picker: the video goes on in the new room.
    /// </summary>
    private void OnSpaceSelected(object msg)
    {
        SpaceMode sm = (SpaceMode)msg;
        MovieMgr.Instance.CurrentPlaySetting.CurrentSpaceMode = sm;
        StartCoroutine(LoadSpace(sm));
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.EVENT_MOVIE_CHANGE_SPACEMODE, sm);
    }

    /// <summary>
    /// The bottom bar's lock button (EVENT_NOTICE false) locks the room to the head; its unlock
    /// button, which brings the bar back (NOTIFICATION_DispathAdd), unlocks it.
    /// </summary>
    private void OnLockNotice(object msg)
    {
        if (!(bool)msg)
        {
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.LOCKSCRRE, null);
        }
    }

    private void OnUnlock(object msg)
    {
        if (IsLockScreen)
        {
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.UNLOCKSCRRE, null);
        }
    }

    private void OnPause(object msg)
    {
        PauseMovie();
    }

    private void OnResume(object msg)
    {
        ResumeMovie();
    }

    private void OnGetProgress(object msg)
    {
        ReportProgress();
    }

    /// <summary>
    /// The drama's last node has played: that viewing ends, and the story starts again from its
    /// start node (57 refills the detail's medias with it).
    /// </summary>
    private void OnStoryEnd(object msg)
    {
        SynSingleton<ActivityLogMgr>.Instance.MovieLog("endplay");
        MovieMgr.Instance.CacheHistory(true);
        started_ = false;
        NotificationCenter.GetInstance().PostNotification(57, null);
        MovieMgr.Instance.PlayInteRactMovie(MovieMgr.Instance.CurrentUserData.CurrentVideoDetail);
    }

    /// <summary>
    /// Unity goes back to the launcher app: the screen is cleared and the movie stops.
    /// </summary>
    private void OnBackToApp(object msg)
    {
        NotificationCenter nc = NotificationCenter.GetInstance();
        nc.PostNotification(NotificationKey.ENTER_APP_END, null);
        nc.PostNotification(NotificationDefine.NOTICE_MOVIE_STOP_IMMEDIATE, null);
        AndroidPlugin.Stop();
    }
}
