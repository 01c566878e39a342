/*
 * Starts the password reset by posting the entered account, signed with strEncryptKey. When the
 * reply code is 0 it fires HttpResetPassword_GetSMS to send the code. The account stays in this
 * singleton's m_stSendData, and HttpResetPassword_CheckSMS reads it later to pass the phone number
 * on. Failures are shown on the status line of the shared ViewUIInteract instance.
 */
using LitJson;
using UnityEngine;
using RallaLia.Http;

public class HttpResetPassword_CheckPhoneNum : HttpBase
{
    private static HttpResetPassword_CheckPhoneNum instance;
    /// <summary>
    /// Kept after the request so HttpResetPassword_CheckSMS can read account from it later.
    /// </summary>
    public SendData m_stSendData = new SendData();
    public ReceiveData m_stReceiveData;

    private HttpResetPassword_CheckPhoneNum()
    {
        Method = "POST";
        url = "https://account.vrapp.example/forgot/user.do";
        strEncryptKey = "YOUR_ENCRYPT_KEY";
    }

    public static HttpResetPassword_CheckPhoneNum GetInstance()
    {
        if (instance == null)
        {
            instance = new HttpResetPassword_CheckPhoneNum();
        }

        return instance;
    }

    public override void Encode()
    {
        System.Text.StringBuilder strBuidler = new System.Text.StringBuilder();
        m_sendHashData["account"] = m_stSendData.account;
        strBuidler.Append(m_stSendData.account);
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
        Debug.Log("Httpcheckphone response json: " + responseText);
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
        Debug.Log("HttpCheckPhone Success jsonString==>" + jsonString);
        HttpResetPassword_GetSMS httpResetPassword = HttpResetPassword_GetSMS.GetInstance();
        // GetSMS carries no account; its body holds only a sign.
        httpResetPassword.SendRequest();
    }


    public override void OnRequestFailed(int status)
    {
        base.OnRequestFailed(status);
        Debug.Log("HttpCheckPhone fail  " + status);

        // Statuses 106, 300 and 301 get fixed messages; any other status shows the server's msg
        // after Regex.Unescape.
        if (status == 106)
        {
            ViewUIInteract._instance.SetStateShow("用户信息查找失败", ColorDefine.warningredColor);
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
        Warn.UIWarnning.Show("网络连接失败，检查网络连接后<color=red>重试</color>?", null, 3);
    }

    public class SendData
    {
        public string account;
    }


    public class ReceiveData
    {
        /// <summary>
        /// Both status and code are mapped from the reply, but StatusValid reads only code.
        /// </summary>
        public int status;
        public string code;
        public string msg;
        public string redirect;
        public object data;
    }
}
