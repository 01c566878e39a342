/*
 * Checks the SMS code entered on the forgotten-password screen. On success it puts the code, plus
 * the account kept by HttpResetPassword_CheckPhoneNum, into the reset-password panel as bundles
 * and shows that panel. Failures show a red message on the ViewUIInteract status line, chosen by
 * status.
 */
using LitJson;
using UnityEngine;
using RallaLia;
using RallaLia.Http;
using RallaLia.UI;

public class HttpResetPassword_CheckSMS : HttpBase
{
    private static HttpResetPassword_CheckSMS instance;
    /// <summary>
    /// Callers set code on this object; OnRequestSuccess reads it back to pass to the panel.
    /// </summary>
    public SendData m_stSendData = new SendData();
    public ReceiveData m_stReceiveData;

    private HttpResetPassword_CheckSMS()
    {
        Method = "POST";
        url = "https://account.vrapp.example/forgot/validate-captcha.do";
        strEncryptKey = "YOUR_ENCRYPT_KEY";
    }

    public static HttpResetPassword_CheckSMS GetInstance()
    {
        if (instance == null)
        {
            instance = new HttpResetPassword_CheckSMS();
        }

        return instance;
    }

    public override void Encode()
    {
        // Only the code is signed, for example code "1234" signs the text "1234" followed by
        // strEncryptKey, as 32 lowercase hex digits.
        System.Text.StringBuilder strBuidler = new System.Text.StringBuilder();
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
        Debug.Log("HttpforgetPassword_CheckSMS response json: " + responseText);
        m_stReceiveData = JsonMapper.ToObject<ReceiveData>(responseText);
    }

    protected override bool StatusValid()
    {
        Status = int.Parse(m_stReceiveData.code);
        // int.Parse throws on a null or non-numeric code; only "0" passes.
        return Status == 0;
    }

    public override void OnRequestSuccess(string jsonString)
    {
        base.OnRequestSuccess(jsonString);
        Debug.Log("HttpforgetPassword_CheckSMS OnRequestSuccess jsonString==>" + jsonString);

        // Both bundles are added before Show. The phone number comes from the earlier check's
        // singleton, so it is null unless that step set account.
        ContextDefine.panel_ResetPassword.AddBundle(GlobalDefine.CONTEXT_BUNDLE_SAFECODE, m_stSendData.code);
        ContextDefine.panel_ResetPassword.AddBundle(GlobalDefine.CONTEXT_BUNDLE_PHONENUM, HttpResetPassword_CheckPhoneNum.GetInstance().m_stSendData.account);
        ContextManager.Instance.Show(ContextDefine.panel_ResetPassword);
    }


    public override void OnRequestFailed(int status)
    {
        base.OnRequestFailed(status);
        Debug.Log("HttpforgetPassword_CheckSMS  " + status);

        // Statuses 300, 104 and 301 map to fixed messages, and any other status falls back to the
        // server's unescaped msg.
        if (status == 300)
        {
            ViewUIInteract._instance.SetStateShow("请求方式错误", ColorDefine.warningredColor);
        }
        else if (status == 104)
        {
            ViewUIInteract._instance.SetStateShow("安全码验证失败", ColorDefine.warningredColor);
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
        Warn.UIWarnning.Show("网络连接失败，检查网络连接后<color=red>重试</color>?", null, 3);
    }

    public class SendData
    {
        public string code;
    }


    public class ReceiveData
    {
        public int status;
        public string code;
        public string msg;
        public string redirect;
        /// <summary>
        /// Here data is an array, unlike the single object in the phone-check reply.
        /// </summary>
        public object[] data;
    }
}
