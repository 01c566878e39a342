/*
 * A UI scene that preloads its main view resources before it loads. On entry, it signals that the
 * launch has finished and shows the reticle. It then restores saved views or shows the home
 * context, and subscribes to network status changes. The subscription is removed in OnExit, so
 * each entry needs a matching exit to avoid a duplicate listener.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using RallaLia;
using RallaLia.UI;

public class VRPlayer : UIScene
{
    public override void OnEnter(BaseContext context)
    {
        PluginInterface.LaunchFinish();
        base.OnEnter(context);
        VRUtil.DisplayOrHideReticle(true);
        Open(context);
    }

    void Open(BaseContext context)
    {
        GlobalUI.ShowInitLoading();
        UISceneContext uisceneContext = context as UISceneContext;     

        // Restoring saved views takes priority over the home context; when neither applies, no
        // view is opened here.
        if (contextManager.ShouldRestoreViews())
        {
            ContextManager.Instance.RestoreView(300, false);
        }
        else if (uisceneContext.HomeContext != null)
        {
            ContextManager.Instance.Show(uisceneContext.HomeContext);
        }
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.INTERNET_STATUS_CHANGED, ListenNetWorkState);
    }


    public override void OnWillLoad(BaseContext context)
    {
        base.OnWillLoad(context);
        VRResourceManager.Instance.Load(AutoResourceDefine.MainView);
        VRResourceManager.Instance.Load(AutoResourceDefine.HomePageRightView);
        VRResourceManager.Instance.Load(AutoResourceDefine.RecommendPanel);
        // Only the blackball resource is instantiated; the other three are loaded but not
        // instantiated.
        GameObject.Instantiate(VRResourceManager.Instance.Load(AutoResourceDefine.blackballGlobal));
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.INTERNET_STATUS_CHANGED, ListenNetWorkState);
    }

    void ListenNetWorkState(System.Object x)
    {
        Debug.Log("ListenNetWorkState = " + x.ToString());
        // The payload is cast to a string array: element 1 names the connection type and, for
        // Wi-Fi, element 2 holds the network name.
        string[] param = (string[])x;

        for (int i = 0; i < param.Length; i++)
        {
            Debug.Log(string.Format("param[{0}] = {1}", i, param[i]));
        }

        if (param.Length >= 2)
        {
            var net_TYPE = param[1];
            if (net_TYPE.Equals("mobile_network"))
            {
                // Warns that mobile data may incur charges and asks whether to continue;
                // confirming posts notification 71, while cancel passes null and posts nothing.
                var content = "正在使用移动网络，继续使用会产生流量费用，是否继续？";
                Singleton<PayMediaWarningManager>.Instance.ConfirmAndCancleShow(showType.Nor_ConfirmAndCancleWindow, content, ConfirmBtnContinue, null);
                NotificationCenter.GetInstance().PostNotification(72, null);
            }
            else if (net_TYPE.Equals("wifi_router"))
            {
                if (param.Length >= 3)
                {
                    // For example, {"x", "wifi_router", "Home"} shows the connected-to-WLAN
                    // message ending in "Home", passing 3 to CheckPaycallBack.
                    var wifiName=param[2];
                    string str = "已连接到WLAN网络" + wifiName;
                    Singleton<PayMediaWarningManager>.Instance.CheckPaycallBack(showType.Nor_ThreeTipDisappearWindow, str , 3);
                }
            }
        }
    }

    public void ConfirmBtnContinue()
    {
        NotificationCenter.GetInstance().PostNotification(71, null);
    }
}
