/*
 * Paged, selectable list view over a WData collection. It slices the full data into pages of
 * PageItemCount items, hands the current slice to the renderer and tracks selection in each item's
 * selected flag. Selection changes go out through OnSelectValueChange as (selected, total) over
 * the whole list, not just the visible page. Select-all and clear update both the flags and the
 * renderer. m_currentPage is 1-based.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RallaLia.UI;

public class SelectList : MonoBehaviour
{
    /// <summary>
    /// Called directly without a null check, so it must be assigned before data is set or selection
    /// changes.
    /// </summary>
    public System.Action<int, int> OnSelectValueChange;
    public System.Action<int, int> OnPageValueChange;
    public int PageItemCount = 1;
    public ListDataRendererPelsavo Renderer;

    public RectTransform View;
    public RectTransform MaskRect;

    private int m_currentPage = 1;

    private WData m_listData;

    /// <summary>
    /// The slice for the current page, rebuilt on every page change.
    /// </summary>
    private WData m_initData = new WData();

    /// <summary>
    /// Count captured by SetListData; SetListData compares against it to spot a changed count on
    /// the same object.
    /// </summary>
    private int totalCount;

    public WData ListData
    {
        get
        {
            return m_listData;
        }
    }

    private void Start()
    {
        Renderer.UIEvent += ListDataEventHandler;
    }

    public int TotalPage
    {
        get
        {
            if (m_listData == null)
            {
                return 0;
            }
            // Example: 10 items at 9 per page gives ceil(1.11) = 2.
            return Mathf.CeilToInt((float)m_listData.Count / PageItemCount);
        }
    }

    void ListDataEventHandler(string eventType, ListUEventData eventData)
    {
        if (eventType == UEventType.SELECTED)
        {
            // Recounts selection across the whole list on each SELECTED event.
            OnSelectValueChange(GetSelectList().Count, m_listData.Count);
        }
    }

    public void SelectAll()
    {
        if (m_listData.Count == 0)
        {
            return;
        }

        for (int i = 0; i < m_listData.Count;i ++)
        {
            WData item = m_listData[i];
            item.selected = true;
         
        }

        Renderer.SelectAll();
        OnSelectValueChange(m_listData.Count, m_listData.Count);
    }

    public bool IsSelectAll()
    {
        int selectCount = GetSelectList().Count;
        // An empty list counts as all selected, since 0 equals 0.
        if (selectCount == m_listData.Count)
        {
            return true;
        }
        return false;
    }

    public List<WData> GetSelectList()
    {
        List <WData> ret = new List<WData>();
        for (int i = 0; i < m_listData.Count;i++ )
        {
            WData item = m_listData[i];
            if (item.selected)
            {
                ret.Add(m_listData[i]);
            }
        }
        return ret;
    }

    public void ResetSelectList()
    {
        for (int i = 0; i < m_listData.Count; i++)
        {
            WData item = m_listData[i];
            item.selected = false;
        }
        Renderer.UnSelectAll();
        OnSelectValueChange(0,m_listData.Count);
    }

    public void Reset()
    {
        ChangePage(1);
    }

    public void SetListData(WData list)
    {
        // The same object with an unchanged count is skipped. The same object whose count changed
        // is rendered again. The page is not reset here; callers call Reset first.
        if (m_listData == list && m_listData.Count == totalCount)
        {
            return;
        }

        totalCount = list.Count;
        m_listData = list;
        m_initData = new WData();
        OnSelectValueChange(0, m_listData.Count);
        Renderer.setData(GetDataByPage());
        ShowItems();
    }

    private WData GetDataByPage()
    {
        // Example: page 2 with 9 per page over 13 items gives start 9 and end 18, capped to 13, so
        // size is 4. A start beyond the data leaves the slice empty.
        int start = (m_currentPage - 1) * PageItemCount;
        int end = m_currentPage * PageItemCount;
        end = end <= m_listData.Count ? end : m_listData.Count;       
        int size = end - start;
        m_initData = new WData();
        if (size > 0)
        {
            m_initData.ListData.AddRange(m_listData.ListData.GetRange(start, size));
        }
        return m_initData;
    }

    public void ChangePage(int page)
    {
        // A repeat page is not rendered again, which is why new data relies on SetListData for
        // rendering.
        if (m_currentPage == page || page < 1)
        {
            return;
        }
        m_currentPage = page;
        Renderer.setData(GetDataByPage());
        ShowItems();
    }

    private void ShowItems()
    {
        List<GameObject> items = Renderer.ItemList;
        int start = (m_currentPage - 1) * PageItemCount;
        int end = m_currentPage * PageItemCount;
        end = end <= totalCount ? end : totalCount;
        // Every renderer item must carry an IListItemShow component; each one is marked visible.
        for (int i = 0; i < items.Count; i ++)
        {
            GameObject item = items[i];
            IListItemShow showHide = item.GetComponent<IListItemShow>();
            showHide.Show = true;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
