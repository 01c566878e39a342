/*
 * Asks the server to text a reset code. HttpResetPassword_CheckPhoneNum fires it once the account
 * check passes. The body holds only a sign. On success it writes a white confirmation on the
 * ViewUIInteract status line and starts its countdown; on failure it shows a red message chosen by
 * status.
 */
using LitJson;
using UnityEngine;
using RallaLia.Http;

public class HttpResetPassword_GetSMS : HttpBase
{
    /// <summary>
    /// This class has no send data, so callers only call SendRequest.
    /// </summary>
    private static HttpResetPassword_GetSMS instance;
    public ReceiveData m_stReceiveData;

    private HttpResetPassword_GetSMS()
    {
        Method = "POST";
        url = "https://account.vrapp.example/forgot/sms-captcha.do";
        strEncryptKey = "YOUR_ENCRYPT_KEY";
    }

    public static HttpResetPassword_GetSMS GetInstance()
    {
        if (instance == null)
        {
            instance = new HttpResetPassword_GetSMS();
        }

        return instance;
    }

    public override void Encode()
    {
        // With no fields, the sign is the MD5 of strEncryptKey alone, so it is the same on every
        // call.
        System.Text.StringBuilder strBuidler = new System.Text.StringBuilder();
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
        Debug.Log("HttpresetPassword GetSMS response json: " + responseText);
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
        Debug.Log("HttpresetPassword GetSMS OnRequestSuccess jsonString==>" + jsonString);

        ViewUIInteract._instance.SetStateShow("验证码发送成功，请查看手机", Color.white);
        // The countdown starts only after the server accepts the request, not when the button is
        // pressed.
        ViewUIInteract._instance.SartCountDown();
    }


    public override void OnRequestFailed(int status)
    {
        base.OnRequestFailed(status);
        Debug.Log("HttpresetPassword GetSMS fail  " + status);

        // Statuses 103, 107, 300 and 301 get fixed messages; any other status shows the server's
        // msg after Regex.Unescape.
        if (status == 103)
        {
            ViewUIInteract._instance.SetStateShow("发送验证码失败", ColorDefine.warningredColor);
        }
        else if (status == 107)
        {
            ViewUIInteract._instance.SetStateShow("帐号认证信息已过期\t", ColorDefine.warningredColor);
        }
        else if (status == 300)
        {
            ViewUIInteract._instance.SetStateShow("请求方式错误", ColorDefine.warningredColor);
        }
        else if (status == 301)
        {
            ViewUIInteract._instance.SetStateShow("参数缺失", ColorDefine.warningredColor);
        }
        else
        {
            string msg = System.Text.RegularExpressions.Regex.Unescape(m_stReceiveData.msg);
            ViewUIInteract._instance.SetStateShow(msg, ColorDefine.warningredColor);
        }
    }

    public override void OnNetError()
    {
        Warn.UIWarnning.Show("网络连接失败，检查网络连接后<color=red>重试</color>?", null, 3f);
    }

    public class ReceiveData
    {
        public int status;
        public string code;
        public string msg;
        public string redirect;
        /// <summary>
        /// Same reply shape as the code check, with data as an array.
        /// </summary>
        public object[] data;
    }
}
