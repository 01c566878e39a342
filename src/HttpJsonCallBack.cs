/*
 * Sends one request through the shared HttpRequester and turns the reply into a T. Callers set the
 * url, method and optional body through chainable setters, then call SendRequest, which queues the
 * request with the two receive handlers. Reply bytes are read as UTF-8 JSON and mapped to T with
 * LitJson; the result goes to the success callback, while a mapping error or a transport failure
 * goes to the failure callback when one is set.
 */
using System;
using System.Text;
using LitJson;
using UnityEngine;

public class HttpJsonCallBack<T>
{
    protected Action<T> onSucceed;
    protected Action onFailed;

    protected string url;
    protected byte[] data;
    /// <summary>
    /// Default verb, used unless SetMethod replaces it before SendRequest.
    /// </summary>
    protected string method = "GET";

    public HttpJsonCallBack(Action<T> onSucceed, Action onFailed = null)
    {
        this.onSucceed = onSucceed;
        this.onFailed = onFailed;
    }

    public void SendRequest()
    {
        Singleton<HttpRequester>.Instance.AddRequest(url, OnReceiveSucceed, OnReceiveFailed, method, data);
    }

    protected void OnReceiveSucceed(byte[] bytes)
    {
        string jsonString = Encoding.UTF8.GetString(bytes);
        try
        {
            T t = JsonMapper.ToObject<T>(jsonString);
            if (OnSucceed != null)
            {
                OnSucceed(t);
            }
        }
        catch (JsonException)
        {
            // The try also covers the success callback, so a JsonException thrown inside OnSucceed
            // is logged here too and turned into a failure call.
            Debug.LogError("[Json] " + url);
            if (OnFailed != null)
            {
                OnFailed();
            }
        }
    }

    protected void OnReceiveFailed()
    {
        if (OnFailed != null)
        {
            OnFailed();
        }
    }

    public HttpJsonCallBack<T> SetRawData(byte[] bytes)
    {
        this.data = bytes;
        return this;
    }

    public HttpJsonCallBack<T> SetUrl(string u)
    {
        url = u;
        return this;
    }

    public HttpJsonCallBack<T> SetMethod(string m)
    {
        method = m;
        return this;
    }

    public Action<T> OnSucceed
    {
        get { return onSucceed; }
        set { onSucceed = value; }
    }

    public Action OnFailed
    {
        get { return onFailed; }
        set { onFailed = value; }
    }
}
