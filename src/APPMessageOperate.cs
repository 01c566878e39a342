/*
 * Carries messages between the Unity player and its host app in both directions. The constructor
 * subscribes the Get handlers to app notifications in NotificationCenter. Each handler casts its
 * payload to a string array, logs the first element, and either posts an internal notification or
 * calls CinemaPlayer directly. Outgoing events go the other way through the virtual Send methods,
 * which do nothing here and are overridden for each platform. getInstace builds the shared
 * instance lazily, and that constructor call is what registers the handlers. Most handlers return
 * early while MovieMgr reports IsTickOut.
 */
using UnityEngine;
using RallaLia.UI;

public class APPMessageOperate
{
    /// <summary>
    /// Shared instance. It is public and writable, so whatever is assigned here is what getInstace
    /// returns from then on.
    /// </summary>
    public static APPMessageOperate mInstance = null;

    /// <summary>
    /// The Android subclass uses these strings as Java method names on the host object, so each one
    /// must match a method there exactly.
    /// </summary>
    public readonly string EVENT_PASUE = "onPaused";
    public readonly string EVENT_PLAY = "onStarted";
    public readonly string EVENT_BUFFERPROGRESS = "onBufferingUpdate";
    public readonly string EVENT_ONBUFFERING = "onBuffering";
    public readonly string EVENT_ONBUFFEROFF = "onBufferingOff";
    public readonly string EVENT_ONDEFINITIONCHANGE = "onDefinitionChange";
    public readonly string EVENT_ONCOMPLETED = "onCompleted";
    public readonly string EVENT_ONPREPARED = "onPrepared";
    public readonly string EVENT_ONPREPARING = "onPreparing";
    public readonly string EVENT_PLAYPROGRESS = "onProgress";
    public readonly string EVENT_ONERROR = "onError";
    public readonly string EVENT_ONTOAST = "onToast";
    public readonly string EVENT_ONClearTOAST = "onClearToast";

    /// <summary>
    /// Press state set by GetHotClick. At most one flag is true at a time, and both are false after
    /// any value other than 0 or 1.
    /// </summary>
    public bool HotClickDown = false;
    public bool HotClickUp = false;

