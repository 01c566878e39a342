/*
 * Lists the downloads held by DownLoadManager nine per page in a grid of reusable item slots, with
 * an edit mode for selecting and deleting items and a free-storage readout. OnEnable snapshots the
 * manager's list into ReciveCacheList and computes the page count; RequestData then runs
 * GetcacheData, which slices the snapshot into Cachedatalist and hands it to AssignCacheItem to
 * fill the slots. Selection lives in each item's selected flag plus SelectNum and DeleteList,
 * which both this class and the item slots change; SetSelectNum must follow any change to keep the
 * label and delete button right.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using RallaLia.UI;
using System.Collections;
using System;

public class CacheMediaPageManager:UITransitionView
{
    /// <summary>
    /// Cached by GetInstence after the first FindObjectOfType lookup.
    /// </summary>
    public static CacheMediaPageManager instance;
    public const int PerPageNum = 9;
    protected int PageIndex = 1;
    /// <summary>
    /// Page count, not items per page.
    /// </summary>
    protected int PageSize;
    public int SelectNum;
    protected int MediaTotalNum;

    public Text SelectText;
    public bool isSelectAll = false;
    public bool isEdit = false;

    public Button EditBtn;
    public Button SelectAllBtn;
    public Button DeletBtn;
    public Button CancleBtn;
    protected float TatalStorage;
    protected float LeftStorage;
    public Text LeftStorage_text;
    public Slider slider;
    /// <summary>
    /// Items of the page being shown, rebuilt by GetcacheData.
    /// </summary>
    public List<DownloadData> Cachedatalist = new List<DownloadData>();
    /// <summary>
    /// Snapshot of all downloads, taken by GetTotalData; paging, select-all and cancel work on this
    /// list, not on the manager's.
    /// </summary>
    public List<DownloadData> ReciveCacheList = new List<DownloadData>();

    public GameObject EditObj;
    public GameObject NullTipObj;

    public GameObject CacheItemPrefab;
    public GridLayoutGroup CacheContent;

    /// <summary>
    /// Slot objects created by CreatItems; AssignCacheItem fills them in order.
    /// </summary>
    private List<GameObject> Items = new List<GameObject>();

    public List<DownloadData> DeleteList = new List<DownloadData>();
    string tips = "确定要删除吗？";
    public static CacheMediaPageManager GetInstence()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<CacheMediaPageManager>();
        }
        return instance;
    }
    void Awake()
    {
        
    }

    void OnEnable()
    {
        // Every enable adds another 9 slot objects to Items, but only the first 9 slots are
        // filled. Any slots beyond those stay hidden. The reload clears every selection, so the
        // delete list and count start empty too.
        PageIndex = 1;
        SelectNum = 0;
        DeleteList.Clear();
        GetTotalData();
        CreatItems();
        RequestData(PageIndex);
        SetStoreSpace();
    }
    /// <summary>
    /// Adds nine inactive slots under the grid; AssignCacheItem activates only as many as the page
    /// needs.
    /// </summary>
    void CreatItems()
    {
        for (int i = 0; i < PerPageNum; i++)
        {
            GameObject item = UITools.AddChild(CacheContent.gameObject, CacheItemPrefab);
            CacheMediaItemManager view = item.GetComponent<CacheMediaItemManager>();
            item.SetActive(false);
            Items.Add(item);
        }
    }
    public void GetTotalData()
    {
        ReciveCacheList.Clear();
        MediaTotalNum = DownLoadManager.Instance.GetDownloadingList().Count;
        // Ceiling division: 20 items gives 20 % 9 = 2 > 0, so 20 / 9 + 1 = 3 pages; 18 items gives
        // 2; 0 items gives 0.
        PageSize = (MediaTotalNum % PerPageNum) > 0 ? (MediaTotalNum / PerPageNum) + 1 : (MediaTotalNum / PerPageNum);
        Debug.Log(DownLoadManager.Instance.GetDownloadingList().Count + "<=====>" + MediaTotalNum);
        for (int i = 0; i < MediaTotalNum; i++)
        {
            DownloadData _data = DownLoadManager.Instance.GetDownloadingList().ListData[i] as DownloadData;
            // Selection flags are reset on each reload, in step with SelectNum being set to 0 by
            // the callers before this runs.
            _data.selected = false;
            ReciveCacheList.Add(_data);
        }

        SetSelectNum();
        // With nothing cached there is nothing to edit, so the edit button ignores taps and
        // raycasts.
        if (MediaTotalNum <= 0)
        {
            EditBtn.GetComponent<Button>().interactable = false;
            EditBtn.GetComponent<Image>().raycastTarget = false;
        }
        else
        {
            EditBtn.GetComponent<Button>().interactable = true;
            EditBtn.GetComponent<Image>().raycastTarget = true;
        }
    }
    public void RequestData(int index)
    {
        // The page is built by the GetcacheData coroutine, handed to a new Task; the Task
        // reference is not kept.
        Task task = new Task(GetcacheData(index));
    }
    IEnumerator GetcacheData(int index)
    {
        Cachedatalist.Clear();
        if (index < 1)
        {
            yield return 0;
        }
        if (ReciveCacheList.Count > 0)
        {
            // LastCount is how many items the last page holds: 5 items gives 5, 20 gives 20 % 9 =
            // 2, 18 gives 9 because a zero remainder means a full page.
            int LastCount;
            if (MediaTotalNum < PerPageNum)
            {
                LastCount = MediaTotalNum;
            }
            else
            { LastCount = MediaTotalNum % PerPageNum <= 0 ? PerPageNum : MediaTotalNum % PerPageNum; }
            int totalNum = 0;
            // Only the last page takes LastCount; e.g. page 3 of 20 items copies indexes 18 and
            // 19.
            if (PageSize == index)
            {
                totalNum = LastCount;
            }
            else
            { totalNum = PerPageNum;}
            // Page n covers indexes (n-1)*9 onward.
            for (int i = (index - 1) * PerPageNum; i < (index - 1) * PerPageNum + totalNum; i++)
            {
                Cachedatalist.Add(ReciveCacheList[i]);
            }
            NullTipObj.SetActive(false);
        }
        else
        {
            NullTipObj.SetActive(true);
        }
        // Also reached with an empty snapshot, passing an empty list, so every slot is hidden.
        AssignCacheItem(Cachedatalist);
    }
    protected void AssignCacheItem(List<DownloadData> list)
    {
        // On page 1 the page slider is told the page count and current page and given SetPageInfo
        // to call when the user changes page.
        if (PageIndex == 1)
        {
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.INIT_PAGESLIDER_EVENT, new PageSliderInitData(PageSize, PageIndex, SetPageInfo));
        }

        for (int i = 0; i < Items.Count; i++)
        {
            if (i < list.Count)
            {
                CacheMediaItemManager item = Items[i].GetComponent<CacheMediaItemManager>();
                item.gameObject.SetActive(true);
                item.UpdateItemData(list[i]);
                Debug.Log("Get 到的list PicUrl==》" + list[i].PicUrl);
                // In edit mode each slot's mark is restored from the item's selected flag, so
                // selections made on other pages or by select-all show after paging.
                if (isEdit)
                {
                    item.ShowSelectBtn(true);
                    if (list[i].selected)
                    {
                        item.SelectItem(true);
                    }
                    else
                    {
                        item.SelectItem(false); 
                    }
                    Debug.Log("+++++++" + list[i].selected);
                }
                else
                {
                    item.ShowSelectBtn(false);
                }
            }
            else
            { 
                Items[i].gameObject.SetActive(false);  
            }
        }
    }

    public void SetPageInfo(int index)
    {
        PageIndex = index;
        RequestData(PageIndex);
    }

    /// <summary>
    /// Redraws the current page so each slot shows its select button.
    /// </summary>
    public void OnEditBtnFun()
    {
        EditBtn.gameObject.SetActive(false);
        EditObj.SetActive(true);
        isEdit = true;
        RequestData(PageIndex);
    }

    /// <summary>
    /// Clears the selected flag on every snapshot item, not only the shown page, then redraws
    /// without select buttons.
    /// </summary>
    public void OnCanclebtnFun()
    {
        isEdit = false;
        isSelectAll = false;
        EditObj.SetActive(false);
        EditBtn.gameObject.SetActive(true);
        SelectNum = 0;
        SetSelectNum();
        for (int i = 0; i < ReciveCacheList.Count; i++)
        {
            ReciveCacheList[i].selected = false;
        }
        RequestData(PageIndex);
        DeleteList.Clear();
    }

    /// <summary>
    /// Deletion goes through a confirm dialog whose confirm action runs OnDeleteCallBack; with
    /// nothing selected the tap does nothing.
    /// </summary>
    public void OnDeleteBtnFun()
    {
        if (SelectNum > 0)
        {
            ToastViewManager.GetInstence().ShowTwoBtnDialog("删除提示", "确定要删除吗？", "确定", "取消", OnDeleteCallBack);
        }
    }

    public void OnDeleteCallBack()
    {
        // Items still downloading are paused before the manager deletes them.
        for (int i = 0; i < DeleteList.Count; i++)
        {
            if (DeleteList[i].DType == DownloadStatu.Loading)
            {
                DeleteList[i].Pause();
            }
        }
        DownLoadManager.Instance.DeleteListItem(DeleteList);
        SelectNum = 0;
        isSelectAll = false;
        // GetTotalData re-reads the manager's list, updating MediaTotalNum and PageSize, and its
        // SetSelectNum call, with SelectNum already 0, disables the delete button; e.g. with 10
        // items, deleting the only item on page 2 leaves 9 items and one page, so the clamp moves
        // PageIndex from 2 to 1.
        GetTotalData();
        // A delete that empties the last page shows the page before it.
        PageIndex = Mathf.Clamp(PageIndex, 1, Mathf.Max(PageSize, 1));
        RequestData(PageIndex);
        DeleteList.Clear();
        SetStoreSpace();
    }
    public void OnSelectAllBtnFun()
    {
        isSelectAll = !isSelectAll;
        Debug.Log("isSelectAll==>" + isSelectAll);
        if (isSelectAll)
        {
            // SelectNum jumps to the total, and DeleteList holds every item once, including those
            // already selected by hand.
            SelectNum = MediaTotalNum;
            DeleteList.Clear();
            for (int i = 0; i < ReciveCacheList.Count; i++)
            {
                DeleteList.Add(ReciveCacheList[i]);
                ReciveCacheList[i].selected = true;
            }
        }
        else
        {
            SelectNum = 0;
            DeleteList.Clear();
            for (int i = 0; i < ReciveCacheList.Count; i++)
            {
                ReciveCacheList[i].selected = false;
            }
        }
        SetSelectNum();
        RequestData(PageIndex);
    }

    /// <summary>
    /// Shows 全选 (selected/total) and enables delete only when something is selected; when every
    /// item is selected, e.g. 5 of 5, the label becomes 取消全选 and isSelectAll turns true so the next
    /// select-all tap clears the selection.
    /// </summary>
    public void SetSelectNum()////设置选中个数
    {
        SelectText.text = "全选 (" + SelectNum + "/" + MediaTotalNum + ")";
        Debug.Log(" SelectText.text==" + SelectText.text);
        if (MediaTotalNum != 0)
        {
            if (SelectNum == MediaTotalNum)
            {
                isSelectAll = true;
                SelectText.text = "取消全选";
            }

            else
            {
                isSelectAll = false;
            }
        }
        else
        {
            isSelectAll = false; 
        }
        if (SelectNum == 0)
        {
            DeletBtn.GetComponent<Button>().interactable = false;
            DeletBtn.GetComponent<Image>().raycastTarget = false;
        }
        else
        {
            DeletBtn.GetComponent<Button>().interactable = true;
            DeletBtn.GetComponent<Image>().raycastTarget = true;
        }
    }

    public void SetStoreSpace()////设置存储空间
    {
        // The plugin reports megabytes; dividing by 1024 gives gigabytes. At 1 GB or more the text
        // shows two decimals, e.g. 2560 MB reads 2.5G; below that the raw megabyte value is shown.
        float leftSpace = PluginInterface.getSDCardAvailableMBSize() / 1024f;
        if (leftSpace >= 1)
        {
            LeftStorage_text.text = "剩余存储空间：" + (Math.Round(leftSpace,2)) + "G";
        }
        else
        {
            LeftStorage_text.text = "剩余存储空间：" + PluginInterface.getSDCardAvailableMBSize() + "M";
        }
        slider.value = (PluginInterface.getSDCardAvailableMBSize() / PluginInterface.getSDCardTotalMBSize());
    }

    /// <summary>
    /// Entering the page posts ACTIVE_LOCALMEDIA_TOOGLE with true, and OnExit posts it with false.
    /// </summary>
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_LOCALMEDIA_TOOGLE,true);
    }
    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_LOCALMEDIA_TOOGLE,false);
    }
}
