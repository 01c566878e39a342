/*
 * iOS side of the outgoing events. Each override logs the event, then calls a native function that
 * is linked into the app binary, passing its arguments straight through. Unlike the Android
 * version, no method names are looked up at run time. Each event is bound at build time to its own
 * extern function.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class IOSMessageOperate : APPMessageOperate
{
    /// <summary>
    /// "__Internal" binds to functions compiled into the app itself, so native code linked into the
    /// iOS build must provide each of these names.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void IOS_SendPauseEvent();
    [DllImport("__Internal")]
    private static extern void IOS_SendPlayEvent();
    /// <summary>
    /// C# long is marshalled as a 64-bit integer, so the native function must take a 64-bit
    /// parameter. The same holds for the duration and progress parameters below.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void IOS_SendBufferProgressEvent(long progress);
    /// <summary>
    /// The managed string is marshalled as a null-terminated C string. The native side receives a
    /// pointer that is only valid during the call.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void IOS_SendOnBufferingEvent(string speed);
    [DllImport("__Internal")]
    private static extern void IOS_SendOnBufferOffEvent();
    [DllImport("__Internal")]
    private static extern void IOS_SendChangeQuality(string definition);
    [DllImport("__Internal")]
    private static extern void IOS_SendOnCompleted();
    [DllImport("__Internal")]
    private static extern void IOS_SendOnPrepared(long duration, long progress);
    [DllImport("__Internal")]
    private static extern void IOS_SendOnProgress(long progress);
    [DllImport("__Internal")]
    private static extern void IOS_SendPlayError(string tip);
    [DllImport("__Internal")]
    private static extern void IOS_SendOnPreparing();
    /// <summary>
    /// This is the only import with more than two parameters. The order must be text, then color,
    /// then the temporary flag, to match the native signature.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void IOS_SendOnToast(string tip, string toastColor, bool isTemporary);
    [DllImport("__Internal")]
    private static extern void IOS_SendOnClearToast();

    public IOSMessageOperate()
    {

    }

    public void SendToAPP(string name, params object[] args)
    {

    }

    /// <summary>
    /// Every override follows the same two steps: log the event name, then call the matching native
    /// function.
    /// </summary>
    public override void SendOnClearToast()
    {
        Debug.Log("unityApp = SendClearToast");
        IOS_SendOnClearToast();
    }

    public override void SendPauseEvent()
    {
        Debug.Log("unityApp = SendPauseEvent");
        IOS_SendPauseEvent();
    }

    public override void SendPlayEvent()
    {
        Debug.Log("unityApp = SendPlayEvent");
        IOS_SendPlayEvent();
    }

    public override void SendBufferProgressEvent(long progress)
    {
        Debug.Log("unityApp = SendBufferProgressEvent");
        IOS_SendBufferProgressEvent(progress);
    }

    public override void SendOnBufferingEvent(string speed)
    {
        Debug.Log("unityApp = SendOnBufferingEvent");
        IOS_SendOnBufferingEvent(speed);
    }

    public override void SendOnBufferOffEvent()
    {
        Debug.Log("unityApp = SendOnBufferOffEvent");
        IOS_SendOnBufferOffEvent();
    }

    public override void SendChangeQuality(string definition)
    {
        Debug.Log("unityApp = SendChangeQuality");
        IOS_SendChangeQuality(definition);
    }

    public override void SendOnCompleted()
    {
        Debug.Log("unityApp = SendOnCompleted");
        IOS_SendOnCompleted();
    }

    public override void SendOnPrepared(long duration, long progress)
    {
        Debug.Log("unityApp = SendOnPrepared");
        IOS_SendOnPrepared(duration, progress);
    }

    /// <summary>
    /// Unlike the Android version, this send is logged, so a log line appears on each progress
    /// update.
    /// </summary>
    public override void SendOnProgress(long progress)
    {
        Debug.Log("unityApp = SendOnProgress");
        IOS_SendOnProgress(progress);
    }

    public override void SendOnPreparing()
    {
        Debug.Log("unityApp = SendOnPreparing");
        IOS_SendOnPreparing();
    }

    public override void SendPlayError(string tip)
    {
        Debug.Log("unityApp = SendPlayError");
        IOS_SendPlayError(tip);
    }

    /// <summary>
    /// The defaults here are the same as the base declaration, so toasts are white and not
    /// temporary unless the caller says otherwise.
    /// </summary>
    public override void SendOnToast(string tip, string toastColor = "#ffffff", bool isTemporary = false)
    {
        Debug.Log("unityApp = SendOnToast");
        IOS_SendOnToast(tip, toastColor, isTemporary);
    }
}