    public APPMessageOperate()
    {
        HotClickDown = false;
        HotClickUp = false;
        // Every construction registers these seven handlers with NotificationCenter.
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.APP_CHANGEQUALITY, GetChangeQuality);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.APP_STARTPLAY, GetPlay);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.APP_PAUSE, GetPause);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.APP_RESTART, GetReStart);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.APP_DESTROY, GetDestroy);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.APP_CHANGEPROGRESS, GetChangeProgress);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.APP_HOTAREA, GetHotClick);
    }

    public static APPMessageOperate getInstace()
    {
        if (mInstance == null)
        {
            // Always creates the Android implementation. Its base constructor runs first and
            // subscribes the handlers.
            mInstance = new AndroidMessageOperate();

        }


        return mInstance;
    }

    public virtual void SendPauseEvent() { }
    public virtual void SendPlayEvent() { }
    public virtual void SendBufferProgressEvent(long progress) { }
    public virtual void SendOnBufferingEvent(string speed) { }
    public virtual void SendOnBufferOffEvent() { }
    public virtual void SendChangeQuality(string definition) { }
    public virtual void SendOnCompleted() { }
    public virtual void SendOnPrepared(long duration, long progress) { }
    public virtual void SendOnProgress(long progress) { }
    public virtual void SendOnPreparing() { }
    public virtual void SendPlayError(string tip) { }
    public virtual void SendOnToast(string tip, string toastColor = "#ffffff", bool isTemporary = false) { }

    public virtual void SendOnClearToast() { }

    /// <summary>
    /// 清晰度变化
    /// </summary>
    public void GetChangeQuality(object msg)
    {
        if (SynSingleton<MovieMgr>.Instance.IsTickOut)
        {
            return;
        }
        // The cast throws InvalidCastException if the payload is not a string array. Element 0 is
        // only logged, and SetNextQuality is called without using the payload.
        string[] strSplit = (string[])msg;
        Debug.Log("unityApp = " + strSplit[0]);
        CinemaPlayer.Instance.SetNextQuality();
    }

    /// <summary>
    ///  播放
    /// </summary>
    public void GetPlay(object msg)
    {
        if (SynSingleton<MovieMgr>.Instance.IsTickOut)
        {
            return;
        }
        string[] strSplit = (string[])msg;
        Debug.Log("unityApp = " + strSplit[0]);
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.DISPATCH_MSG_TYPE_RESUME_PLAY, null);
    }

    /// <summary>
    /// 暂停
    /// </summary>
    public void GetPause(object msg)
    {
        if (SynSingleton<MovieMgr>.Instance.IsTickOut)
        {
            return;
        }
        string[] strSplit = (string[])msg;
        Debug.Log("unityApp = " + strSplit[0]);
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.DISPATCH_MSG_TYPE_PAUSE_PLAY, null);
    }

    /// <summary>
    /// 重新开始
    /// </summary>
    public void GetReStart(object msg)
    {
        if (SynSingleton<MovieMgr>.Instance.IsTickOut)
        {
            return;
        }
        string[] strSplit = (string[])msg;
        Debug.Log("unityApp = " + strSplit[0]);
        // Restart posts the same resume notification as play. Nothing here seeks back to the
        // start.
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.DISPATCH_MSG_TYPE_RESUME_PLAY, null);
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public void GetDestroy(object msg)
    {
        // Unlike most handlers, this one still runs while IsTickOut is set.
        string[] strSplit = (string[])msg;
        Debug.Log("unityApp = " + strSplit[0]);
        // Element 1 is read only when at least three elements arrive, for example ["x", "true",
        // "y"] sets ReturnAppType to true. bool.Parse throws on anything other than true or false
        // in any letter case.
        if (strSplit.Length >= 3)
        {
            Debug.Log("unityApptrue = " + strSplit[1]);
            SynSingleton<MovieMgr>.Instance.ReturnAppType = bool.Parse(strSplit[1]);
        }
        // Listeners are told first, then the UI goes back to the splash view, and only after that
        // is the application closed.
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.UNITY_BACKTO_MANAGER);
        ContextManager.Instance.BackToSplash();

        //退出Unity
        PluginInterface.CloseApplication();
    }

    /// <summary>
    /// 进度变化
    /// </summary>
    public void GetChangeProgress(object msg)
    {
        if (SynSingleton<MovieMgr>.Instance.IsTickOut)
        {
            return;
        }
        string[] strSplit = (string[])msg;
        Debug.Log("unityApp = " + strSplit[0] + "  =" + strSplit[1]);
        // Resume is posted before the seek, so a paused player starts playing at the new position.
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.DISPATCH_MSG_TYPE_RESUME_PLAY, null);
        // Element 1 is an absolute position turned into a fraction of MovieLength. For example,
        // "30" with a MovieLength of 120 gives 0.25. float.Parse throws if the text is not a
        // number.
        CinemaPlayer.Instance.SetProgress(float.Parse(strSplit[1]) / CinemaPlayer.Instance.MovieLength);
    }

    /// <summary>
    /// 热区虚拟摇杆
    /// </summary>
    public void GetHotClick(object msg)
    {
        string[] strSplit = (string[])msg;
        Debug.Log("unityApp = " + strSplit[0] + "  =" + strSplit[1]);
        // 0 means down and 1 means up. int.Parse throws on text that is not an integer. This
        // handler does not check IsTickOut.
        if (int.Parse(strSplit[1]) == 0)
        {
            HotClickDown = true;
            HotClickUp = false;
        }
        else if (int.Parse(strSplit[1]) == 1)
        {
            HotClickDown = false;
            HotClickUp = true;
        }else
        {
            HotClickDown = false;
            HotClickUp = false;
        }
    }
}
