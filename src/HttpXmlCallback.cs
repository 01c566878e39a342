/*
 * Wraps a UnityHTTP.Request that the constructor creates as a GET. SetUrl, SetRawData and the Url
 * and Method properties write straight into that request, and SendRequest sends it with
 * OnReceiveData as the completion handler. A response with no exception has its text passed to the
 * virtual OnRequestSuccess; any other outcome runs the failure callback. No XML is parsed in this
 * class: an XmlException is caught only if an override of OnRequestSuccess throws one.
 */
using System;
using System.Xml;
using UnityEngine;

public class HttpXmlCallback
{
    protected Action<string> onSucceed;
    protected Action<HttpXmlCallback> onFailed;

    protected UnityHTTP.Request newRequest;

    public HttpXmlCallback(Action<string> onSucceed, Action<HttpXmlCallback> onFailed = null)
    {
        this.onSucceed = onSucceed;
        this.onFailed = onFailed;

        newRequest = new UnityHTTP.Request("GET") { logPrefix = "Xml" };
    }

    protected void OnReceiveData(UnityHTTP.Request request)
    {
        if (request.response != null && request.exception == null)
        {
            try
            {
                OnRequestSuccess(request.response.Text);
            }
            catch (XmlException e)
            {
                Debug.LogException(e);
                // A format error is logged with the uri and the body, and the failure callback is
                // not called.
                Debug.LogError(string.Format("[XmlFormatError] {0} \n{1}", request.uri, request.response.Text));
            }
        }
        else
        {
            // The failure callback receives null here, not this instance.
            OnRequestFailed(null);
        }
    }

    public virtual void OnRequestSuccess(string text)
    {
        if (OnSucceed != null)
        {
            OnSucceed(text);
        }
    }

    public void SendRequest()
    {
        newRequest.Send(OnReceiveData);
    }

    public void SetRawData(byte[] data)
    {
        // Each call replaces the body with a new MemoryStream over the given array.
        newRequest.byteStream = new System.IO.MemoryStream(data);
    }

    public void SetUrl(string url)
    {
        newRequest.uri = new Uri(url);
    }

    /// <summary>
    /// Reads and writes the request's own method, so a change made before SendRequest replaces the
    /// constructor's GET.
    /// </summary>
    public string Method
    {
        get { return newRequest.method;}
        set { newRequest.method=value; }
    }

    public void OnRequestFailed(HttpXmlCallback e)
    {
        if (OnFailed != null)
        {
            OnFailed(e);
        }
    }

    public string Url
    {
        get
        {
            return newRequest.uri.ToString();
        }
        set
        {
            newRequest.uri = new System.Uri(value);   
        }
    }

    public Action<string> OnSucceed
    {
        get { return onSucceed; }
        set { onSucceed = value; }
    }

    public Action<HttpXmlCallback> OnFailed
    {
        get { return onFailed; }
        set { onFailed = value; }
    }
}
