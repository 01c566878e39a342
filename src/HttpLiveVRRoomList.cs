/*
 * Requests a page of the room list by GET and hands the raw reply text to a callback without
 * parsing it. Send replaces all query parameters with the paging and sort arguments plus fixed
 * client identity values, then starts the request. Decode forwards the response string to
 * OnDataReceived.
 */
using UnityEngine;
using System;
using RallaLia.Http;

public class HttpLiveVRRoomList : HttpSignedSendBase
{
    public Action<string> OnDataReceived;

    private static HttpLiveVRRoomList instance;
    private readonly string systemname = "android";
    /// <summary>
    /// Read once, when the singleton is built.
    /// </summary>
    private readonly string systemver = SystemInfo.operatingSystem;
    private readonly string appname = "Launcher";
    private readonly string appver = "Alpha";
    private readonly string appvercode = "2.0.0";

    private HttpLiveVRRoomList()
    {
        Method = "GET";
        url = string.Format("{0}/room/list", HttpUrlDef.Instance.LiveVRServerUrl);
        strEncryptKey = "YOUR_AUTH_KEY";
    }

    public static HttpLiveVRRoomList GetInstance()
    {
        if (instance == null)
        {
            instance = new HttpLiveVRRoomList();
        }
        return instance;
    }

    public bool Send(int cateid, int limit, int offset, int orderby, bool showWaiting = false)
    {
        // Clearing first lets Add run on repeated calls without duplicate-key exceptions and drops
        // parameters left from the previous request.
        m_sendHashData.Clear();
        m_sendHashData.Add("cateid", cateid);
        m_sendHashData.Add("limit", limit);
        m_sendHashData.Add("offset", offset);
        m_sendHashData.Add("orderby", orderby);
        m_sendHashData.Add("systemname", systemname);
        m_sendHashData.Add("systemver", systemver);
        m_sendHashData.Add("appname", appname);
        m_sendHashData.Add("appver", appver);
        m_sendHashData.Add("appvercode", appvercode);

        return this.SendRequest(showWaiting);
    }

    /// <summary>
    /// Skips base.Decode and any JSON mapping; if no callback is attached, the reply is dropped.
    /// </summary>
    public override void Decode(string resultString)
    {
        if (OnDataReceived != null)
            OnDataReceived(resultString);
    }

    public override void OnRequestFailed(int status)
    {
        base.OnRequestFailed(status);
    }
}
