/*
 * Text-message quick login view built on ViewUIInteract. Start sets the title and button text,
 * then hooks RegisterAndMsgLogin and SendMsg to the two methods below. Logging in sends the phone
 * number and the received code through HttpMsgLogin. Requesting a code sends the device token and
 * phone number through HttpGetTokenAndSendMsg.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using RallaLia.UIController;

public class MsgLoginView : ViewUIInteract
{
    public override void Start()
    {
        
        base.Start();
        viewtitle = "短信快捷登录";
        loginBtn.GetComponentInChildren<Text>().text = "登录";
        RegisterAndMsgLogin = MsgLogin1;
        SendMsg = SendMsg1;

    }

    public void MsgLogin1()
    {
        Debug.Log("MsgLogin");
        HttpMsgLogin httpMsgLogin = HttpMsgLogin.GetInstance();
        HttpMsgLogin.SendData peerItem = new HttpMsgLogin.SendData();
        peerItem.device_id = PluginInterface.getDeviceToken();
        peerItem.from = "rallaLia";
        peerItem.mobile = username.text;
        // On this view, username holds the phone number and password holds the code. The country
        // code is fixed.
        peerItem.code = password.text;//验证码
        peerItem.ncode = "86";
        httpMsgLogin.m_stSendData = peerItem;
        httpMsgLogin.SendRequest(false);

       
    }
    

    public void SendMsg1()
    {
            HttpGetTokenAndSendMsg httpGetTokenAndSendMsg = HttpGetTokenAndSendMsg.GetInstance();
            HttpGetTokenAndSendMsg.SendData peerItem1 = new HttpGetTokenAndSendMsg.SendData();
            peerItem1.device_id = PluginInterface.getDeviceToken();
            httpGetTokenAndSendMsg.m_stSendData = peerItem1;
            httpGetTokenAndSendMsg.mobilePhone = username.text;
            httpGetTokenAndSendMsg.SendRequest(false);
    }
}
