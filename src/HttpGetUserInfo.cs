/*
 * Fetches the signed-in user's profile with the access token saved under "LoginToken", stores a
 * UserInfo in PluginDataManager and posts LOGIN_RESULT with state 1. On status 152 it sends
 * HttpRefreshToken with the saved access and refresh tokens and subscribes reGetUserinfo to
 * REFRESHTOKEN_RESULT. When that notification carries 1, reGetUserinfo reloads the saved token and
 * repeats this request. The token store is the same one HttpMsgLogin writes after an SMS login.
 */
using LitJson;
using UnityEngine;
using RallaLia.Data;
using RallaLia.Http;


public class HttpGetUserInfo : HttpBase
{
    private static HttpGetUserInfo instance;
    /// <summary>
    /// Created up front so callers can set accesstoken and device_id directly; reGetUserinfo also
    /// overwrites both in place.
    /// </summary>
    public SendData m_stSendData = new SendData();
    public ReceiveData m_stReceiveData;
    /// <summary>
    /// Copied into the LOGIN_RESULT message on success, so listeners can tell this result from the
    /// "msgLogin" one; reGetUserinfo sets it back to "getUserInfo" before retrying.
    /// </summary>
    public string mark = "getUserInfo";
    /// <summary>
    /// Makes sure repeated 152 failures subscribe reGetUserinfo only once; it is never reset, so
    /// the subscription lasts as long as the singleton.
    /// </summary>
    private bool refreshObserverAdded;

    private HttpGetUserInfo()
    {
        Method = "POST";
        url = "https://account.vrapp.example//unify/user/getinfo.do";
        strEncryptKey = "YOUR_ENCRYPT_KEY";
    }

    public static HttpGetUserInfo GetInstance()
    {
        if (instance == null)
        {
            instance = new HttpGetUserInfo();
        }

        return instance;
    }

    public override void Encode()
    {
        // Signed order is accesstoken, then device_id, then strEncryptKey, matching the order the
        // fields go into the body.
        System.Text.StringBuilder strBuidler = new System.Text.StringBuilder();
        m_sendHashData["accesstoken"] = m_stSendData.accesstoken;
        strBuidler.Append(m_stSendData.accesstoken);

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
        Debug.Log("the httpGetuserinfo : " + responseText);
        m_stReceiveData = JsonMapper.ToObject<ReceiveData>(responseText);
    }

    protected override bool StatusValid()
    {
        Status = int.Parse(m_stReceiveData.code);
        return Status == 0;
    }

    public override void OnRequestSuccess(string jsonString)
    {
        base.OnRequestSuccess(jsonString);
        Debug.Log("OnRequestSuccess jsonString==>" + jsonString);

      // The token comes from storage, not from the response, so it is whatever was last saved
      // under "accesstoken".
      PlayerPref  playerPref = new PlayerPref("LoginToken"); 
      string  token = playerPref.GetString("accesstoken");
        UserInfo userInfo = new UserInfo();
        userInfo.nickname = m_stReceiveData.data.nickname;
        userInfo.avater = m_stReceiveData.data.avatar;
        userInfo.device_id = PluginInterface.getDeviceToken();
        userInfo.access_token = token;
        // A null account_id becomes 0, while a non-numeric one throws FormatException before
        // userInfo is stored or the notification is posted.
        userInfo.mwid = System.Convert.ToInt64(m_stReceiveData.data.account_id);
        userInfo.mobile = m_stReceiveData.data.mobile;
        PluginDataManager.GetInstance().userInfo = userInfo;

        LoginResultMsg loginResultMsg = new LoginResultMsg()
        {
            state = 1,
            msg = mark
        };
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.LOGIN_RESULT, loginResultMsg);
     
    }


    public override void OnRequestFailed(int status)
    {
        base.OnRequestFailed(status);

        // Only status 152 starts a refresh; every other failure goes no further than the base
        // handler and posts no LOGIN_RESULT.
        if (status == 152)
        {
            Debug.Log("token experied,now we refresh token  " + status);       //如果token过期，刷新token
            PlayerPref playerPref = new PlayerPref("LoginToken");
            string token = playerPref.GetString("accesstoken");
            string refreshtoken = playerPref.GetString("refreshtoken");
            HttpRefreshToken httpRefreshToken = HttpRefreshToken.GetInstance();
            httpRefreshToken.  m_stSendData = new HttpRefreshToken.RefreshTokenSendData()
            {
                accesstoken = token,
                device_id = PluginInterface.getDeviceToken(),
                refreshtoken = refreshtoken
            };
            httpRefreshToken.SendRequest();
            // The flag is checked here, so a second expired-token failure sends another refresh
            // but adds no second observer.
            if (!refreshObserverAdded)
            {
                NotificationCenter.GetInstance().AddObsever(NotificationDefine.REFRESHTOKEN_RESULT, reGetUserinfo);    //通知刷新 后
                refreshObserverAdded = true;
            }
        }
     
    }


    private void reGetUserinfo(object x)
    {
        // The payload must convert to a number; only 1 causes a retry, and any other value leaves
        // the user info unfetched.
        int state = System.Convert.ToInt16(x);
        if (state == 1)
        {
  Debug.Log("use the refreshed token to get the userinfo");
            PlayerPref playerPref = new PlayerPref("LoginToken");
            string token = playerPref.GetString("accesstoken");
            // Writes into this instance's send data; the GetInstance calls below return this same
            // singleton.
            m_stSendData.accesstoken = token;
            m_stSendData.device_id = PluginInterface.getDeviceToken();
            GetInstance().mark = "getUserInfo";   //如果token过期刷新成功后再次请求； 
            GetInstance().SendRequest();
        }
    }


    /// <summary>
    /// Replaces the base network-error handling with a warning popup.
    /// </summary>
    public override void OnNetError()
    {
        Warn.UIWarnning.Show("网络连接失败，检查网络连接后<color=red>重试</color>?", null, 3);
    }

    public class SendData
    {
        public string device_id;
        public string accesstoken;
    }

    public class ReceiveData
    {
        public string code;
        public string msg;
        public Data data;
    }

    public class Data
    {
        public string nickname;
        public string email_security;
        public string email_status;
        public string email_pwd;
        public string gender;
        public string gender_detail;
        public string birthday;
        public string area;
        public string bandwidth;
        public string mobile;
        public string avatar;
        public int is_moretv;
        public string wb;
        public string qq;
        public string wx;
        public string db;
        public string account_id;
        public string ncode;
    }
}
