/*
 * Asks the server to send an SMS code to a phone. Encode signs device_id, sms_token, mobile and
 * ncode with MD5 in the same way as the other requests. Decode keeps only the reply's code and
 * msg. Success shows a status line and starts the view's countdown, and failure shows an error
 * line in red.
 */
using System;
using UnityEngine;
using System.Text;
using RallaLia.Http;

public class HttpSendMsg : HttpBase
{
    /// <summary>
    /// Lazily created single instance; its send fields keep their values until the caller
    /// overwrites them.
    /// </summary>
    static HttpSendMsg instance;
    private HttpSendMsg()
    {

        this.Method = "POST";
        this.url = HttpUrlDef.Instance.SendMsgToPhone;
        this.strEncryptKey = "YOUR_SIGN_KEY";




    }

    public static HttpSendMsg GetInstance()
    {
        if (instance == null)
        {
            instance = new HttpSendMsg();

        }

        return instance;

    }


    public class SendMsgSendData
    {
        public string device_id;

        public string sms_token;
        public string mobile;
        public string ncode;
    }
    public SendMsgSendData m_stSendData = new SendMsgSendData();
    public override void Encode()
    {
        StringBuilder sb = new StringBuilder();
        
        // The hash input is device_id, sms_token, mobile and ncode in this order, followed by the
        // key; each value is also sent under its own name.
        m_sendHashData["device_id"] = m_stSendData.device_id;
        sb.Append(m_stSendData.device_id);
        m_sendHashData["sms_token"] = m_stSendData.sms_token;
        sb.Append(m_stSendData.sms_token);
        m_sendHashData["mobile"] = m_stSendData.mobile;
        sb.Append(m_stSendData.mobile);
        m_sendHashData["ncode"] = m_stSendData.ncode;
        sb.Append(m_stSendData.ncode);
        
        sb.Append(this.strEncryptKey);

        byte[] hashValue = md5.ComputeHash(Encoding.UTF8.GetBytes(sb.ToString()));
        StringBuilder sb1 = new StringBuilder();
        for (int i = 0; i < hashValue.Length; i++)
        {
            sb1.Append(hashValue[i].ToString("x2")); //chg to required format...

        }

        string sign = sb1.ToString();

        m_sendHashData["sign"] = sign;
        base.Encode();

    }



    public class ReceiveData
    {
        public string code;
        public string msg;


    }

    public ReceiveData m_stReceiveData;

    public override void Decode(string responseText)
    {
        base.Decode(responseText);

        UnityEngine.Debug.Log("the HttpSendMsg response form server: " + responseText);

        // The reply type has no data member, so only code and msg are read from the JSON.
        m_stReceiveData = LitJson.JsonMapper.ToObject<ReceiveData>(responseText);
    }

    protected override bool StatusValid()
    {
        // This parse runs before the success or failure handler, and a non-numeric code makes it
        // throw.
        Status = Int32.Parse(m_stReceiveData.code);

        return Status == 0;
    }

    public override void OnRequestSuccess(string jsonString)
    {
        base.OnRequestSuccess(jsonString);
        Debug.Log("SendMsgToPhone success." + jsonString);
        ViewUIInteract._instance.SetStateShow("验证码已发送，请查看手机短信",Color.white);
        // The countdown starts only after the success text has been shown.
        ViewUIInteract._instance.SartCountDown();

    }


    public override void OnRequestFailed(int status)
    {
        base.OnRequestFailed(status);
       
        // Status 141 gets a fixed message, and every other failure shows the server's msg as it
        // is.
        if (status == 141)
        {
            ViewUIInteract._instance.SetStateShow("发送短信过于频繁，请明天再试",Color.red);
        }
        else
        {
            // This reads m_stReceiveData, so it depends on Decode having stored the current reply.
            ViewUIInteract._instance.SetStateShow(m_stReceiveData.msg, Color.red);
        }
    }

    public override void OnNetError()
    {
        // A network error only shows a warning and leaves the view's status line unchanged.
        Warn.UIWarnning.Show("网络连接失败，检查网络连接后<color=red>重试</color>?");
    }

}
