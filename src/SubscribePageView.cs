/*
 * Entering or resuming loads the user's followed publishers, rebuilds one button per publisher and
 * selects the first one. Selecting fills the name, info and fans count and opens page 1. OpenPage
 * asks for one page of maxItemCount programs of the current publisher in sortcol order. Its reply
 * rebuilds the cards and re-inits the shared page slider with OpenPage as its callback, so moving
 * the slider comes back here. current gates the paging: while it is null, OpenPage does nothing.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using RallaLia.UI;
using RallaLia.Data;
using Mivetix.Seldador;

/// <summary>
/// 我的订阅 (page_Subscribe): the publishers the user follows, and the programs of the chosen one
/// as cards, sorted by OrderToggleBtnManage (Sortcol, then GetOrderTypeFun) and paged with the
/// page slider. Following nobody shows emptyTip, from where the recommended publishers open.
/// </summary>
public class SubscribePageView : UITransitionView
{
    /// <summary>
    /// Cleared in OnDestroy only while it is still this page, so destroying an older page does not
    /// wipe a newer one's reference.
    /// </summary>
    public static SubscribePageView Instance;

    /// <summary>
    /// 每页节目数
    /// </summary>
    public int maxItemCount = 6;

    public Transform publisherRoot;
    public GameObject publisherItem;        //发布者按钮: Button, child Text
    public Text publisherName;
    public Text publisherInfo;
    public Text fansCount;
    public Transform itemRoot;
    public GameObject itemPrefab;           //节目卡片: SubscribeItemManager
    public OrderToggleBtnManage orderToggle;
    public GameObject emptyTip;

    /// <summary>
    /// The setter does not reload; GetOrderTypeFun must follow to show the new order.
    /// </summary>
    private string sortcol = "publishTime";
    private List<SubscribeData> follows = new List<SubscribeData>();
    private SubscribeData current;
    /// <summary>
    /// 1-based, the form the page slider gets; OpenPage sends page - 1.
    /// </summary>
    private int pageIndex = 1;
    private List<GameObject> publisherItems = new List<GameObject>();
    private List<GameObject> items = new List<GameObject>();

    /// <summary>
    /// 排序字段: publishTime or playCount.
    /// </summary>
    public string Sortcol
    {
        set { sortcol = value; }
    }

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        // Posted true here and false in OnExit, so the tab is active only while this page is
        // entered.
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_SUBSCRIBE_TOGGLE, true);
        LoadFollows();
    }

    public override void OnExit(BaseContext context)
    {
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_SUBSCRIBE_TOGGLE, false);
        base.OnExit(context);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
        // While covered, the slider gets a one-page state with no callback, so it does not page
        // this view.
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.INIT_PAGESLIDER_EVENT, new PageSliderInitData(1, 1, null, false));
    }

    /// <summary>
    /// Back from the recommended publishers, whose follows may have changed.
    /// </summary>
    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        // Reloads everything and selects the first publisher again.
        LoadFollows();
    }

    /// <summary>
    /// 排序或刷新: the chosen publisher's first page in the current order.
    /// </summary>
    public void GetOrderTypeFun()
    {
        OpenPage(1);
    }

    /// <summary>
    /// 推荐发布者
    /// </summary>
    public void OnClickRecommend()
    {
        ContextManager.Instance.Show(RecommendPage.Context);
    }

    private void LoadFollows()
    {
        // 0 when no user info is present.
        long uid = PluginDataManager.GetInstance().userInfo == null ? 0 : PluginDataManager.GetInstance().userInfo.mwid;
        // The stamp goes back to HideWaiting in both the success and the error branch, so this
        // request's waiting indicator closes.
        int stamp = GlobalUI.ShowWaiting();
        SmurfsHttpInterface.Instance.GetSubscribeListData(uid, 0, 100, jd =>
        {
            GlobalUI.HideWaiting(stamp);
            follows.Clear();
            // A reply without "data" or "content" leaves follows empty, which shows emptyTip.
            JsonData data = JsonDataExt.ContainsKey(jd, "data") ? jd["data"] : null;
            JsonData content = data != null && JsonDataExt.ContainsKey(data, "content") ? data["content"] : null;
            for (int i = 0; content != null && i < content.Count; i++)
            {
                SubscribeData cp = new SubscribeData();
                cp.ParseJson(content[i]);
                follows.Add(cp);
            }
            // The old buttons go before the new ones are built, so a reload does not duplicate
            // them.
            for (int i = 0; i < publisherItems.Count; i++)
            {
                Destroy(publisherItems[i]);
            }
            publisherItems.Clear();
            for (int i = 0; i < follows.Count; i++)
            {
                GameObject go = Instantiate(publisherItem, publisherRoot, false);
                go.SetActive(true);
                go.GetComponentInChildren<Text>().text = follows[i].name;
                // A copy per pass: the lambda would otherwise capture the shared loop variable and
                // every button would use follows.Count.
                int index = i;
                go.GetComponent<Button>().onClick.AddListener(() => SelectPublisher(index));
                publisherItems.Add(go);
            }
            emptyTip.SetActive(follows.Count == 0);
            // Reset so that, when nobody is followed, OpenPage from the slider or GetOrderTypeFun
            // stays a no-op.
            current = null;
            if (follows.Count > 0)
            {
                SelectPublisher(0);
            }
            else
            {
                // An empty list with one page clears the old cards and resets the slider.
                ShowItems(new List<SubscribeItemData>(), 1);
            }
        }, error =>
        {
            GlobalUI.HideWaiting(stamp);
            // The retry runs the whole load again.
            NetTools.NetErrorWithTryAgain(LoadFollows);
        });
    }

    private void SelectPublisher(int index)
    {
        current = follows[index];
        publisherName.text = current.name;
        publisherInfo.text = current.info;
        // A fansCount of 12 shows "12粉丝".
        fansCount.text = current.fansCount + "粉丝";
        OpenPage(1);
    }

    private void OpenPage(int page)
    {
        if (current == null)
        {
            return;
        }
        // Set before the request, so ShowItems reports the page that was asked for.
        pageIndex = page;
        string cpCode = current.code;
        // The server pages from 0.
        SmurfsHttpInterface.Instance.GetSubscribeItemList(cpCode, sortcol, maxItemCount, page - 1, jd =>
        {
            // A reply for a publisher no longer chosen is dropped.
            if (current == null || current.code != cpCode)
            {
                return;
            }
            List<SubscribeItemData> list = new List<SubscribeItemData>();
            JsonData data = JsonDataExt.ContainsKey(jd, "data") ? jd["data"] : null;
            JsonData content = data != null && JsonDataExt.ContainsKey(data, "content") ? data["content"] : null;
            for (int i = 0; content != null && i < content.Count; i++)
            {
                SubscribeItemData item = new SubscribeItemData();
                item.ParseJson(content[i]);
                list.Add(item);
            }
            // totalPages falls back to 1 when "data" or the key is missing.
            ShowItems(list, data == null ? 1 : data.GetValue("totalPages", 1));
        });
    }

    private void ShowItems(List<SubscribeItemData> list, int totalPages)
    {
        for (int i = 0; i < items.Count; i++)
        {
            Destroy(items[i]);
        }
        items.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            GameObject go = Instantiate(itemPrefab, itemRoot, false);
            go.SetActive(true);
            go.GetComponent<SubscribeItemManager>().UpdateItemData(list[i]);
            items.Add(go);
        }
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.INIT_PAGESLIDER_EVENT, new PageSliderInitData(totalPages, pageIndex, OpenPage, false));
    }
}
