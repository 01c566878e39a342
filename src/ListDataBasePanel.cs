using UnityEngine;

/// <summary>
/// 一级页面的列表面板: shows panelData maxItemCount items a page in the child ListDataRenderer,
/// and drives the shared page slider through INIT_PAGESLIDER_EVENT.
/// </summary>
public class ListDataBasePanel : BasePanel
{
    /// <summary>
    /// 每页显示的最大数量
    /// </summary>
    public int maxItemCount = 6;

    /// <summary>
    /// The renderer on show. Found in Awake, before the double-roll panel clones it.
    /// </summary>
    protected ListDataRenderer dataRender;

    /// <summary>
    /// Set by InitData, at least 1, so the double-roll panel knows before Open whether it needs a
    /// second renderer.
    /// </summary>
    protected int pagesCount = 1;

    void Awake()
    {
        dataRender = GetComponentInChildren<ListDataRenderer>();
    }

    /// <summary>
    /// Null data (a content package that could not be had) is an empty list.
    /// </summary>
    public override BasePanel InitData(WData d)
    {
        panelData = d;
        // Round up so a partial last page counts, e.g. 13 items at 6 a page give 3 pages.
        pagesCount = Mathf.CeilToInt(((d == null ? 0 : d.Count) * 1.0f) / maxItemCount);
        pagesCount = pagesCount == 0 ? 1 : pagesCount;
        return this;
    }

    /// <summary>
    /// Starts again from no page shown, so a refresh fills the page even when it is the current
    /// one. A refresh keeps the slider's visibility as it is.
    /// </summary>
    public override void Open(int pageNum = 1, bool justRefresh = false)
    {
        Reset();
        if (panelData != null)
        {
            OpenPage(pageNum);
        }
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.INIT_PAGESLIDER_EVENT, new PageSliderInitData(pagesCount, pageNum, OpenPage, justRefresh));
    }

    protected override void Reset()
    {
        currentPageIndex = 0;
    }

    /// <summary>
    /// 打开某页. Pages are 1-based; out-of-range pages are ignored.
    /// </summary>
    protected virtual void OpenPage(int idx)
    {
        if (idx >= 1 && idx <= pagesCount)
        {
            currentPageIndex = idx;
            ShopWindowData tempData = new ShopWindowData();
            for (int i = (idx - 1) * maxItemCount; i < idx * maxItemCount && i < panelData.Count; i++)
            {
                tempData.AddWData(panelData[i]);
            }
            dataRender.SetListData(tempData);
        }
    }

    /// <summary>
    /// Shows the slider again at the page on show.
    /// </summary>
    public void RecoverPageSlider()
    {
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.INIT_PAGESLIDER_EVENT, new PageSliderInitData(pagesCount, CurrentPageNum, OpenPage, false));
    }

    /// <summary>
    /// One page hides the slider while another view covers this panel.
    /// </summary>
    public void PauseToHidePageSlider()
    {
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.INIT_PAGESLIDER_EVENT, new PageSliderInitData(1, 1, null, false));
    }
}
