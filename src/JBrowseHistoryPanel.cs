/*
 * Runs the browse-history page. It requests the records from BrowsHistoryModel, binds them to a
 * paged SelectList and drives the page slider through notifications. The static SelectStatu flag,
 * together with the "HistorySelect" notification, tells every HistoryItem whether edit mode is on.
 * Deleting works like this: selected Ids are confirmed in a dialog and sent to DeleteCacheByIds.
 * On success the list is rebuilt locally by RemoveList and rebound through HistoryCallBack without
 * a new request.
 */
using System.Collections.Generic;
using RallaLia.UI;
using CustomEvent;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using rallalia.module.view;
using cn.mivetix.moudle.youme.audio;
using Mivetix;
using Mivetix.DataLocalize;

public class JBrowseHistoryPanel: UITransitionView, ISlideHandler
{

    public GameObject EditorStatus;
    public GameObject SelectStatus;
    public SelectList HistoryList;
    public SelectWithDelete SWD;
    public Button EditorBtn;
    public GameObject NoCache;
    /// <summary>
    /// Read by every HistoryItem. Editor sets it to true; Awake and Chance set it to false.
    /// </summary>
    public static bool SelectStatu = false;
    private WData historyData;
    private int currentPage = 1;
    public LayoutGroup Group;

    void Awake()
    {
        // ChannelClick maps to Chance, which leaves edit mode.
        SWD.ConfirmClick += SelectConfirm;
        SWD.ChannelClick += Chance;
        SWD.SelectAllClick += SelectAll;
        SelectStatu = false;

        EditorBtn.onClick.AddListener(Editor);

        HistoryList.OnSelectValueChange += SelectValueChange;

        BrowsHistoryModel.Instance.GetBrowsHistory(0, 1000, HistoryCallBack);
    }

