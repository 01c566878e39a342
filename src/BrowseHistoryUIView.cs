/*
 * Screen view for browse history. On entry it either restores the panel's saved data and page from
 * the context bundle or fetches the history from the server, and shows an empty tip when nothing
 * comes back. Exit saves that state and destroys the view; pause and resume hide and restore the
 * panel's page slider. Every lifecycle step posts the history-toggle notification as active or
 * inactive.
 */
using RallaLia.UI;
using UnityEngine;
using Mivetix.VRStoreSDK;

public class BrowseHistoryUIView : UITransitionView
{
    /// <summary>
    /// 没内容时显示的空对象
    /// </summary>
    public GameObject emptyTip;

    /// <summary>
    /// Snapshot kept in the context bundle between exit and the next entry; the page defaults to 1.
    /// </summary>
    public class HistoryViewRecoverData
    {
        public WData historyData;
        public int currentPageNum = 1;
    }
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        //recover data
        if (context.ExistBundle(RallaLia.GlobalDefine.CONTEXT_BUNDLE_KEY_HISTORY_RECOVERDATA))
        {
            var d = context.GetBundle(RallaLia.GlobalDefine.CONTEXT_BUNDLE_KEY_HISTORY_RECOVERDATA) as HistoryViewRecoverData;
            GetComponent<BrowseHistoryPanel>().InitData(d.historyData).Open(d.currentPageNum);

        }
        else
        {
            int mStamp = 0;
            // The fetch runs through the network status check, and the stamp keeps the waiting
            // indicator so the callback hides the same one it showed.
            NetTools.DoWithDetecteNetStatus(() =>
            {
                mStamp = GlobalUI.ShowWaiting();
                BrowsHistoryModel.Instance.GetBrowsHistory(0, 100, delegate (WData d, int totalPageNum)
                {
                    GlobalUI.HideWaiting(mStamp);
                    // OnExit may destroy the view before the reply arrives; Unity's null check on
                    // this then returns early, so no destroyed component is touched.
                    if (this == null) return;
                    // A null or empty reply only shows the tip and leaves the panel without data,
                    // so the next OnExit saves nothing and the next entry fetches again.
                    if (d == null || d.Count == 0)
                    {
                        emptyTip.SetActive(true);
                        return;
                    }
                    GetComponent<BrowseHistoryPanel>().InitData(d).Open();
                    emptyTip.SetActive(false);
                });
            });

        }
        // Posted on both paths right away, before the asynchronous fetch has answered.
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_BROWSEHISTORY_TOGGLE, true);
    }

    public override void OnExit(BaseContext context)
    {
        // The panel's data and page are saved in the context bundle so that OnEnter can restore
        // them later; without data nothing is saved, so the next entry fetches again.
        var recoverData = new HistoryViewRecoverData();
        recoverData.historyData = GetComponent<BrowseHistoryPanel>().Data;
        recoverData.currentPageNum = GetComponent<BrowseHistoryPanel>().CurrentPageNum;
        if (recoverData.historyData != null)
        {
            context.AddBundle(RallaLia.GlobalDefine.CONTEXT_BUNDLE_KEY_HISTORY_RECOVERDATA, recoverData);
        }
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_BROWSEHISTORY_TOGGLE, false);
        base.OnExit(context);
        Destroy(gameObject);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_BROWSEHISTORY_TOGGLE, false);
        GetComponent<ListDataBasePanel>().PauseToHidePageSlider();
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_BROWSEHISTORY_TOGGLE, true);
        GetComponent<ListDataBasePanel>().RecoverPageSlider();
    }
}
