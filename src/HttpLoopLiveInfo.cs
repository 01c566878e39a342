/*
 * Polls a GET endpoint with a code and broadcasts two strings from the reply, centerPic and
 * radius, through HTTP_UPDATE_LIVE_INFO. Encode puts m_stSendData.code into the request table, and
 * Decode maps the JSON reply into m_stReceiveData. StatusValid accepts only code 200, and
 * OnRequestSuccess then posts the two fields.
 */
using UnityEngine;
using RallaLia.Http;

public class HttpLoopLiveInfo : HttpBase
{

    private static HttpLoopLiveInfo instance;
    public HttpLoopLiveInfo.ReceiveData m_stReceiveData;

    public HttpLoopLiveInfo.SendData m_stSendData = new HttpLoopLiveInfo.SendData();


    private HttpLoopLiveInfo()
    {
        Method = "GET";
        url = HttpUrlDef.Instance.LoopLiveInfo;
    }

    public static HttpLoopLiveInfo GetInstance()
    {
        if (instance == null)
        {
            instance = new HttpLoopLiveInfo();
        }
        return instance;
    }

    public override void Encode()
    {
        // The indexer overwrites any earlier code, so reusing the shared instance does not add a
        // second parameter.
        m_sendHashData["code"] = m_stSendData.code;

            

        base.Encode();
    }


    public override void Decode(string responseText)
    {

        base.Decode(responseText);

        m_stReceiveData = LitJson.JsonMapper.ToObject<HttpLoopLiveInfo.ReceiveData>(responseText);


    }




    /// <summary>
    /// Must follow Decode; int.Parse throws on a null or non-numeric code.
    /// </summary>
    protected override bool StatusValid()
    {

        this.Status = int.Parse(m_stReceiveData.code);
        return this.Status == 200;

    }

    public override void OnRequestSuccess(string jsonString)
    {
        base.OnRequestSuccess(jsonString);

        // radius is posted as the string received, not converted to a number; a reply without data
        // throws here.
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.HTTP_UPDATE_LIVE_INFO, m_stReceiveData.data.centerPic, m_stReceiveData.data.radius);

    }


    /// <summary>
    /// Logs only; no notification is posted, so listeners keep their last values.
    /// </summary>
    public override void OnRequestFailed(int status)
    {
        base.OnRequestFailed(status);


        Debug.Log("LoopVideoInfo" + status);


    }

    public override void OnNetError()
    {

        Warn.UIWarnning.Show("网络连接失败，检查网络连接后<color=red>重试</color>?", null, 3);

    }

    #region

    //发送数据对象

    public class SendData
    {
        public string code;
    }


    public class Data
    {
        public string centerPic;       //中截图
        public string radius;        //小截图
    }

    public class ReceiveData
    {
        public string code;
        public string msg;
        public HttpLoopLiveInfo.Data data;
    }



    #endregion

}
