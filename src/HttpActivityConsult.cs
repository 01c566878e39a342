/*
 * Polls a GET endpoint for two activity switches, lottery and danmu, and turns changes reported by
 * the server into UI updates. Encode builds the query URL from m_stSendData.code, Decode parses
 * the JSON reply into m_stReceiveData, StatusValid accepts only code 200, and OnRequestSuccess
 * compares the new switches with the stored ones. The single shared instance keeps the last seen
 * values between polls. The first successful reply applies both switches outright, and later
 * replies act only on values that differ.
 */
using UnityEngine;
using System;
using System.Net;
using System.Text;
using System.Collections;
using RallaLia.Http;

public class HttpActivityConsult : HttpSignedSendBase
{
    /// <summary>
    /// Created on the first GetInstance call and reused for every poll, so first_consult and the
    /// local_* values survive between requests.
    /// </summary>
    private static HttpActivityConsult instance;

    public HttpActivityConsult.ReceiveData m_stReceiveData;
    public HttpActivityConsult.SendData m_stSendData = new HttpActivityConsult.SendData();


    /// <summary>
    /// Last lottery switch seen (0 off, 1 on); the first successful reply overwrites this starting
    /// value before any comparison is made.
    /// </summary>
    public int local_lottery_num = 1;
    public int local_danmu_num = 1;

    /// <summary>
    /// Cleared after the first successful reply, so only that reply skips the comparison with the
    /// stored switches.
    /// </summary>
    public bool first_consult = true;



    /// <summary>
    /// Private, so instances come only from GetInstance; the endpoint is read once here and later
    /// changes to HttpUrlDef.Instance.ActivityConsult are not seen.
    /// </summary>
    private HttpActivityConsult()
    {
        Debug.Log("轮询进来");
        cookieContainer = new CookieContainer();
        Method = "GET";
        url = HttpUrlDef.Instance.ActivityConsult;
    }

    public static HttpActivityConsult GetInstance()
    {
        if (instance == null)
        {
            instance = new HttpActivityConsult();
        }
        return instance;
    }


    /// <summary>
    /// Appends each table entry as key=value straight after url, in the hashtable's key order; with
    /// code set to abc and no other entry, SendUrl becomes url followed by code=abc.
    /// </summary>
    public override void Encode()
    {
        m_sendHashData["code"] = m_stSendData.code;

        // 固定格式
        ArrayList keys = new ArrayList(m_sendHashData.Keys);

        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < keys.Count; i++)
        {
            sb.Append(keys[i].ToString());
            sb.Append("=");
            sb.Append(m_sendHashData[keys[i]].ToString());
        }

        SendUrl = url + sb;
        Debug.Log("发送的url==》" + SendUrl);

        base.Encode();
    }



    public override void Decode(string responseText)
    {
        base.Decode(responseText);
        Debug.Log("巡回返回response is " + responseText);
        m_stReceiveData = LitJson.JsonMapper.ToObject<HttpActivityConsult.ReceiveData>(responseText);
    }



    /// <summary>
    /// Reads the code set by Decode, so Decode must run first; int.Parse throws on a null or
    /// non-numeric code rather than returning false.
    /// </summary>
    protected override bool StatusValid()
    {

        this.Status = int.Parse(m_stReceiveData.code);
        return this.Status == 200;
    }

    public override void OnRequestSuccess(string jsonString)
    {
        base.OnRequestSuccess(jsonString);

        Debug.Log("巡回成功返回jsonString==>" + jsonString);


        Debug.Log("local_lottery_num==>" + local_lottery_num);
        Debug.Log("first_consult=====>" + first_consult);

        //第一次轮询不进行比较，需要保存本地馈赠结果

        if (first_consult == true)
        {
            // First reply: store both switches without comparing, so later polls react only to
            // changes.
            local_lottery_num = m_stReceiveData.data.lottery;
            local_danmu_num = m_stReceiveData.data.danmu;

            Debug.Log("宝盒加载");
            // Any lottery value other than 1 disables the box here, while danmu is announced
            // through a notification instead of a direct call.
            TreatureBoxManager.Getinstance().Enable_TreasureBox(m_stReceiveData.data.lottery == 1);
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.NOTICE_DANMU_OPEN, m_stReceiveData.data.danmu == 1);

            first_consult = false;
        }
        else
        {
            // Each switch is handled only when it differs from the stored value, and the stored
            // value is updated first, so a repeated value triggers nothing; stored 1 and reply 0
            // posts NOTICE_TREASUREBOX_OPEN false, and a following reply of 0 does nothing.
            if (local_lottery_num != m_stReceiveData.data.lottery)
            {
                local_lottery_num = m_stReceiveData.data.lottery;
                // Only 0 means off; any other value takes the opening branch, which also calls
                // Enable_TreasureBox(true), while closing only posts the notification.
                if (m_stReceiveData.data.lottery == 0)
                {
                    Debug.Log("与本地结果不一样，轮询结果为0，关闭宝箱");
                    NotificationCenter.GetInstance().PostNotification(NotificationDefine.NOTICE_TREASUREBOX_OPEN, false);
                }
                else
                {
                    Debug.Log("与本地结果不一样轮询结果为1，开启宝箱");
                    TreatureBoxManager.Getinstance().Enable_TreasureBox(true);

                    NotificationCenter.GetInstance().PostNotification(NotificationDefine.NOTICE_TREASUREBOX_OPEN, true);
                }
            }
            // Checked independently of the lottery switch, so one reply can change both.
            if (local_danmu_num != m_stReceiveData.data.danmu)
            {
                local_danmu_num = m_stReceiveData.data.danmu;

                if (m_stReceiveData.data.danmu == 0)
                {
                    Debug.Log("与本地结果不一样轮询结果为0，关闭弹幕");
                    NotificationCenter.GetInstance().PostNotification(NotificationDefine.NOTICE_DANMU_OPEN, false);
                }
                else
                {
                    Debug.Log("与本地结果不一样轮询结果为1 ，开启弹幕");
                    NotificationCenter.GetInstance().PostNotification(NotificationDefine.NOTICE_DANMU_OPEN, true);
                }
            }


        }
    }



    /// <summary>
    /// Only logs after the base handling; the stored switches and first_consult stay as they were,
    /// so the next successful poll compares against the last good reply.
    /// </summary>
    public override void OnRequestFailed(int status)
    {
        base.OnRequestFailed(status);


        Debug.Log("巡回返回错误" + status);


    }

    /// <summary>
    /// Does not call the base implementation; it only shows the network warning.
    /// </summary>
    public override void OnNetError()
    {

        Warn.UIWarnning.Show("网络连接失败，检查网络连接后<color=red>重试</color>?", null, 3);

    }


    /// <summary>
    /// Only logs; nothing is assigned to m_stSendData here.
    /// </summary>
    public void AssignSendData()
    {
        Debug.Log("轮询发送数据赋值");
    }


    #region

    //发送数据对象

    public class SendData
    {
        public String code;
    }



    /******************
     * 以下是处理返回的结果类型
    ******************/

    public class Data
    {
        public int lottery;    //馈赠开关 0关闭，1开启
        public int danmu; //弹幕开关      0关闭，1开启


    }



    /// <summary>
    /// Shape of the JSON reply mapped by LitJson; code arrives as a string and is converted in
    /// StatusValid.
    /// </summary>
    public class ReceiveData
    {
        public string code;
        public string msg;
        public HttpActivityConsult.Data data;
    }


    #endregion

}
