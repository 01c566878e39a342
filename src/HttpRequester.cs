using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Queues HTTP requests and sends them one at a time, in the order added, with WWW. Each request
/// ends in one call: ok with the response body, or fail when the request could not be made or the
/// server answered with an error status.
/// </summary>
public class HttpRequester : Singleton<HttpRequester>
{
    private class Request
    {
        public string url;
        public byte[] postData;
        public Dictionary<string, string> headers;
        public Action<byte[]> ok;
        public Action fail;
    }

    private Queue<Request> requests = new Queue<Request>();
    private bool sending;

    /// <summary>
    /// "POST" sends data as the body (empty when null); any other method is a GET without it.
    /// headers are extra request headers.
    /// </summary>
    public void AddRequest(string url, Action<byte[]> ok, Action fail, string method, byte[] data, Dictionary<string, string> headers = null)
    {
        Enqueue(url, method == "POST" ? (data ?? new byte[0]) : null, headers, ok, fail);
    }

    /// <summary>
    /// "POST" sends the form; any other method is a GET and the form is not used.
    /// </summary>
    public void AddRequest(string url, Action<byte[]> ok, Action fail, string method, WWWForm form)
    {
        if (method == "POST")
        {
            Enqueue(url, form.data, form.headers, ok, fail);
        }
        else
        {
            Enqueue(url, null, null, ok, fail);
        }
    }

    private void Enqueue(string url, byte[] postData, Dictionary<string, string> headers, Action<byte[]> ok, Action fail)
    {
        Request request = new Request();
        request.url = url;
        request.postData = postData;
        request.headers = headers;
        request.ok = ok;
        request.fail = fail;
        requests.Enqueue(request);
        if (!sending)
        {
            StartCoroutine(SendAll());
        }
    }

    private IEnumerator SendAll()
    {
        sending = true;
        while (requests.Count > 0)
        {
            Request request = requests.Dequeue();
            WWW www = new WWW(request.url, request.postData, request.headers);
            yield return www;
            // A callback that throws must not stop the requests queued after it.
            try
            {
                if (string.IsNullOrEmpty(www.error))
                {
                    request.ok(www.bytes);
                }
                else
                {
                    Debug.LogWarning("[HttpRequester] " + request.url + " : " + www.error);
                    request.fail();
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
        sending = false;
    }
}
