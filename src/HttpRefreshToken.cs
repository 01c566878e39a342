/*
 * Refreshes a login session. A caller fills m_stSendData; Encode copies its three fields into
 * m_sendHashData and adds an MD5 sign. Decode parses the JSON reply into m_stReceiveData, and
 * StatusValid turns the reply's code into Status. The outcome is posted as REFRESHTOKEN_RESULT,
 * and on success the new tokens are saved under the LoginToken preferences.
 */
using System;
using UnityEngine;
using System.Text;
using RallaLia.Http;

/// <summary>
/// 刷新Token
/// </summary>
public class HttpRefreshToken : HttpBase
{

    /// <summary>
    /// Created on the first GetInstance call and then reused, so m_stSendData and m_stReceiveData
    /// carry over between requests.
    /// </summary>
    static HttpRefreshToken instance;



    private HttpRefreshToken()
    {

        this.Method = "POST";
        this.url = "https://account.service.example//unify/login/refresh-token.do";
        this.strEncryptKey = "YOUR_SIGN_KEY";
    }

    public static HttpRefreshToken GetInstance()
    {
        if (instance == null)
        {
            instance = new HttpRefreshToken();

        }

        return instance;

    }


    public class RefreshTokenSendData
    {
        public string accesstoken;

        public string refreshtoken;

        public string device_id;
    }
    public RefreshTokenSendData m_stSendData = new RefreshTokenSendData();

    public override void Encode()
    {
        StringBuilder sb = new StringBuilder();

        // The sign input is device_id, accesstoken and refreshtoken concatenated in this order,
        // then the key, so reordering these appends changes the sign.
        m_sendHashData["device_id"] = m_stSendData.device_id;
        sb.Append(m_stSendData.device_id);

        m_sendHashData["accesstoken"] = m_stSendData.accesstoken;
        sb.Append(m_stSendData.accesstoken);

        m_sendHashData["refreshtoken"] = m_stSendData.refreshtoken;
        sb.Append(m_stSendData.refreshtoken);

        // The key goes only into the hash input and is never stored in m_sendHashData.
        sb.Append(this.strEncryptKey);

        byte[] hashValue = md5.ComputeHash(Encoding.UTF8.GetBytes(sb.ToString()));
        StringBuilder sb1 = new StringBuilder();
        for (int i = 0; i < hashValue.Length; i++)
        {
            // "x2" writes each byte as two lowercase hex digits, so the 16-byte MD5 becomes 32
            // characters; byte 10 becomes "0a".
            sb1.Append(hashValue[i].ToString("x2")); //chg to required format...

        }

        string sign = sb1.ToString();

        Debug.Log("MD5之后的sign==》" + sign);

        m_sendHashData["sign"] = sign;
        // Called only after every field, sign included, is stored in m_sendHashData.
        base.Encode();

    }

    public class Data
    {

        public string accesstoken;
        public long expiretime;
        public string refreshtoken;

    }

    public class ReceiveData
    {
        public string code;
        public string msg;
        public Data data;

    }

    public ReceiveData m_stReceiveData;

    public override void Decode(string responseText)
    {
        base.Decode(responseText);

        UnityEngine.Debug.Log("the response from the RallaLia server received");

        // Replaced on each response; StatusValid and the success handler read this object.
        m_stReceiveData = LitJson.JsonMapper.ToObject<ReceiveData>(responseText);
    }

    protected override bool StatusValid()
    {
        // Int32.Parse throws if code is not an integer string, and only a code of "0" counts as
        // success.
        Status = Int32.Parse(m_stReceiveData.code);

        return Status == 0;
    }

    public override void OnRequestSuccess(string jsonString)
    {
        base.OnRequestSuccess(jsonString);

        Debug.Log("RefreshTokenRequestSuccess");

        PlayerPref pref = new PlayerPref("LoginToken");
        pref.SetString("accesstoken", m_stReceiveData.data.accesstoken);
        pref.SetString("refreshtoken", m_stReceiveData.data.refreshtoken);
        pref.Save();

        // The payload is 1 here and 0 in OnRequestFailed, which tells listeners which outcome
        // occurred.
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.REFRESHTOKEN_RESULT, 1);

    }


    public override void OnRequestFailed(int status)
    {
        base.OnRequestFailed(status);

        Debug.LogError("the refreshtoken failed:" + status);


        NotificationCenter.GetInstance().PostNotification(NotificationDefine.REFRESHTOKEN_RESULT, 0);

        return;
    }



    public override void OnNetError()
    {
        // A network error only shows a warning and posts no REFRESHTOKEN_RESULT.
        Warn.UIWarnning.Show("网络连接失败，检查网络连接后<color=red>重试</color>?");
    }


}
