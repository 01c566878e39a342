/*
 * Android side of the outgoing events. Each override logs the event and hands its event name and
 * arguments to SendToAPP, which calls the Java method of that name on a host object. GetJavaObject
 * fetches that object through the static getInstance of a Java class and caches it for later
 * calls.
 */
using UnityEngine;
public class AndroidMessageOperate : APPMessageOperate
{
    /// <summary>
    /// Cached Java singleton. The lookup runs again on each call for as long as this is still null.
    /// </summary>
    private AndroidJavaObject javaObj;

    public AndroidMessageOperate()
    {
    }

    public AndroidJavaObject GetJavaObject()
    {
        if (javaObj == null)
        {
            AndroidJavaClass activityClass = new AndroidJavaClass("com.rallalia.biz.unity.vrone.SplitPlayerTool");
            Debug.Log("activityClass");
            if (activityClass != null)
            {
                Debug.Log("activityClass1");
                javaObj = activityClass.CallStatic<AndroidJavaObject>("getInstance");
            }
        }

        return javaObj;
    }

    /// <summary>
    /// The arguments go straight to AndroidJavaObject.Call, so long arrives as Java long, string as
    /// String and bool as boolean. The Java method must declare matching parameter types.
    /// </summary>
    public void SendToAPP(string name, params object[] args)
    {
        this.GetJavaObject().Call(name, args);
    }

    public override void SendPauseEvent()
    {
        Debug.Log("unityApp = SendPauseEvent");
        SendToAPP(EVENT_PASUE);
    }

    public override void SendPlayEvent()
    {
        Debug.Log("unityApp = SendPlayEvent");
        SendToAPP(EVENT_PLAY);
    }
    public override void SendBufferProgressEvent(long progress)
    {
        Debug.Log("unityApp = SendBufferProgressEvent");
        SendToAPP(EVENT_BUFFERPROGRESS, progress);
    }
    public override void SendOnBufferingEvent(string speed)
    {
        Debug.Log("unityApp = SendOnBufferingEvent");
        SendToAPP(EVENT_ONBUFFERING, speed);
    }
    public override void SendOnBufferOffEvent()
    {
        Debug.Log("unityApp = SendOnBufferOffEvent");
        SendToAPP(EVENT_ONBUFFEROFF);
    }
    public override void SendChangeQuality(string definition)
    {
        Debug.Log("unityApp = SendChangeQuality");
        SendToAPP(EVENT_ONDEFINITIONCHANGE, definition);
    }
    public override void SendOnCompleted()
    {
        Debug.Log("unityApp = SendOnCompleted");
        SendToAPP(EVENT_ONCOMPLETED);
    }
    public override void SendOnPrepared(long duration, long progress)
    {
        Debug.Log("unityApp = SendOnPrepared");
        // Duration is sent first, then progress, as two separate Java long arguments.
        SendToAPP(EVENT_ONPREPARED, duration, progress);
    }

    public override void SendOnProgress(long progress)
    {
        SendToAPP(EVENT_PLAYPROGRESS, progress);
    }

    public override void SendOnPreparing()
    {
        Debug.Log("unityApp = SendOnPreparing");
        SendToAPP(EVENT_ONPREPARING);
    }
    public override void SendPlayError(string tip)
    {
        Debug.Log("unityApp = SendPlayError");
        SendToAPP(EVENT_ONERROR, tip);
    }

    /// <summary>
    /// Defaults on an override come from the static type at the call site. A call made through an
    /// APPMessageOperate reference therefore uses the base class defaults.
    /// </summary>
    public override void SendOnToast(string tip, string toastColor = "#ffffff", bool isTemporary = false)
    {
        Debug.Log("unityApp = SendOnToast");
        SendToAPP(EVENT_ONTOAST, tip, toastColor, isTemporary);
    }

    public override void SendOnClearToast()
    {
        Debug.Log("unityApp = SendClearToast");
        SendToAPP(EVENT_ONClearTOAST);
    }
}
