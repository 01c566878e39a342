/*
 * Each time the page is entered it asks the server for recommended publishers, parses the answer
 * into ReciveRecommendList and rebuilds one card per entry under itemRoot. A waiting indicator is
 * shown until the answer or an error arrives. On error the list and the cards from the previous
 * visit stay as they were.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using RallaLia;
using RallaLia.UI;
using RallaLia.Data;
using Mivetix.Seldador;

/// <summary>
/// 推荐发布者 (RecommendPublisherPage, opened from the subscriptions): the recommend page of
/// publishers as RecommendItemManager cards, each followed or not. The cards keep
/// ReciveRecommendList in step when they follow or unfollow.
/// </summary>
public class RecommendPage : UITransitionView
{
    public static RecommendPage Instance;

    public static BaseContext Context = new BaseContext(AutoResourceDefine.RecommendPublisherPage);

    /// <summary>
    /// 推荐发布者的推荐页
    /// </summary>
    public string pageCode = "rec_publisher";

    public Transform itemRoot;
    public GameObject itemPrefab;       //发布者卡片: RecommendItemManager

    public List<SubscribeData> ReciveRecommendList = new List<SubscribeData>();

    private List<GameObject> items = new List<GameObject>();

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        // Only clears when it still refers to this page, so destroying an older copy does not drop
        // a newer one.
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        // Without user info the request is sent with uid 0.
        long uid = PluginDataManager.GetInstance().userInfo == null ? 0 : PluginDataManager.GetInstance().userInfo.mwid;
        int stamp = GlobalUI.ShowWaiting();
        SmurfsHttpInterface.Instance.GetRecommendSubScribeList(uid, pageCode, jd =>
        {
            GlobalUI.HideWaiting(stamp);
            ReciveRecommendList.Clear();
            // A missing "data" or "content" gives an empty list, which still removes the old
            // cards.
            JsonData data = JsonDataExt.ContainsKey(jd, "data") ? jd["data"] : null;
            JsonData content = data != null && JsonDataExt.ContainsKey(data, "content") ? data["content"] : null;
            for (int i = 0; content != null && i < content.Count; i++)
            {
                SubscribeData cp = new SubscribeData();
                cp.ParseJson(content[i]);
                ReciveRecommendList.Add(cp);
            }
            // Old cards go first, so re-entering never duplicates them.
            for (int i = 0; i < items.Count; i++)
            {
                Destroy(items[i]);
            }
            items.Clear();
            for (int i = 0; i < ReciveRecommendList.Count; i++)
            {
                GameObject go = Instantiate(itemPrefab, itemRoot, false);
                // The copy takes the prefab's active state, so it is switched on explicitly.
                go.SetActive(true);
                go.GetComponent<RecommendItemManager>().UpdateItemData(ReciveRecommendList[i]);
                items.Add(go);
            }
        }, error =>
        {
            GlobalUI.HideWaiting(stamp);
        });
    }
}
