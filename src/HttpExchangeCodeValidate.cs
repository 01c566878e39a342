/*
 * Sends a redeem code for validation by POST, signs the request with an MD5 digest, and reports
 * the outcome as a numeric notification. Encode fills the request table and adds the sign, Decode
 * maps the JSON reply, and StatusValid accepts only code 200. OnRequestSuccess maps the server's
 * result string to ACTIVE_EXCHANGECODE_Result values 0 to 3, and a failed request also reports 0.
 */
using UnityEngine;
using System.Text;
using RallaLia.Http;
public class HttpExchangeCodeValidate : HttpBase
{
    private static HttpExchangeCodeValidate instance;

    public HttpExchangeCodeValidate.ReceiveData m_stReceiveData;
    public HttpExchangeCodeValidate.SendData m_stSendData = new HttpExchangeCodeValidate.SendData();

    /// <summary>
    /// Chooses the success value that is posted: 1 when true and 2 when false. The shared instance
    /// keeps whatever value was set last.
    /// </summary>
    public bool bFirstValidate = false ;

    private HttpExchangeCodeValidate()
    {
        Method = "POST";
        url = HttpUrlDef.Instance.ExchangeCodeValidate;
        // Used in Encode only as the last part of the MD5 input.
        strEncryptKey = "YOUR_SIGN_KEY";
    }

    public static HttpExchangeCodeValidate GetInstance()
    {
        if (instance == null)
        {
            instance = new HttpExchangeCodeValidate();
        }
        return instance;
    }


    #region 加密部分

     //MD5 参数顺序:merchandiseCode+deviceNo+redeemCode+签名密钥


    public override void Encode()
    {

        StringBuilder key = new StringBuilder();  //存放待MD5的值
        m_sendHashData["merchandiseCode"] = m_stSendData.merchandiseCode;
        key.Append(m_stSendData.merchandiseCode);

        m_sendHashData["deviceNo"] = m_stSendData.deviceNo;
        key.Append(m_stSendData.deviceNo);

        // redeemCode is upper-cased both in the sent field and in the digest input so the two
        // match; a null redeemCode throws here.
        m_sendHashData["redeemCode"] = m_stSendData.redeemCode.ToUpper();
        key.Append(m_stSendData.redeemCode.ToUpper());  //转化大写


        key.Append(strEncryptKey);


        //数据MD5运算
        byte[] palindata_MD5 = HttpBase.md5.ComputeHash(Encoding.UTF8.GetBytes(key.ToString()));
        // Each digest byte becomes two lowercase hex digits (0x0A gives 0a), so the 16-byte MD5
        // yields a 32-character sign.
        StringBuilder rtn_MD5 = new StringBuilder();
        for (int i = 0; i < palindata_MD5.Length; i++)
        {
            rtn_MD5.Append(palindata_MD5[i].ToString("x2"));
        }
        string sign_MD5 = rtn_MD5.ToString();

        Debug.Log("MD5之后的sign==》" + sign_MD5);

        //sign参数添加
        m_sendHashData["sign"] = sign_MD5;

        base.Encode();
    }



    #endregion


    public override void Decode(string responseText)
    {

        base.Decode(responseText);

        m_stReceiveData = LitJson.JsonMapper.ToObject<HttpExchangeCodeValidate.ReceiveData>(responseText);


    }


    /// <summary>
    /// Relies on Decode having set m_stReceiveData; a non-numeric code makes int.Parse throw.
    /// </summary>
    protected override bool StatusValid()
    {
        this.Status = int.Parse(m_stReceiveData.code);
        return this.Status == 200;
    }

    public override void OnRequestSuccess(string jsonString)
    {
        base.OnRequestSuccess(jsonString);

        Debug.Log("jsonString==>" + jsonString);

        // Result values other than 0, 1 and 2 post nothing; a reply without data throws here.
        if(m_stReceiveData.data.result.Equals("1"))
        {
            Debug.Log("通讯成功==》");
            //判断是否是第一次验证还是修改后的验证
            if(bFirstValidate == true)
            {
                NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_EXCHANGECODE_Result, 1);
            }
            else
            {
                NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_EXCHANGECODE_Result, 2);
            }
            

        }
        else if(m_stReceiveData.data.result.Equals("0"))   //兑换码信息验证失败
        {
            Debug.Log("通讯失败==》");
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_EXCHANGECODE_Result, 0);
        }
        else if (m_stReceiveData.data.result.Equals("2"))
        {
            Debug.Log("验证太频繁，锁屏");
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_EXCHANGECODE_Result, 3);
        }
    }



    /// <summary>
    /// Posts the same 0 as a rejected code, so listeners cannot tell a failed request from a failed
    /// validation.
    /// </summary>
    public override void OnRequestFailed(int status)
    {
        base.OnRequestFailed(status);


        Debug.Log(" 数据发送格式错误  " + status);
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_EXCHANGECODE_Result, 0);


    }

    public override void OnNetError()
    {

        Warn.UIWarnning.Show("网络连接失败，检查网络连接后<color=red>重试</color>?", null, 3);

    }


    #region

    //发送加密数据对象

    public class SendData
    {
        public string merchandiseCode;
        public string deviceNo;
        public string redeemCode;
        public string sign;
    }


    /******************
     * 以下是处理返回的结果类型
    ******************/

    public class Data
    {
        public string result;  //验证结果 [0：验证失败；1成功;2验证次数过多锁定]
    }



    public class ReceiveData
    {
        public string code;
        public string msg;
        public HttpExchangeCodeValidate.Data data;
    }


    #endregion

}
