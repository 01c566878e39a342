/*
 * Opens the browse-history page as a transition view. On enter it first lets UICanvas re-show a
 * parked window. Only when nothing is parked does it load the BrowseHistoryPanel prefab from
 * Resources, hand it to UICanvas and post the history toggle as true. Exit destroys the panel only
 * when UICanvas closed a current window. Pause and resume post the toggle as false and true.
 */
using RallaLia.UI;
using CustomEvent;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using RallaLia.Module;
using rallalia.module.view;
using cn.mivetix.moudle.youme.audio;
using Mivetix.DataLocalize;
using Mivetix;

public class HistoryRoot : UITransitionView
{
	GameObject HistoryPanel;

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);

        // Recovery returns false after it re-shows a parked window, so neither a new panel nor the
        // toggle notification is created then.
        if (!UICanvas.Instance.Recovery())
        {
            return;
        }
        GameObject pfb = (GameObject)Resources.Load("UI/Page_new/BrowseHistoryPanel");

        HistoryPanel = GameObject.Instantiate(pfb);
        UICanvas.Instance.Show(HistoryPanel);
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_BROWSEHISTORY_TOGGLE, true);

    }

    public override void OnExit(BaseContext context)
    {

        if (UICanvas.Instance.CloseCurrent())
        {
            GameObject.Destroy(HistoryPanel);
        }
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_BROWSEHISTORY_TOGGLE, false);
        base.OnExit(context);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_BROWSEHISTORY_TOGGLE,false);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_BROWSEHISTORY_TOGGLE, true);
    }
}
