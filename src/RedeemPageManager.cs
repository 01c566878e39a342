/*
 * Shows the user's coupons as a paged list of four rows. Awake makes the row objects and requests
 * page 1. Each request shows a waiting indicator and fetches one page from CouponModel; the
 * callback turns the coupons into RedeemData and fills the rows. A page slider driven by
 * notifications calls SetPageInfo with a new page number. Entering a redeem code shows the
 * take-off-phone tip, opens the plugin's input after 3 seconds, and reloads the current page once
 * the exchange result arrives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Linq;
using UnityEngine.EventSystems;
using CustomEvent;
using RallaLia.UI;

public class RedeemPageManager : UITransitionView , ISlideHandler {


    /// <summary>
    /// Page size used both for the server request and for the number of row objects.
    /// </summary>
    const int perPageNum = 4;     //pre page ,item num 
    int  TotaCodeNum =0;    //data item num 
    /// <summary>
    /// local data code item num
    /// </summary>
    protected static int LocalTatalItemNum = 0;
    public GridLayoutGroup RedeemItem_content;
    public GameObject RedeemItem_Prefab;

    //the index of showing page
    int pageIndex=1;
    //the index of first page
    int pageFirst=1;
    //size number
    int pageSize = 1;
    public GameObject NullItemTips;

    /// <summary>
    /// Rebuilt from the fetched coupons on each response and passed to UpdateItems.
    /// </summary>
    public List<RedeemData> RedeemCodeList = new List<RedeemData>();



    /// <summary>
    /// Only rows created by CreatItems are held here, and UpdateItems fills rows only from this
    /// list.
    /// </summary>
    List<GameObject> Items = new List<GameObject>();


    void Awake()
    {
        CreatItems();
        RequestItems(pageIndex);
    }

    //create page item
    public void CreatItems()
    {
        
        // If the grid already has exactly four children, no rows are added. Any other count,
        // including zero, adds four more.
        int childNumTmp = RedeemItem_content.GetComponent<GridLayoutGroup>().transform.childCount;

        if (childNumTmp == perPageNum) return;
        //slider page item 
        for (int i = 0; i < perPageNum; i++)
        {
            var tmpRedeemItem = RallaLia.UI.UITools.AddChild(RedeemItem_content.gameObject, RedeemItem_Prefab);
            var tmpDetailI = tmpRedeemItem.GetComponent<RedeemItemManager>();
            // Rows start hidden and become visible only when UpdateItems gives them data.
            tmpRedeemItem.SetActive(false);
            Items.Add(tmpRedeemItem);
        }
    }


    public RedeemPageManager()
    {

    }

    public void RequestItems(int index)
    {
        // Runs the getRedeemData coroutine through the Task wrapper.
        Task mTask = new Task(getRedeemData(index), false, true);
    }


   
    public List<CouponData> ItemdataList = new List<CouponData>();

    public void ExchangeRedeemData(PageListData listData)
    {
        // The total page count is kept for the slider set-up in UpdateItems and OnResume.
        pageSize = listData.TotalPages;
        ItemdataList.Clear();        
        RedeemCodeList.Clear();
        // An empty page shows the no-items tip and returns before any rows are updated.
        if (listData.ListData.Count < 1)
        {
            NullItemTips.SetActive(true);
            return;
        } else
        {
            for (int i = 0; i < listData.ListData.Count;i++ )
            {
                var tmpCoupon = listData.ListData[i] as CouponData;
                ItemdataList.Add(tmpCoupon);
            }
            for (int i = 0; i < ItemdataList.Count;i++ )
            {
                var tmpRedeem = new RedeemData();
                tmpRedeem.CodeName = ItemdataList[i].CouponName;
                // The coupon code goes into MediaId, which each row later uses to look up the
                // coupon.
                tmpRedeem.MediaId = ItemdataList[i].CouponCode;
                tmpRedeem.codeSource = ItemdataList[i].CouponSource;
                tmpRedeem.redeem_code = ItemdataList[i].RedeemCode;
                tmpRedeem.IsLive = ItemdataList[i].IsLive;
                tmpRedeem.LiveStatus = ItemdataList[i].LiveStatus;
                tmpRedeem.buyTime = ItemdataList[i].CreateTime;
                tmpRedeem.CodePrice = ItemdataList[i].Price;
                // CouponStatus becomes Isused, which decides whether a row shows its new-item
                // marker.
                tmpRedeem.Isused = ItemdataList[i].CouponStatus;
                RedeemCodeList.Add(tmpRedeem);
            }

            UpdateItems(RedeemCodeList);
            NullItemTips.SetActive(false);
        }
    }


    private IEnumerator getRedeemData(int index)
    {
        // Page numbers start at 1, so anything lower is ignored.
        if (index < 1)
        {
            yield break;
        }
        else
        {
            // The stamp identifies this waiting indicator, so the response callback hides the
            // right one.
            int stamp = GlobalUI.ShowWaiting();
            RedeemCodeList.Clear();
            // The server pages are zero-based, so page 1 is requested as 0, four items per page.
            CouponModel.Instance.GetMyCouponList(index-1, perPageNum, (listData) =>
            {
                 ExchangeRedeemData(listData);
        GlobalUI.HideWaiting(stamp);
            });
            Debug.Log("index==>" + index + "----------------perPageNum====>" + perPageNum);
        }
    }

    /// <summary>
    /// update page item
    /// </summary>
    /// <param name="list"> data item</param>
    protected void UpdateItems(List<RedeemData> list)
    {

        // The slider is set up only while on the first page and only when this view is not in the
        // background, with the total pages, the current page and SetPageInfo as its callback.
        if (pageIndex == 1)
        {

            Debug.Log("二松调用处pageSize===>" + pageSize);
            if (!InBackground)
            {
                NotificationCenter.GetInstance().PostNotification(NotificationDefine.INIT_PAGESLIDER_EVENT, new PageSliderInitData(pageSize, pageIndex, SetPageInfo));
            }
            
        }


        for (int i = 0; i < Items.Count; i++)
        {
            // Extra rows are hidden. For example, with three records rows 0 to 2 are filled and
            // row 3 is hidden.
            if (i < list.Count)
            {
                RedeemItemManager iteml = Items[i].GetComponent<RedeemItemManager>();
                iteml.gameObject.SetActive(true);
                iteml.UpdateItemData(list[i]);
            }
            else
            {
                Items[i].gameObject.SetActive(false);
            }
        }   
    }


    /// <summary>
    /// 输入兑换码 刷新当前界面5
    /// </summary>
    public void InputRedeemCode()
    {
        // The observer removes itself in RefreshItem, so each code entry triggers one reload.
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.EXCHANGE_CODE_RESULT, RefreshItem);
        StartCoroutine(WaitSecond());

    }

    void RefreshItem(object x)
    {
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.EXCHANGE_CODE_RESULT, RefreshItem);
        // Reloads the page that was showing, so a newly redeemed coupon appears there.
        RequestItems(pageIndex);
    }

    IEnumerator WaitSecond()
    {
        // Pay_BuyTipType maps to the take-off-phone tip in PayMeidaWarningView, shown for 3 before
        // the input opens.
        Singleton<PayMediaWarningManager>.Instance.CheckPaycallBack(showType.Pay_BuyTipType, string.Empty, 3);
        yield return new WaitForSeconds(3);
        PluginInterface.SendMessageToPlugin("input_redeem_Code", string.Empty, string.Empty);
    }

    /// <summary>
    /// set Page Info
    /// </summary>
    public void SetPageInfo(int index)
    {
       
            // Stored before the request so UpdateItems can tell whether the first page is being
            // shown.
            pageIndex = index;
            RequestItems(index);

    }
    public override void OnEnter(RallaLia.UI.BaseContext context)
    {
        base.OnEnter(context);
        // Tells listeners the redeem-code page is active; OnExit sends false.
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_REDEEMCODE_TOGGLE, true);
    }

    public override void OnExit(RallaLia.UI.BaseContext context)
    {
        base.OnExit(context);

        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_REDEEMCODE_TOGGLE, false);

    }

    public override void OnPause(RallaLia.UI.BaseContext context)
    {
        base.OnPause(context);
       // Resets the slider with zero pages and no callback while paused; OnResume restores it from
       // the stored size and page.
       NotificationCenter.GetInstance().PostNotification(NotificationDefine.INIT_PAGESLIDER_EVENT, new PageSliderInitData(0, 0, null));

    }
    public override void OnResume(RallaLia.UI.BaseContext context)
    {
        base.OnResume(context);

        NotificationCenter.GetInstance().PostNotification(NotificationDefine.INIT_PAGESLIDER_EVENT, new PageSliderInitData(pageSize, pageIndex, SetPageInfo));

    }
    /// <summary>
    /// Left and right slides are passed on as slider notifications; other directions are ignored.
    /// </summary>
    public void OnSlide(UnityEngine.EventSystems.AxisEventData eventData)
    {
        //左右摇晃
        if (eventData.moveDir == MoveDirection.Left)
        {
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.PAGESLIDER_Left_EVENT, null);


        }
        else if (eventData.moveDir == MoveDirection.Right)
        {

            NotificationCenter.GetInstance().PostNotification(NotificationDefine.PAGESLIDER_RIGHT_EVENT, null);
        }

    }
}
