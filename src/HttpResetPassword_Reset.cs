/*
 * Last step of the password reset: posts the new password and the verification code, signed in
 * that order with strEncryptKey. It reports through the ChangePasswordView singleton rather than
 * ViewUIInteract. Success shows a white message and calls BackToLogin. Failures map statuses 104,
 * 107, 108, 300 and 301 to fixed messages and show the server's unescaped msg for any other
 * status.
 */
using LitJson;
using UnityEngine;
using RallaLia.Http;
using RallaLia.UI;

public class HttpResetPassword_Reset : HttpBase
{
    private static HttpResetPassword_Reset instance;
    /// <summary>
    /// Callers set password and code here before SendRequest; the values stay on the singleton
    /// between calls.
    /// </summary>
    public SendData m_stSendData = new SendData();
    public ReceiveData m_stReceiveData;

    private HttpResetPassword_Reset()
    {
        Method = "POST";
        url = "https://account.vrapp.example/forgot/reset.do";
        strEncryptKey = "YOUR_ENCRYPT_KEY";
    }

    public static HttpResetPassword_Reset GetInstance()
    {
        if (instance == null)
        {
            instance = new HttpResetPassword_Reset();
        }

        return instance;
    }

    public override void Encode()
    {
        // The order is password, then code, then the key. For example, password "abc" and code
        // "12" sign "abc12" followed by strEncryptKey, so swapping the appends changes the sign.
        System.Text.StringBuilder strBuidler = new System.Text.StringBuilder();
        m_sendHashData["password"] = m_stSendData.password;
        strBuidler.Append(m_stSendData.password);
        m_sendHashData["code"] = m_stSendData.code;
        strBuidler.Append(m_stSendData.code);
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
        Debug.Log("HttpResetPassword_Reset response json: " + responseText);
        m_stReceiveData = JsonMapper.ToObject<ReceiveData>(responseText);
    }

    protected override bool StatusValid()
    {
        Status = int.Parse(m_stReceiveData.code);
        // int.Parse throws on a null or non-numeric code; only "0" counts as success.
        return Status == 0;
    }

    public override void OnRequestSuccess(string jsonString)
    {
        base.OnRequestSuccess(jsonString);
        Debug.Log("HttpResetPassword_Reset OnRequestSuccess jsonString==>" + jsonString);
        // The status message is set before BackToLogin runs.
        ChangePasswordView._instance.SetStateShow("重置密码操作成功", Color.white);

        ChangePasswordView._instance.BackToLogin();
    }

    public override void OnRequestFailed(int status)
    {
        base.OnRequestFailed(status);
        Debug.Log("HttpResetPassword_Reset fail  " + status);
        // Each known status has its own message; 104 and 107 match what the earlier steps report
        // for their statuses.
        if (status == 104)
        {
            ChangePasswordView._instance.SetStateShow("验证码验证失败", ColorDefine.warningredColor);
        }
        else if (status == 107)
        {
            ChangePasswordView._instance.SetStateShow("帐户认证信息已过期", ColorDefine.warningredColor);
        }
        else if (status == 108)
        {
            ChangePasswordView._instance.SetStateShow("重置密码失败", ColorDefine.warningredColor);
        }
        else if (status == 300)
        {
            ChangePasswordView._instance.SetStateShow("请求方式错误", ColorDefine.warningredColor);
        }
        else if (status == 301)
        {
            ChangePasswordView._instance.SetStateShow("参数缺失", ColorDefine.warningredColor);
        }
        else
        {
            // Any unmapped status shows the server's text after escape sequences are turned into
            // characters.
            string msg = System.Text.RegularExpressions.Regex.Unescape(m_stReceiveData.msg);
            ChangePasswordView._instance.SetStateShow(msg, ColorDefine.warningredColor);
        }
    }

    public override void OnNetError()
    {
        Warn.UIWarnning.Show("网络连接失败，检查网络连接后<color=red>重试</color>?", null, 3);
    }

    public class SendData
    {
        public string password;
        public string code;
    }


    public class ReceiveData
    {
        public int status;
        public string code;
        public string msg;
        public string redirect;
        /// <summary>
        /// Same reply shape as the other reset steps; only code decides success.
        /// </summary>
        public object[] data;
    }
}
