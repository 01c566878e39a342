/*
 * Makes the forgotten-password view drive the reset requests: Start replaces the base view's two
 * callbacks, so one posts the account text to the phone-number check and the other posts the text
 * of `password` as the code for verification.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ForgetPassword_SendSMSView : ViewUIInteract
{

    public override void Start()
    {
        base.Start();
        RegisterAndMsgLogin = SetNewPassword1;
        SendMsg = SendMsg1;
    }

    public void SetNewPassword1()
    {
        HttpResetPassword_CheckSMS.GetInstance().m_stSendData = new HttpResetPassword_CheckSMS.SendData()
        {
            code = password.text
        };
        HttpResetPassword_CheckSMS.GetInstance().SendRequest();
    }

    public void SendMsg1()
    {
        HttpResetPassword_CheckPhoneNum.GetInstance().m_stSendData = new HttpResetPassword_CheckPhoneNum.SendData()
        {
            account = username.text
        };
        HttpResetPassword_CheckPhoneNum.GetInstance().SendRequest();
    }
}
