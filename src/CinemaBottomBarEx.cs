/*
 * Drives the bottom control bar of the VR cinema view and decides when the gaze reticle is
 * visible. Update reads the head pitch every fourth frame, shows or hides the bar by pitch band,
 * and combines three flags (lock mode, bar shown, objects registered with RecticleManager) to open
 * or close the reticle. Notification handlers registered in Awake and Start switch lock mode, the
 * space and lock buttons, the danmaku windows and the loading indicators. The loading indicators
 * are tracked as bits in showFlag, and that mask gates OpenMainWindow. Voice danmaku saves the
 * volume, mutes, records for five seconds and restores the volume. The object also enlists itself
 * as a MovieException handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using RallaLia;
using RallaLia.Danmaku;
using RallaLia.Data;
using RallaLia.UI;
using DanmakuCore.DFM;
using Mivetix.Seldador;
using RallaLia.Logger;
using MovieFlagCode = System.UInt32;

public class CinemaBottomBarEx : MonoBehaviour, IExceptionHandler
{
    public GameObject openBtn;

    public GameObject closeBtn;

    public GameObject returnBtn;

    public GameObject spaceBtn;

    public GameObject lockBtn;

    public GameObject cinemaWindowScript;

    public float lowerAnagle;

    public CinemaErrorWindowEx errorScript;

    public CinemaVoiceTip voiceTip;

    public GameObject voiceBtn;

    public GameObject spaceSelection;

    public GameObject DanmuWindow;
    public GameObject DanmuGame;
    private bool isShow;

    private bool isErrorMode;

    private bool isReady;

    private bool isPitch;

    /// <summary>
    /// Bit mask: 1 is the base state set in Start, 0x02 marks waiting, 0x04 marks caching.
    /// </summary>
    private MovieFlagCode showFlag;

    private bool isCinemaWindow;

    private IExceptionHandler exceptionNode_;

    private bool exceptionMode_;

    private Transform head;

    private GameObject ContentPanel;

    public GameObject UnlockBtn;

    public GameObject lockImageTip;

    public GameObject ResetBtn;

    /// <summary>
    /// The three reticle flags below are ORed in Update; the reticle is open while any of them is
    /// true.
    /// </summary>
    private bool Lock_RecticleOpenOrHide;

    private bool Bottom_RecticleOpenOrHide;

    private bool UI_RecticleOpenOrHide;

    private Vector2 m_widHeigth = Vector2.one;

    #region Define Method
    /// <summary>
    /// The early subscriptions here are needed for events that can arrive before Start, such as the
    /// lock notice and the space-mode change.
    /// </summary>
    private void Awake()
    {
        ContentPanel = transform.FindChild("Panel").gameObject;

        NotificationCenter.GetInstance().AddObsever(NotificationDefine.NOTICE_DANMU_OPEN, ProcessCommentCB);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.EVENT_NOTICE, SetRetAndUnLockState);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.EVENT_NOTICE_CHECK_BOX_OPEN, CheckBoxOpen);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.EVENT_NOTICE_RESET_UIVIEW, ResetUIView);

        NotificationCenter.GetInstance().AddObsever(NotificationDefine.EVENT_MOVIE_CHANGE_SPACEMODE, SwitchMode);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.EVENT_MOVIE_CHANGE_LIVEROOM, RegisterDanmu);

        NotificationCenter.GetInstance().AddObsever(NotificationDefine.LOGIN_RESULT, LoginResult);

        voiceBtn.transform.parent.gameObject.SetActive(false);

        SynSingleton<MovieMgr>.Instance.IsWritePauseLog = true;

        lockBtn.SetActive(false);
        // lockBtn is hidden first and then shown again only if the current space mode allows
        // locking.
        SetLockBtnState(SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.CurrentSpaceMode);
    }

    public void SwitchMode(object msg)
    {
        var mode = (SpaceMode) msg;
        SetLockBtnState(mode);
    }

    /// <summary>
    /// Hides the voice button unless the source is live, and always hides both danmaku windows.
    /// </summary>
    private void ResetUIView(object msg)
    {
        if (SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.CurrentSourceMode != SourceMode.SM_LIVE)
        {
            voiceBtn.transform.parent.gameObject.SetActive(false);
        }

        DanmuWindow.SetActive(false);
        DanmuGame.SetActive(false);
    }

    /// <summary>
    /// x is a bool: true shows the voice button and the danmaku layer; false hides them together
    /// with both danmaku windows.
    /// </summary>
    private void ProcessCommentCB(object x)
    {
        var isOpen = (bool) x;
        Debug.LogError("轮询进来了 = " + x);
        if (isOpen)
        {
            voiceBtn.transform.parent.gameObject.SetActive(true);
            errorScript.ShowDanmaku(true);
        }
        else
        {
            voiceBtn.transform.parent.gameObject.SetActive(false);
            DanmuWindow.SetActive(false);
            DanmuGame.SetActive(false);
            errorScript.ShowDanmaku(false);
        }
    }

    /// <summary>
    /// True only for the seven listed theater-like modes; any other mode, including the sphere
    /// modes, gives false.
    /// </summary>
    private bool IsTheater(SpaceMode sp)
    {
        var ret = false;
        switch (sp)
        {
            case SpaceMode.SM_HOME:
            case SpaceMode.SM_OUTDOOR:
            case SpaceMode.SM_CHURCH:
            case SpaceMode.SM_GALLEY:
            case SpaceMode.SM_IMAX:
            case SpaceMode.SM_SWIMMINGPOOL:
            case SpaceMode.SM_SUBWAY:
                ret = true;
                break;
        }
        return ret;
    }

    /// <summary>
    /// The lock button appears for theater modes and also for a local video in sphere mode with
    /// half format. The space button appears for theater modes only.
    /// </summary>
    private void SetLockBtnState(SpaceMode sp)
    {
        var CurrentPlaySetting = SynSingleton<MovieMgr>.Instance.CurrentPlaySetting;

        if (IsTheater(sp) || (SynSingleton<MovieMgr>.Instance.CurrentUserData.CurrentVideoDetail.VideoFrom == VideoFrom.Local &&
           sp == SpaceMode.SM_SPHERE && CurrentPlaySetting.CurrentFormatMode == FormatMode.FM_HALF))
        {
            lockBtn.SetActive(true);
        }
        else
        {
            lockBtn.SetActive(false);
        }

        if (IsTheater(sp))
        {
            spaceBtn.SetActive(true);
        }
        else
        {
            spaceBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Posting EVENT_NOTICE with false reaches SetRetAndUnLockState through the Awake subscription
    /// and enters lock mode. The lock tip then shows only until CloseLockTip has stored the LockTip
    /// key.
    /// </summary>
    public void ClickLockBtn()
    {
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.EVENT_NOTICE, false);
        OnResetOrientation();

        if (PlayerPrefs.HasKey("LockTip"))
        {
            lockImageTip.gameObject.SetActive(false);
        }
        else
        {
            lockImageTip.gameObject.SetActive(true);
        }

        spaceSelection.SetActive(false);
        cinemaWindowScript.SetActive(false);
    }

    public void CloseLockTip()
    {
        lockImageTip.gameObject.SetActive(false);
        // Storing the key makes the lock tip a one-time hint that persists across sessions.
        PlayerPrefs.SetString("LockTip", "1");
    }

    private IEnumerator HideLockTip()
    {
        yield return new WaitForSeconds(5.0f);
        lockImageTip.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only in live mode: after user info is fetched, the current room is left and the room for the
    /// current video id and title is entered again. msg defaults to null so the method can serve
    /// both as an observer and as a direct call.
    /// </summary>
    private void RegisterDanmu(object msg = null)
    {
        if(SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.CurrentSourceMode == SourceMode.SM_LIVE)
        {
            Mivetix.Seldador.UserModel.Instance.GetUserInfo(data =>
            {
                var sid = SynSingleton<MovieMgr>.Instance.CurrentUserData.CurrentVideoDetail.Id;
                var sname = SynSingleton<MovieMgr>.Instance.CurrentUserData.CurrentVideoDetail.Title;
                RoomModel.Instance.ExitRoom();
                RoomModel.Instance.EnterRoomVideo(sid, sname, null);
            });
        }
    }

    private void Start()
    {
        isShow = true;
        isErrorMode = false;
        isReady = false;
        isPitch = false;
        showFlag = 1;

        CinemaWindowEx cinemaScript = cinemaWindowScript.GetComponent<CinemaWindowEx>();

        // When the main window closes itself, SetMainBtnState restores the open button and hides
        // the close button.
        cinemaScript.CloseCB += SetMainBtnState;

        NotificationCenter.GetInstance().AddObsever(NotificationDefine.EVENT_MOVIE_WAITING_START, OnWaitingStart);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.EVENT_MOVIE_WAITING_END, OnWaitingEnd);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.EVENT_MOVIE_START_CACHING, OnStartCaching);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.EVENT_MOVIE_END_CACHING, OnEndCaching);

        InitBtnState();

        // Calling through the interface reference runs the IExceptionHandler Init below, which
        // adds this object to the MovieException handler list.
        IExceptionHandler x = this;
        x.Init();

        head = VrInterface.GetHead().transform;
    }

    private void OnEnable()
    {
        // Each enable starts in unlocked mode.
        SetRetAndUnLockState(true);
    }

    private void InitBtnState()
    {
        openBtn.SetActive(true);
        cinemaWindowScript.SetActive(false);
        spaceSelection.SetActive(false);
        var CurrentPlaySetting = SynSingleton<MovieMgr>.Instance.CurrentPlaySetting;
 
        // The Panel/Space child is hidden for the sphere, semisphere and panorama modes.
        if (CurrentPlaySetting.CurrentSpaceMode == SpaceMode.SM_SPHERE ||
            CurrentPlaySetting.CurrentSpaceMode == SpaceMode.SM_SEMISPHERE ||
            CurrentPlaySetting.CurrentSpaceMode==SpaceMode.SM_Pano)
        {
            transform.FindChild("Panel/Space").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only acts on live sources, and only the false case does anything: it hides the voice button.
    /// </summary>
    private void CloseVoiceBtn(object x)
    {
        if (SynSingleton<MovieMgr>.getSingleton().CurrentPlaySetting.CurrentSourceMode != SourceMode.SM_LIVE)
        {
            return;
        }

        bool isShow = (bool) x;
        if (isShow)
        {
        }
        else
        {
            voiceBtn.transform.parent.gameObject.SetActive(false);
        }
    }

    public void OpenMainWindow()
    {
        // Allowed only when showFlag is 1 (idle) or 5 (1 | 0x04, caching only); any state with the
        // waiting bit set, such as 3 or 7, blocks opening.
        if (showFlag == 1 || showFlag == 5)
        {
            // Also blocked while an error is pending or while lock mode shows the unlock button.
            if (SynSingleton<MovieException>.Instance.GetLastError() == 0 && !UnlockBtn.activeSelf)
            {
                cinemaWindowScript.SetActive(true);
                closeBtn.transform.parent.gameObject.SetActive(true);
                openBtn.transform.parent.gameObject.SetActive(false);
                spaceSelection.SetActive(false);
                NotificationCenter.GetInstance().PostNotification(NotificationDefine.EVENT_REFRESH_MOVIE_PROGRESSBAR, null);
            }
        }
    }

    public void CloseMainWindow()
    {
        cinemaWindowScript.gameObject.SetActive(false);
        SetMainBtnState();
    }

    private void SetMainBtnState()
    {
        // Guards against a CloseCB call after openBtn has been destroyed.
        if (null != openBtn)
        {
            closeBtn.transform.parent.gameObject.SetActive(false);
            openBtn.transform.parent.gameObject.SetActive(true);
        }
    }

    public void OnReturn()
    {
        ContextManager.Instance.OnBack();
    }

    float mderation;

    /// <summary>
    /// msg true is the normal unlocked state: the content panel and reset button show and the
    /// unlock button hides. False is lock mode: the reverse holds and the main window is closed
    /// too. DispathAdd or DispathRemove is posted so other listeners follow.
    /// </summary>
    void SetRetAndUnLockState(object msg)
    {
        bool Lockflag = (bool) msg;

        ResetBtn.SetActive(Lockflag);
        ContentPanel.SetActive(Lockflag);
        UnlockBtn.SetActive(!Lockflag);

        if (!Lockflag)
        {
            cinemaWindowScript.gameObject.SetActive(false);
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.NOTIFICATION_DispathRemove, null);
        }
        else
        {
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.NOTIFICATION_DispathAdd, null);
        }
    }

    /// <summary>
    /// Recenters at once, then posts RecenterEvent 0.3 seconds later through a Task wrapper around
    /// CallRecenter.
    /// </summary>
    public void OnResetOrientation()
    {
        VrInterface.Recenter();
        Task t = new Task(CallRecenter(), false, true);
        t.Start(this, true);
    }

    private IEnumerator CallRecenter()
    {
        yield return new WaitForSeconds(0.3f);
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.RecenterEvent, null);
    }

    GameObject goBall;

    Transform RootView;


    void LateUpdate()
    {
        // Every 20 frames, goBall is unregistered and destroyed once RootView exists and has no
        // children left.
        if (Time.frameCount % 20 == 0)
        {
            if (null != RootView && RootView.childCount == 0 && goBall != null)
            {
                SynSingleton<RecticleManager>.Instance.DeleteGameObject(goBall);
                Destroy(goBall);
            }
        }
    }

    string warningText = "请返回App竖屏模式登录或注册会员发送弹幕";

    void Update()
    {
        // The pitch logic runs only every fourth frame.
        if (Time.frameCount % 4 != 0)
        {
            return;
        }
        if (null == this.head)
        {
            this.head = VrInterface.GetHead().transform;
        }
        if (null != this.head)
        {
            // The current reticle state is read fresh each pass so Open and Close below are called
            // only on a real change.
            isShow = SynSingleton<MovieMgr>.Instance.CurrentUserData.recticle.GetRecticleShow;

            // Convert maps Unity's 0 to 360 Euler x to -180 to 180, so looking up by 10 degrees
            // reads -10 instead of 350.
            float angle = Convert(this.head.rotation.eulerAngles.x);

            if (UnlockBtn.activeSelf)
            {
                // In lock mode the reticle is kept only while the pitch is between 35 and 50, the
                // band assumed to hold the unlock button.
                if (angle > 35 && angle < 50)
                {
                    Lock_RecticleOpenOrHide = true;
                }
                else
                {
                    Lock_RecticleOpenOrHide = false;
                }
            }
            else
            {
                Lock_RecticleOpenOrHide = false;
            }

            // Bands are tested in order, so with lowerAnagle 30 the bar shows for pitch 20 to 90
            // and hides for -15 to 20, since the second test only catches what the first missed.
            if (angle > this.lowerAnagle - 10 && angle < 90)
            {
                ShowUI(true);
                Bottom_RecticleOpenOrHide = true;
            }
            else if (angle > -15 && angle < this.lowerAnagle - 1)
            {
                ShowUI(false);
                Bottom_RecticleOpenOrHide = false;
            }
            else if (angle < -15 && angle > -90)
            {
                if (!isPitch && SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.CurrentSourceMode == SourceMode.SM_LIVE)
                {
                    isPitch = true;
                    ShowUI(true);
                    Bottom_RecticleOpenOrHide = true;
                }
            }
            else
            {
                if (isPitch && SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.CurrentSourceMode == SourceMode.SM_LIVE)
                {
                    isPitch = false;
                    Bottom_RecticleOpenOrHide = false;
                }
            }
            if (SynSingleton<RecticleManager>.Instance.GameObjectCount() > 0)
            {
                UI_RecticleOpenOrHide = true;
            }
            else
            {
                UI_RecticleOpenOrHide = false;
            }


            if (UI_RecticleOpenOrHide || Bottom_RecticleOpenOrHide || Lock_RecticleOpenOrHide)
            {
                if (!isShow)
                {
                    SynSingleton<MovieMgr>.Instance.CurrentUserData.recticle.OpenRecticle();
                }
            }
            else
            {
                if (isShow)
                {
                    SynSingleton<MovieMgr>.Instance.CurrentUserData.recticle.CloseRecticle();
                }
            }
        }
    }

    private void ShowUI(bool flag)
    {
        bool wasActive = false;
        // In lock mode the bar's children stay as they are.
        if (UnlockBtn.activeSelf)
        {
            return;
        }
        // wasActive records whether any child was visible before; ResetBtn follows flag on each
        // pass, so with no children it is left untouched.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                wasActive = true;
            }
            transform.GetChild(i).gameObject.SetActive(flag);
            ResetBtn.SetActive(flag);
        }
        // RecticleScaleOut is posted only on a change from fully hidden to shown, not on every
        // call that shows the bar.
        if (flag && !wasActive)
        {
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.EVENT_RecticleScaleOut, null);
        }
    }

    float Convert(float angle)
    {
        // Values outside 0 to 360 are returned unchanged.
        if (angle >= 0 && angle <= 180)
        {
            return angle;
        }
        else if (angle > 180 && angle < 360)
        {
            return angle - 360;
        }
        return angle;
    }

    public void OnPointerIn()
    {
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.EVENT_RecticleClose, null);
    }

    public void OnPointerOut()
    {
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.EVENT_RecticleScaleOut, null);
    }

    public void OnBtnHoverIn()
    {
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.EVENT_EFFECT_RELEASECORROUTINE, null);
        // Stores the return button's current size in m_widHeigth before the reticle is closed.
        m_widHeigth = returnBtn.transform.GetComponent<RectTransform>().sizeDelta;
        OnPointerIn();
    }

    public bool exceptionMode
    {
        get
        {
            return exceptionMode_;
        }
        set
        {
            exceptionMode_ = value;
        }
    }

    public void StartVoiceRecording()
    {
        // The current volume is saved before any muting so StopVoiceRecording and the login
        // callbacks can restore it.
        bool yes = PluginDataManager.GetInstance().isLogin();
        volume = PluginInterface.getCurrentVolume();

        if (yes)
        {
            //暂定5秒
            PluginInterface.setVolumn(0, false);
            // The five-second timer through TimeManager stops recording; OnDestroy detaches it so
            // it cannot fire on a destroyed object.
            SynSingleton<TimeManager>.Instance.SetTime(5.0f, StopVoiceRecording);
            DanmakuController.Instance.StarLinsten();

            voiceTip.ShowVoiceTip(5);
        }
        else
        {
            Singleton<PayMediaWarningManager>.Instance.ConfirmWindow(showType.Nor_ConfirmWindow,
                 "请先返回竖屏进行登录，再进行该操作", null);
        }
    }

    private void ShowRender()
    {
        if (null != goBall)
        {
            goBall.GetComponent<MeshRenderer>().enabled = true;
        }
    }

    protected void LoginResult(object x)
    {
        // Only state 1 is handled. msg.msg picks how many views to leave: msgLogin pops a view and
        // then goes back, UserLogin only goes back.
        LoginResultMsg msg = x as LoginResultMsg;
        int state = msg.state;
        switch (state)
        {
            case 1:
                if (msg.msg == "msgLogin")
                {
                    ContextManager.Instance.PopView();
                    ContextManager.Instance.OnBack();
                }

                else if (msg.msg == "UserLogin")
                {
                    ContextManager.Instance.OnBack();
                }

                LoginConfirmCB(null);

                break;
            default:
                break;
        }
    }

    //领取宝箱
    public void CheckBoxOpen(object msg)
    {
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.EVENT_NOTICE_BOX_COULOR, null);
        UsageData msgData = SynSingleton<MovieMgr>.Instance.CurrentUserData;
        TreatureBoxManager.Getinstance().Access_ActivityReset(msgData.CurrentVideoDetail.Id);
        RegisterDanmu();
    }

    public void ClickDanmuGame()
    {
        // Both danmaku windows switch together, keyed on DanmuWindow; opening also re-registers
        // danmaku.
        if (!DanmuWindow.activeSelf)
        {
            DanmuWindow.SetActive(true);
            DanmuGame.SetActive(true);
            RegisterDanmu();
        }
        else
        {
            DanmuWindow.SetActive(false);
            DanmuGame.SetActive(false);
        }
    }

    public void ClickUnlockBtn()
    {
        // Unlocking also stores the LockTip key, so the lock tip will not show again.
        CloseLockTip();
        SetRetAndUnLockState(true);
        OnResetOrientation();
    }

    float volume;

    private void CancelLoiginCB()
    {
        // LoginConfirmCB ignores its argument, so the array passed here has no effect.
        PluginInterface.setVolumn((int)volume, false);
        LoginConfirmCB(new string[] { "login", "0" });
    }

    /// <summary>
    /// Cleans up after the login dialog: removes goBall, restores the saved volume, unsubscribes
    /// itself and re-enables the voice button. It carries on to danmaku registration only if the
    /// plugin now reports a login.
    /// </summary>
    private void LoginConfirmCB(object x)
    {
        if (goBall != null)
        {
            SynSingleton<RecticleManager>.Instance.DeleteGameObject(goBall);
            Destroy(goBall);
        }
        Debug.LogError("登录成功");
        PluginInterface.setVolumn((int)volume, false);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.PLUGIN_LOGIN_DIALOG_EVENT, LoginConfirmCB);
        voiceBtn.GetComponent<Button>().interactable = true;

        if (PluginDataManager.GetInstance().isLogin())
        {
            Debug.LogError("注册好了");
            SuccessLoginback(true);
        }
    }

    //====注册弹幕=====
    private void SuccessLoginback(object x)
    {
        Debug.Log("SuccessLoginback == 注册");
        RegisterDanmu();
        // Invoke looks the method up by name, so renaming StartVoiceRecording would silently stop
        // this delayed start.
        Invoke("StartVoiceRecording",3f);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.PLUGIN_DATA_USERINFO_CHANGED, SuccessLoginback);
    }

    private void StopVoiceRecording()
    {
        PluginInterface.setVolumn((int)volume, false);
        DanmakuController.Instance.StopLinsten();
        voiceTip.CloseVoiceTip();
        voiceBtn.GetComponent<Button>().interactable = true;
    }

    private void OnWaitingStart(object msg)
    {
        // The waiting bit stays set until OnWaitingEnd clears it, and while it is set
        // OpenMainWindow refuses to open.
        showFlag |= 0x02;
        var d = SynSingleton<MovieMgr>.Instance.CurrentUserData.CurrentVideoDetail;
        errorScript.ShowMovieIntro(d.Title);
    }

    private void OnWaitingEnd(object msg)
    {
        if ((showFlag & 0x02) != 0)
        {
            // XOR clears the bit only because the test above proved it is set; without the test it
            // would set the bit instead.
            showFlag ^= 0x02;

            errorScript.HideWaiting();
        }
    }

    private void OnStartCaching(object msg)
    {
        showFlag |= 0x04;

        errorScript.ShowWaiting();
        // The buffering start time is recorded here and consumed in OnEndCaching.
        SynSingleton<MovieMgr>.Instance.Interact_StartBufferTime = DateTime.Now;
        Debug.Log("MovieMgr.Instance.Interact_StartBufferTime = " + SynSingleton<MovieMgr>.Instance.Interact_StartBufferTime);
    }

    private void OnEndCaching(object msg)
    {
        if ((showFlag & 0x04) != 0)
        {
            showFlag ^= 0x04;

            errorScript.HideWaiting();
        }
        // DateTime.MinValue marks that no buffering start is pending. The elapsed milliseconds are
        // added to Interact_AddUpTime and the marker is reset, so an unmatched end adds nothing.
        if (SynSingleton<MovieMgr>.Instance.Interact_StartBufferTime != DateTime.MinValue)
        {
            SynSingleton<MovieMgr>.Instance.Interact_AddUpTime +=
                (DateTime.Now - SynSingleton<MovieMgr>.Instance.Interact_StartBufferTime).TotalMilliseconds;
            Debug.Log("DateTime.Now= " + DateTime.Now);
            Debug.Log("MovieMgr.Instance.Interact_StartBufferTime = " + SynSingleton<MovieMgr>.Instance.Interact_StartBufferTime);

            SynSingleton<MovieMgr>.Instance.Interact_StartBufferTime = DateTime.MinValue;
        }
    }

    public void OnSpaceSelection()
    {
        // Debounces clicks: a second click within 0.5 seconds of the last one under the "Open" key
        // is ignored.
        if (SynSingleton<TimeManager>.Instance.GetClickDelay("Open"))
        {
            return;
        }
        SynSingleton<TimeManager>.Instance.SetClickDelay("Open", 0.5f);
        if (ShowToHide(spaceSelection))
        {
            MoveWindowAlpha(spaceSelection.gameObject);
            MoveWindowPos(spaceSelection.gameObject.transform, 200);
        }

    }

    /// <summary>
    /// Toggles gm and returns true only when it was just shown; showing also closes the main window
    /// so the two panels never stay open together.
    /// </summary>
    public bool ShowToHide(GameObject gm)
    {
        if (!gm.activeSelf)
        {
            gm.SetActive(true);
            CloseMainWindow();
            return true;
        }
        gm.SetActive(false);
        return false;
    }

    public void OnDestroy()
    {
        SynSingleton<TimeManager>.Instance.DetachOneFun(StopVoiceRecording);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.NOTICE_DANMU_OPEN, ProcessCommentCB);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.DANMAKU_VOICE_LOGIN_REQUEST, LoginConfirmCB);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.EVENT_NOTICE, SetRetAndUnLockState);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.EVENT_NOTICE_CHECK_BOX_OPEN, CheckBoxOpen);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.EVENT_NOTICE_RESET_UIVIEW, ResetUIView);

        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.EVENT_MOVIE_WAITING_START, OnWaitingStart);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.EVENT_MOVIE_WAITING_END, OnWaitingEnd);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.EVENT_MOVIE_START_CACHING, OnStartCaching);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.EVENT_MOVIE_END_CACHING, OnEndCaching);

        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.EVENT_MOVIE_CHANGE_SPACEMODE, SwitchMode);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.EVENT_MOVIE_CHANGE_LIVEROOM, RegisterDanmu);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.LOGIN_RESULT, LoginResult);

    }

    public void MoveWindowAlpha(GameObject gm)
    {
        // The image starts fully transparent and DOTween fades it to white over 0.3 seconds.
        gm.transform.GetComponent<Image>().color = new Color(255, 255, 255, 0);
        gm.transform.GetComponent<Image>().DOColor(Color.white, 0.3f);
    }

    public void MoveWindowPos(Transform tf, int relaPos)
    {
        // Drops the transform by relaPos and tweens it back over 0.3 seconds; with y 0 and relaPos
        // 200 it starts at -200 and ends at 0.
        tf.localPosition = new Vector3(tf.localPosition.x, tf.localPosition.y - relaPos, tf.localPosition.z);
        tf.DOLocalMoveY(tf.localPosition.y + relaPos, 0.3f);
    }


    #endregion

    #region IExceptionHandler implementation
    public void End()
    {
        // Removes the node that Init added, taking this object out of exception dispatch.
        SynSingleton<MovieException>.Instance.exceptionHandlers.Remove(exceptionNode_);
    }

    public void Init()
    {
        exceptionNode_ = this;
        SynSingleton<MovieException>.Instance.exceptionHandlers.Add(exceptionNode_);
        // Every registration starts with exception mode off.
        exceptionMode_ = false;
    }

    public void SetExceptionMode(ErrorInfo info)
    {
    }
    #endregion
}
