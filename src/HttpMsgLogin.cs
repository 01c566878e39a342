/*
 * Logs in with a phone number and SMS code. Callers fill m_stSendData and call SendRequest; Encode
 * signs it, Decode parses the reply, and StatusValid counts only code 0 as valid. On success it
 * stores a UserInfo in PluginDataManager, saves the access and refresh tokens under "LoginToken"
 * for HttpGetUserInfo to reuse, and posts LOGIN_RESULT with state 1 and msg "msgLogin". On failure
 * it posts LOGIN_RESULT too, carrying the status and the server's message.
 */
using LitJson;
using UnityEngine;
using RallaLia.Data;
using RallaLia.Http;

public class HttpMsgLogin : HttpBase
{
    private static HttpMsgLogin instance;
    public SendData m_stSendData = new SendData();
    public ReceiveData m_stReceiveData;


    private HttpMsgLogin()
    {
        Method = "POST";
        url = HttpUrlDef.Instance.MsgLogin;
        strEncryptKey = "YOUR_ENCRYPT_KEY";
    }

    public static HttpMsgLogin GetInstance()
    {
        if (instance == null)
        {
            instance = new HttpMsgLogin();
        }

        return instance;
    }

    public override void Encode()
    {
        // Each field goes into both the body and the sign input in a fixed order (mobile, code,
        // ncode, from, device_id), and strEncryptKey is appended last.
        System.Text.StringBuilder strBuidler = new System.Text.StringBuilder();
        m_sendHashData["mobile"] = m_stSendData.mobile;
        strBuidler.Append(m_stSendData.mobile);
        m_sendHashData["code"] = m_stSendData.code;
        strBuidler.Append(m_stSendData.code);
        m_sendHashData["ncode"] = m_stSendData.ncode;
        strBuidler.Append(m_stSendData.ncode);
        m_sendHashData["from"] = m_stSendData.from;
        strBuidler.Append(m_stSendData.from);
        m_sendHashData["device_id"] = m_stSendData.device_id;
        strBuidler.Append(m_stSendData.device_id);
        m_sendHashData["device_id"] = m_stSendData.device_id;
        strBuidler.Append(m_stSendData.device_id);
        strBuidler.Append(strEncryptKey);
        byte[] data = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(strBuidler.ToString()));
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < data.Length; i++)
            sb.Append(data[i].ToString("x2"));
        string strInfo = sb.ToString();
        m_sendHashData["sign"] = strInfo;

        base.Encode();
    }

    public override void Decode(string responseText)
    {
        base.Decode(responseText);
        Debug.Log("HttpMsgLogin response received");
        m_stReceiveData = JsonMapper.ToObject<ReceiveData>(responseText);
    }

    protected override bool StatusValid()
    {
        // int.Parse throws on a null or non-numeric code; only "0" counts as valid.
        Status = int.Parse(m_stReceiveData.code);
        return Status == 0;
    }

    public override void OnRequestSuccess(string jsonString)
    {
        base.OnRequestSuccess(jsonString);
        Debug.Log("HttpMsgLogin OnRequestSuccess");
        UserInfo userInfo = new UserInfo();
        // A null heliosid becomes 0, while a non-numeric one throws before anything is stored or
        // posted.
        userInfo.mwid = System.Convert.ToInt64(m_stReceiveData.data.heliosid);
        userInfo.nickname = m_stReceiveData.data.username;
        userInfo.avater = m_stReceiveData.data.avatar;
        userInfo.access_token = m_stReceiveData.data.accesstoken;
        userInfo.mobile = m_stReceiveData.data.mobile;  
        PluginDataManager.GetInstance().userInfo = userInfo;
        //保存登陆token，刷新token用
        PlayerPref playerPref = new PlayerPref("LoginToken");
        // Saved under the same store name and keys that HttpGetUserInfo reads for its user-info
        // request and its token refresh.
        playerPref.SetString("accesstoken", m_stReceiveData.data.accesstoken);
        playerPref.SetString("refreshtoken", m_stReceiveData.data.refreshtoken);
        // Save runs after both SetString calls, so both tokens are written to storage together.
        playerPref.Save();

        LoginResultMsg loginResultMsg = new LoginResultMsg()
        {
            state = 1,
            msg = "msgLogin"
        };
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.LOGIN_RESULT, loginResultMsg);
    }


    public override void OnRequestFailed(int status)
    {
        base.OnRequestFailed(status);
        Debug.Log("HttpMsgLogin fail  " + status);

        LoginResultMsg loginResultMsg = new LoginResultMsg();
        // On failure, state carries the failing status instead of 1.
        loginResultMsg.state = status;

        // Regex.Unescape turns escape sequences in the server text into characters; only the exact
        // text "sms code error" is replaced with a localized message, and other messages pass
        // through unchanged.
        string msg = System.Text.RegularExpressions.Regex.Unescape(m_stReceiveData.msg);
        if (msg == "sms code error")
        {
            msg = "验证码错误";
        }
        loginResultMsg.msg = msg;

        NotificationCenter.GetInstance().PostNotification(NotificationDefine.LOGIN_RESULT, loginResultMsg);
    }

    public override void OnNetError()
    {
        Warn.UIWarnning.Show("网络连接失败，检查网络连接后<color=red>重试</color>?", null, 3);
    }

    /// <summary>
    /// Callers fill all five fields before SendRequest, because Encode puts each one into the body
    /// and the sign.
    /// </summary>
    public class SendData
    {
        public string mobile;
        public string code;
        public string ncode;
        public string from;
        public string device_id;
    }


    /// <summary>
    /// Receive data.
    /// </summary>
    public class ReceiveData
    {
        public string code;
        public string msg;
        public Data data;
    }

    public class Data
    {
        public string username;
        public string heliosid;
        public string mobile;
        public string reg_type;
        public string nick_is_repetitive;
        public string accesstoken;
        public string refreshtoken;    
        public long expiretime;
        public string avatar;
    }
}
