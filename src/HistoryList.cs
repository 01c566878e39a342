/*
 * Builds a scrolling list of search-history entries and pages through it. SetData stores the
 * strings, and RefreshList clears the old items, then clones classItem under this transform once
 * per string, giving each SearchHistoryItem its text and the m_SearchAction callback. In
 * SingleToggle mode, the item Toggles are joined into one ToggleGroup on this object. The page
 * buttons, wired in Awake, call UpItem and DownItem, which move an index one item at a time within
 * a five-item window and map it to the scroll position. Update shows both buttons only while
 * m_SrollRect needs vertical scrolling, though paging moves m_ScrollRect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RallaLia;
using DG.Tweening;

//历史列表
public class HistoryList :MonoBehaviour
{
    //历史列表滑动的Item
    public GameObject classItem;
    //列表Item选择模式
    public SelectionType sType;
    //多项选择Toggle
    private ToggleGroup toggleGroup;
    //搜索历史上一页
    public Button PrePageBtn;
    //搜索历史下一页
    public Button NextPageBtn;
    //搜索滚动条
    public VRScrollRect m_ScrollRect;
    //执行搜索委托
    public Action<string> m_SearchAction;

    //历史搜索数据
    private List<string> m_HistoryData=new List<string>();

    //历史搜索Item
    private List<GameObject> listItems =new List<GameObject>();
     //滑动条滑动
     public VRScrollRect m_SrollRect;

    /// <summary>
    /// Index of the first visible item step, where 0 means the top of the list.
    /// </summary>
    private int mNowSliderPos = 0;
    //Item当前位置
    private int nowSliderPos
    {
        set
        {
            // Negative values are dropped, so a step up from index 0 leaves the stored index at 0.
            if (listItems != null && value >= 0)
            {
                mNowSliderPos = value;
            }
        }
        get
        {
            return mNowSliderPos;
        }
    }

    private int specialIndex = -1;
    //Item数
    public int ItemCount
    {
        get
        {
            if(listItems != null)
            {
                return listItems.Count;
            }
            return 0;
        }
    }
   
    void Update()
    {
        // The two buttons are always shown or hidden together, once per frame.
        if (m_SrollRect.vScrollingNeeded)
        {
            PrePageBtn.gameObject.SetActive(true);
            NextPageBtn.gameObject.SetActive(true);
        }
        else
        {
            PrePageBtn.gameObject.SetActive(false);
            NextPageBtn.gameObject.SetActive(false);
        }
    }


    void Awake()
    {
        //搜索历史上一页
        PrePageBtn.onClick.AddListener(UpItem);
        //搜索历史下一页
        NextPageBtn.onClick.AddListener(DownItem);
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    ///<param name="_data">历史搜索的内容</param>
    public void SetData(List<string> _data)
    {
        // A null list keeps the current data and items, while an empty list clears every item.
        if (_data == null)
        {
            return;
        }
        m_HistoryData = _data;
        RefreshList();
    }
    
    /// <summary>
    /// 刷新数据显示
    /// </summary>
    void RefreshList()
    {
        // Old items are removed first, so each call leaves one item per string.
        DestroyAll();
        if (m_HistoryData != null)
        {
            int index = 0;
            int length = m_HistoryData.Count;
            if (classItem != null)
            {
                for (index = 0; index < length; index++)
                {
                    GameObject go = Instantiate(classItem, transform, false) as GameObject;
                    // The clone is activated before mData is set, so its Awake has already read
                    // its font size and RectTransform.
                    go.SetActive(true);
                    if (go != null)
                    {
                        SearchHistoryItem history = go.GetComponent<SearchHistoryItem>();
                        history.mData = m_HistoryData[index];
                        // Each item keeps the delegate assigned at this moment, so later changes
                        // to m_SearchAction reach items only after another refresh.
                        history.onTrigger = m_SearchAction;
                    }
                    listItems.Add(go);
                }
            }
            switch (sType)
            {
                case SelectionType.None:
                    break;
                case SelectionType.SingleToggle:
                    // An existing ToggleGroup on this object is reused instead of adding a second
                    // one.
                    toggleGroup = GetComponent<ToggleGroup>();
                    if (toggleGroup == null)
                    {
                        toggleGroup = gameObject.AddComponent<ToggleGroup>();
                    }
                    for (int i = 0; i < listItems.Count; i++)
                    {
                        // Items without a Toggle are left ungrouped.
                        if (listItems[i].GetComponent<Toggle>() != null)
                        {
                            listItems[i].GetComponent<Toggle>().group = toggleGroup;
                        }
                    }
                    break;
                case SelectionType.MultiselectToggle:
                    break;
                case SelectionType.Button:
                    break;
            }
        }
    }
    /// <summary>
    /// 根据Index得到对应的Item
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public GameObject GetItemByIndex(int index)
    {
        // An index at or past the item count returns null.
        if (listItems.Count <= index)
        {
            return null;
        }
        else
        {
            return listItems[index];
        }
    }

    //销毁已经存在的Item
    void DestroyAll()
    {
        // With a template, each item is detached before Destroy, because Unity destroys objects
        // only at the end of the frame and the item would otherwise stay in the layout until then.
        if (classItem != null)
        {
            for (int i = 0, iMax = listItems.Count; i < iMax; ++i)
            {
                if (listItems[i] != null)
			    {
				    listItems[i].transform.SetParent(null);
			    }
			   Destroy(listItems[i]);
            }
            listItems.Clear();
        }
        else
        {
            // Without a template, the items are kept and only their IData data is cleared, so
            // listItems is not emptied.
            for (int i = 0, iMax = listItems.Count; i < iMax; ++i)
            {
                if (listItems[i] != null)
                {
                    listItems[i].GetComponent<IData>().data = null;

                }
            }
        }
    }
    /// <summary>
    /// 向下滑动
    /// </summary>
    public void DownItem()
    {
        // Five items fit in the view, so lists of five or fewer don't page.
        int MaxCount = 5;
        if (listItems.Count <= MaxCount)
        {
            return;
        }
        else
        {
            int pos = nowSliderPos + 1;
            // With 8 items there are 3 steps: from index 0, pos 1 scrolls to 1 - 1/3 ≈ 0.667, and
            // pos 3 scrolls to 0, the bottom.
            if (pos <= listItems.Count - MaxCount && pos > 0)
            {

                // The scroll position is tweened there over 0.3 seconds.
                DOTween.To(() => this.m_ScrollRect.verticalNormalizedPosition, x => this.m_ScrollRect.verticalNormalizedPosition = x, 1f - (float)pos / (float)(listItems.Count - MaxCount), 0.3f);

            }
            else
            {
                // Past the last step the index is held at the end and the position is set without a tween.
                pos = Mathf.Clamp(pos, 0, listItems.Count - MaxCount);
                this.m_ScrollRect.verticalNormalizedPosition = 1f - (float)pos / (float)(listItems.Count - MaxCount);
            }
            nowSliderPos = pos;
        }
    }
    /// <summary>
    /// 向上滑动
    /// </summary>
    public void UpItem()
    {
        int MaxCount = 5;
        if (listItems.Count <= MaxCount)
        {
            return;
        }
        else
        {
            // With 8 items, stepping up from index 3 gives pos 2, which scrolls to 1 - 2/3 ≈
            // 0.333.
            int pos = nowSliderPos - 1;
            if (pos >= 0 && pos < listItems.Count - MaxCount)
            {
                DOTween.To(() => this.m_ScrollRect.verticalNormalizedPosition, x => this.m_ScrollRect.verticalNormalizedPosition = x, 1f - (float)pos / (float)(listItems.Count - MaxCount), 0.3f);
               
            }
            else
            {
                this.m_ScrollRect.verticalNormalizedPosition = 1f - (float)pos / (float)(listItems.Count - MaxCount);
            }
            nowSliderPos = pos;
        }
    }

    /// <summary>
    /// 标签类型
    /// </summary>
    public enum SelectionType
    {
        /// <summary>
        /// Only SingleToggle changes anything in RefreshList; the other values leave the items as
        /// created.
        /// </summary>
        None,//无实现
        SingleToggle,//单项选择标记
        MultiselectToggle,//多项选择标记
        Button//按钮标记
    }

}
