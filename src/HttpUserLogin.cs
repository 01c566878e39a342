/*
 * Logs a user in. Encode signs username, password, device_id and from with MD5, and the base class
 * posts them. After Decode and StatusValid, a success builds a UserInfo for PluginDataManager,
 * saves the access and refresh tokens under the LoginToken preferences and posts LOGIN_RESULT with
 * state 1. A failure posts LOGIN_RESULT with the server code as its state and the unescaped server
 * message.
 */
using System;
using UnityEngine;
using System.Text;
using RallaLia.Http;
using RallaLia.Data;

/// <summary>
/// 用户登录   /unify/login/direct.do
/// </summary>
public class HttpUserLogin : HttpBase
{

    /// <summary>
    /// Created once by GetInstance, so the data from the last login stays readable afterward.
    /// </summary>
    static HttpUserLogin instance;

    /// <summary>
    /// Sent as the message text of a successful LOGIN_RESULT, which lets listeners tell a login
    /// from other results.
    /// </summary>
    public string UserLoginMark = "UserLogin";

    private HttpUserLogin()
    {

        this.Method = "POST";
        this.url = "https://account.service.example//unify/login/direct.do"; ;



        this.strEncryptKey = "YOUR_SIGN_KEY";




    }

    public static HttpUserLogin GetInstance()
    {
        if (instance == null)
        {
            instance = new HttpUserLogin();

        }

        return instance;

    }


    public class LoginSendData
    {
        public string username;

        public string password;


        public string device_id;

        public string from;
        public string sign;

    }
    public LoginSendData m_stSendData = new LoginSendData();
    public override void Encode()
    {
        StringBuilder sb = new StringBuilder();

        // The fields are appended in the order username, password, device_id, from, and then the
        // key goes last; each value is also stored under its own name.
        m_sendHashData["username"] = m_stSendData.username;
        sb.Append(m_stSendData.username);

        m_sendHashData["password"] = m_stSendData.password;
        sb.Append(m_stSendData.password);

        m_sendHashData["device_id"] = m_stSendData.device_id;
        sb.Append(m_stSendData.device_id);

        m_sendHashData["from"] = m_stSendData.from;
        sb.Append(m_stSendData.from);

        sb.Append(this.strEncryptKey);

        byte[] hashValue = md5.ComputeHash(Encoding.UTF8.GetBytes(sb.ToString()));
        StringBuilder sb1 = new StringBuilder();
        for (int i = 0; i < hashValue.Length; i++)
        {
            // Produces 32 lowercase hex characters from the 16 MD5 bytes; byte 255 becomes "ff".
            sb1.Append(hashValue[i].ToString("x2")); //chg to required format...
        }

        string sign = sb1.ToString();

        Debug.Log("MD5之后的sign==》" + sign);

        m_sendHashData["sign"] = sign;




        base.Encode();

    }

    public class Data
    {
        public string accesstoken;

        public string avatar;

        public long expiretime;

        public string heliosid;

        public string mobile;

        public string nick_is_repetitive;

        public string refreshtoken;

        public string reg_type;

        public string username;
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

        // A reply without a data object leaves data null, and the success handler dereferences it.
        m_stReceiveData = LitJson.JsonMapper.ToObject<ReceiveData>(responseText);



    }

    protected override bool StatusValid()
    {
        // Status mirrors the server code, and only 0 lets OnRequestSuccess run.
        Status = Int32.Parse(m_stReceiveData.code);

        return Status == 0;
    }

    public override void OnRequestSuccess(string jsonString)
    {
        base.OnRequestSuccess(jsonString);
        Debug.Log("OnRequestSuccess");

		UserInfo mwUserInfo=new UserInfo();
        // Convert.ToInt64 throws on a non-numeric heliosid and returns 0 for null.
        mwUserInfo.mwid = Convert.ToInt64(m_stReceiveData.data.heliosid);
        mwUserInfo.nickname = m_stReceiveData.data.username;
        mwUserInfo.avater = m_stReceiveData.data.avatar;
		mwUserInfo.access_token = m_stReceiveData.data.accesstoken;
		mwUserInfo.mobile=m_stReceiveData.data.mobile;
		// Replaces any earlier user info with this login's values.
		PluginDataManager.GetInstance().userInfo = mwUserInfo;

        Debug.Log("username is " + m_stReceiveData.data.username + "avatar url is " + m_stReceiveData.data.avatar);

        PlayerPref pref = new PlayerPref("LoginToken");

        pref.SetString("accesstoken", m_stReceiveData.data.accesstoken);
        pref.SetString("refreshtoken", m_stReceiveData.data.refreshtoken);
        // The tokens are saved under the same LoginToken keys that the refresh request overwrites.
        pref.Save();

        LoginResultMsg loginResultMsg = new LoginResultMsg();
        loginResultMsg.state = 1;
        loginResultMsg.msg = UserLoginMark;
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.LOGIN_RESULT, loginResultMsg);

      


    }


    public override void OnRequestFailed(int status)
    {
        base.OnRequestFailed(status);
        UnityEngine.Debug.Log( " 登录失败  "+ status);


        LoginResultMsg loginResultMsg = new LoginResultMsg();
        // Convert.ToInt16 throws if code does not fit a 16-bit integer; for example, "100" gives
        // state 100.
        loginResultMsg.state = Convert.ToInt16(m_stReceiveData.code);

		string loginFaildmessage = System.Text.RegularExpressions.Regex.Unescape(m_stReceiveData.msg);
		// Only this exact English text is swapped for a localized message; every other message
		// passes through unchanged.
		if (loginFaildmessage == "sms code error")
			loginFaildmessage = "验证码错误";

		loginResultMsg.msg = loginFaildmessage;
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.LOGIN_RESULT, loginResultMsg);

        return;
       
    }



    public override void OnNetError()
    {
		// A network error posts no LOGIN_RESULT, so listeners receive no login outcome.
		Warn.UIWarnning.Show("网络连接失败，检查网络连接后<color=red>重试</color>?");
    }

}