    /// <summary>
    /// Acts as a toggle. When every row is selected it clears the selection, otherwise it selects
    /// all rows; an empty list does nothing.
    /// </summary>
    private void SelectAll() {
        
        int total = HistoryList.ListData.Count;
        if (total == 0)
            return;
        int selected = HistoryList.GetSelectList().Count;
        if (total == selected)
        {
            HistoryList.ResetSelectList();
        }
        else {
            HistoryList.SelectAll();
        }
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_BROWSEHISTORY_TOGGLE, true);
   }

    public override void OnExit(BaseContext context)
    {
        // Saves the page under the bundle key that HistoryCallBack checks, so the next load can
        // reopen the same page.
        context.AddBundle("historyPage", LocalDataCache.GetInstance.currentHistoryPage);
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_BROWSEHISTORY_TOGGLE, false);
        base.OnExit(context);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_BROWSEHISTORY_TOGGLE,false);
        // While paused, the slider is reset to one page with no callback.
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.INIT_PAGESLIDER_EVENT, new PageSliderInitData(1,1, null, false));
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_BROWSEHISTORY_TOGGLE, true);
        // Re-requests the records and reinitialises the slider with the current totals;
        // HistoryCallBack posts the slider again when the data arrives.
        BrowsHistoryModel.Instance.GetBrowsHistory(0, 1000, HistoryCallBack);
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.INIT_PAGESLIDER_EVENT, new PageSliderInitData(HistoryList.TotalPage, currentPage,SetPageData,false));
    }

    void ShowNoCache()
    {
        if (HistoryList.ListData.Count == 0)
        {
            EditorStatus.SetActive(false);
            NoCache.SetActive(true);
        }
        else
        {
            EditorStatus.SetActive(true);
            NoCache.SetActive(false);
        }
    }

    void OnEnable()
    {
    }

    void HistoryCallBack(WData data, int page)
    {
        Group.enabled = true;
        HistoryList.SetListData(data);
        historyData = data;
        ResetEditorStatu();

        // The stored page is used once and popped; without it the list keeps its current page.
        if (ContextDefine.page_BrowseHistory.ExistBundle("historyPage"))
        {
            LocalDataCache.GetInstance.currentHistoryPage = (int)ContextDefine.page_BrowseHistory.GetBundle("historyPage");
            ContextDefine.page_BrowseHistory.PopBundle("historyPage");
        }
        else {
            LocalDataCache.GetInstance.currentHistoryPage = currentPage;
        }

        currentPage = LocalDataCache.GetInstance.currentHistoryPage <= HistoryList.TotalPage ? LocalDataCache.GetInstance.currentHistoryPage : HistoryList.TotalPage;
        HistoryList.ChangePage(currentPage);

        ShowNoCache();
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.INIT_PAGESLIDER_EVENT, 
            new PageSliderInitData(HistoryList.TotalPage, currentPage, SetPageData, false));
    }

    void ResetEditorStatu()
    {
        // Resets the counter to none selected. With 12 rows this shows "全选（0/12）" and disables
        // confirm. With 0 rows, 0 equals 0, so the deselect-all text is shown.
        SelectValueChange(0, HistoryList.ListData.Count);
        if (HistoryList.ListData.Count == 0)
        {
            SWD.EnableAllBtn(false);
        }
        else {
            SWD.EnableAllBtn(true);
        }
    }


    void SelectValueChange(int selected, int total)
    {
        if (selected == total)
        {
            SWD.SetSelectText("取消全选");
        }
        else {
            SWD.SetSelectText(string.Format("全选（{0}/{1}）", selected, total));
        }
        if (selected > 0)
        {
            SWD.EnableConfirmBtn(true);
        }
        else {
            SWD.EnableConfirmBtn(false);
        }
    }


    /// <summary>
    /// An empty cancel callback, created on first use and then reused.
    /// </summary>
    static FunCanleAndConfirm yn;
    void SelectConfirm()
    {
        List<WData> selectlist = HistoryList.GetSelectList(); //删除列表
        if (selectlist.Count == 0)
            return;
        List<string> ids = new List<string>();
        for (int i=0;i<selectlist.Count;i++)
        {
            BrowsHistoryData data = selectlist[i] as BrowsHistoryData;
            ids.Add(data.Id.ToString());
        }

        PayMediaWarningManager.Instance.ConfirmAndCancleShow(showType.NullTopLayer, "确定要移除选中视频吗？", () =>
        {
            // If the deletion fails, the list and edit mode stay as they are.
            BrowsHistoryModel.Instance.DeleteCacheByIds(ids, (bool isSuccess, string data) =>
            {
                if (isSuccess) {
                    historyData = RemoveList(ids);
                    Chance();
                    HistoryCallBack(historyData, LocalDataCache.GetInstance.currentHistoryPage);
                }
            });
        }, yn ?? (yn = () => { }));
    }

    /// <summary>
    /// 手动移除列表
    /// </summary>
    /// <param name="ids">要移除的记录id</param>
    /// <returns></returns>
    WData RemoveList(List<string> ids) {
        // Keeps, in their original order, the records whose Id string is not in ids.
        WData data = new WData();
        for (int i = 0; i < historyData.Count; i++)
        {
            BrowsHistoryData mdata =historyData[i] as BrowsHistoryData;
            string id = mdata.Id.ToString();
            if (!ids.Contains(id))
            {
                data.AddWData(mdata);
            }
        }
        return data;
    }

    void Editor()
    {
        EditorStatus.SetActive(false);
        SelectStatus.SetActive(true);

        ResetEditorStatu();
        // Broadcasts the mode to the items before setting the static flag.
        NotificationCenter.GetInstance().PostNotification("HistorySelect".GetHashCode(), "selecting");
        JBrowseHistoryPanel.SelectStatu = true;
    }

    /// <summary>
    /// The callback the slider calls with the chosen page; it keeps the list, the cache and
    /// currentPage in step.
    /// </summary>
    void SetPageData(int page)
    {
        HistoryList.ChangePage(page);
        LocalDataCache.GetInstance.currentHistoryPage = page;
        currentPage = page;
    }

    void Chance()
	{

		EditorStatus.SetActive(true);
		SelectStatus.SetActive(false);

        // Clears every selection before leaving edit mode.
        HistoryList.ResetSelectList();

        JBrowseHistoryPanel.SelectStatu = false;
        NotificationCenter.GetInstance().PostNotification("HistorySelect".GetHashCode(), "normal");

    }

    public void OnSlide(AxisEventData eventData)
    {

        // Only left and right moves are forwarded; up and down are ignored.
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
