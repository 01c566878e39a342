/*
 * Connects Unity to an Android activity for dictation: StartListening and StopListening call
 * activity methods by name. ListenMessage takes a result string, logs it and passes it to every
 * callback added through AddRespondCall, in the order they were added. Callbacks are combined with
 * +=, so a callback added twice runs twice.
 */
using System;
using UnityEngine;

public class XunFeiRespond : MonoBehaviour
{
    public delegate void RespondMsg(string msg);

    private RespondMsg m_RespondCall;
    private AndroidJavaObject _java;

    private AndroidJavaObject Java
    {
        get
        {
            // The instance is fetched lazily and cached. If the fetch returns null, it is fetched
            // again on the next access.
            if (_java == null)
            {
                AndroidJavaClass activityClass = new AndroidJavaClass("com.dorvera.vrone.RenderActivity");
                _java = activityClass.GetStatic<AndroidJavaObject>("currentInstance");
            }
            return _java;
        }
    }

    public void AddRespondCall(RespondMsg _call)
    {
        m_RespondCall += _call;
    }

    public void StartListening()
    {
        Java.Call("StartLinsten");
    }

    public void StopListening()
    {
        Java.Call("StopListen");
    }

    private void ListenMessage(string message)
    {
        Debug.LogFormat("听写结果:{0}", message);
        if (m_RespondCall == null)
        {
            return;
        }
        // Each delegate in the invocation list is called separately, so every callback gets the
        // same message in order.
        Delegate[] callbacks = m_RespondCall.GetInvocationList();
        foreach (Delegate callback in callbacks)
        {
            if (callback != null)
            {
                RespondMsg respond = (RespondMsg)callback;
                respond(message);
            }
        }
    }
}
