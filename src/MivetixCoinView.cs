/*
 * Shows the coin amount passed in the page context and lets the user request a message to their
 * mobile. After a successful reply it locks the send button for a 30-second countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using RallaLia.UI;
using RallaLia.Data;
using System.Text.RegularExpressions;
using LitJson;
using RallaLia.Event; using Mivetix.Seldador;

public class MivetixCoinView : UITransitionView
{
    public Text coinvalue;
    public Text notceString;
    public Button sendmsgbtn;
    public Text sectext;
    public GameObject notion;
    private string noticestring1 = "（地址已经通过短信发送到";
    private string noticestring2 = "手机上，请注意查收,\n重新发送） ";
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        string value = RallaLia.UI.ContextDefine.panel_MivetixCoin.GetBundle("WhaleycoinAmount") as string;
        coinvalue.text = value;
    
    }

    public override void Start()
    {
        base.Start();
        notion.SetActive(false);
    }

    //请求短信方法
    public void SendMsgButton()
    {
        // The nickname is passed as the userId argument together with the mobile number;
        // OnReceivemsg handles the reply.
        string userId = PluginDataManager.GetInstance().userInfo.nickname.ToString();
        string phoneNumder = PluginDataManager.GetInstance().userInfo.mobile.ToString();
        SmurfsHttpInterface.Instance.sendMivetixCoinFeedURLmsg(userId, phoneNumder, OnReceivemsg);
        //统计
        SynSingleton<ActivityLogMgr>.Instance.SingleClickLog("SMClick");
    }

    private void OnReceivemsg(JsonData jsondate)
    {
        Debug.Log("收到服务器返回：" + jsondate.ToJson());
        string code = jsondate["code"].ToString();
        // The code field is compared as text, so only the string "200" counts as success.
        if (code == "200")
        {
            // The data value is only logged; the countdown length below is fixed at 30.
            string remainTime = jsondate["data"].ToString();
            Debug.Log("send msg containg url  successfully,remianing sec" + remainTime);
            notceString.text = noticestring1 + PluginDataManager.GetInstance().userInfo.mobile.ToString() + noticestring2;
            // The coroutine is started by method name, so renaming countDown stops it from being
            // found.
            StartCoroutine("countDown", 30);
        }
        else {
            // Regex.Unescape turns escape sequences in the message into plain characters before it
            // is logged.
            string msg= Regex.Unescape(jsondate["msg"].ToString());
            Debug.LogError("send msg contain url failed！:" + msg);
        }
        
    }

    System.Collections.IEnumerator countDown(int sec)
    {
        // The first value is shown unpadded, then each one-second tick pads to two digits: 30, 29
        // … 09, 00, after which the button is enabled again.
        sectext.text = sec.ToString();
        setbuttonActive(false);
        while (sec > 0)
        {
            yield return new WaitForSeconds(1f);
            sec--;
            sectext.text = sec.ToString("D2");
        }
        setbuttonActive(true);
    }

    private void setbuttonActive(bool active) {
        // Disabling the Button component stops clicks. The notion object is shown only while
        // sending is locked, and the image tint changes with the state.
        sendmsgbtn.enabled = active;
        notion.SetActive(!active);
        if(active)
            sendmsgbtn.GetComponent<Image>().color = new Color(108f/255,112f/255,212f/255,1);
        else
            sendmsgbtn.GetComponent<Image>().color = new Color(153f/255, 153f / 255, 153f / 255, 1);
    }

    public override void OnExit(BaseContext context)
    {
        // Destroy takes effect at the end of the frame, so the notification after it still posts.
        Destroy(gameObject);
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_WHALEYCOIN_TOGGLE, false);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }
}
