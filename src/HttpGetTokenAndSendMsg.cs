/*
 * Requests an SMS token for this device and, when the reply is accepted, goes straight on to send
 * HttpSendMsg to mobilePhone. Callers fill m_stSendData and mobilePhone on the shared instance,
 * then call SendRequest. Encode signs the body, Decode parses the reply into m_stReceiveData, and
 * StatusValid turns its code into Status, with only zero counted as valid.
 */
using LitJson;
using UnityEngine;
using RallaLia.Http;

public class HttpGetTokenAndSendMsg : HttpBase
{
    /// <summary>
    /// Created on the first GetInstance call and returned to every later caller, so fields set by
    /// one caller stay until someone replaces them.
    /// </summary>
    private static HttpGetTokenAndSendMsg instance;
    /// <summary>
    /// Not sent in this request; only OnRequestSuccess reads it to address the follow-up SMS, so it
    /// must be set before SendRequest.
    /// </summary>
    public string mobilePhone;
    public SendData m_stSendData;
    public ReceiveData m_stReceiveData;

    private HttpGetTokenAndSendMsg()
    {
        Method = "POST";
        url = HttpUrlDef.Instance.GetTokenByMsgLogin;
        strEncryptKey = "YOUR_ENCRYPT_KEY";
    }

    public static HttpGetTokenAndSendMsg GetInstance()
    {
        if (instance == null)
        {
            instance = new HttpGetTokenAndSendMsg();
        }

        return instance;
    }

    public override void Encode()
    {
        // The sign input uses the same value placed in the body, followed by strEncryptKey;
        // changing either changes the sign.
        System.Text.StringBuilder strBuidler = new System.Text.StringBuilder();
        m_sendHashData["device_id"] = m_stSendData.device_id;
        strBuidler.Append(m_stSendData.device_id);
        strBuidler.Append(strEncryptKey);
        byte[] data = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(strBuidler.ToString()));
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Each of the 16 MD5 bytes becomes two lowercase hex digits, so the sign is always 32
        // characters long.
        for (int i = 0; i < data.Length; i++)
            sb.Append(data[i].ToString("x2"));
        string strInfo = sb.ToString();
        m_sendHashData["sign"] = strInfo;

        // Called only after every field, sign included, is in m_sendHashData.
        base.Encode();
    }

    public override void Decode(string responseText)
    {
        base.Decode(responseText);
        Debug.Log("the gettoken response form server: " + responseText);
        m_stReceiveData = JsonMapper.ToObject<ReceiveData>(responseText);
    }

    protected override bool StatusValid()
    {
        // int.Parse throws if code is null or not numeric; "0" is the only value that passes.
        Status = int.Parse(m_stReceiveData.code);
        return Status == 0;
    }

    public override void OnRequestSuccess(string jsonString)
    {
        base.OnRequestSuccess(jsonString);
        Debug.Log("httpGetToken OnRequestSuccess jsonString==>" + jsonString);
        HttpSendMsg httpSendMsg = HttpSendMsg.GetInstance();
        // Combines the sms_token just returned with the device token and the stored mobilePhone;
        // ncode is always "86".
        httpSendMsg.m_stSendData = new HttpSendMsg.SendMsgSendData()
        {
            device_id = PluginInterface.getDeviceToken(),
            mobile = mobilePhone,
            sms_token = m_stReceiveData.data.sms_token,
            ncode = "86"
        };
        httpSendMsg.SendRequest();
    }

    public override void OnRequestFailed(int status)
    {
        base.OnRequestFailed(status);
        Debug.LogError(" HttpGetToken failed  " + status);
    }

    /// <summary>
    /// Shows a warning popup with a three-argument call instead of calling the base handler.
    /// </summary>
    public override void OnNetError()
    {
        Warn.UIWarnning.Show("网络连接失败，检查网络连接后<color=red>重试</color>?", null, 3);
    }

    public class SendData
    {
        public string device_id;
    }

    public class ReceiveData
    {
        public string code;
        public string msg;

        public Data data;
    }

    public class Data
    {
        public string sms_token;

        public long expiration_time;

        public long now_time;
    }
}
