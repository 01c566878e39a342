/*
 * Fills a tag bar from a list of shop-window entries through a ListDataRenderer and turns a tag
 * click into opening that entry's level-one panel through the main view's panel manager. Pointer
 * enter grows the grid to show all rows and brightens the item backgrounds; pointer exit shrinks
 * it to one cell height and moves the active tag into the first three positions. Open has to run
 * first, since those resize steps use the renderer and the counts it stores.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using RallaLia.UI;
using Mivetix.VRStoreSDK;
using RallaLia.Logger;

public class TopTagBar : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{

    /// <summary>
    /// 和ViewHolder交互用
    /// </summary>
    [HideInInspector]
    public MainView mainView;
    /// <summary>
    /// 业务数据
    /// </summary>
    public WData TData { get; set; }

    /// <summary>
    /// 被选中的ToptagItemData
    /// </summary>
    public WData SelectedItemData { get; set; }

    public GridLayoutGroup gridLayoutGroup;

    private bool isHomeTagBar;
    private bool haveMoreToggles = false;
    private int cellsCount = 0;
    private ListDataRenderer dataRender;
    private int maxItemCount = 3;

    #region 业务逻辑相关的实现
    /// <summary>
    /// 数据绑定，被HomeTagBar代码调用
    /// </summary>
    /// <param name="data"></param>
    public void Open(WData data,bool isHome,bool isRecover = false)
    {
        // More toggles exist when the item count exceeds the grid's constraint count, and only
        // then do pointer enter and exit resize the bar. On recovery the saved active tag from
        // mainView.recoverData is switched on and kept as selected; otherwise the first item's
        // toggle is switched on.
        TData = data;
        isHomeTagBar = isHome;
        dataRender = GetComponentInChildren<ListDataRenderer>();
        if (data != null && dataRender != null && data.Count > 0)
        {
            cellsCount = data.Count;
            if (data.Count > gridLayoutGroup.constraintCount)
            {
                haveMoreToggles = true;
            }
            else
            {
                haveMoreToggles = false; 
            }
            if (isRecover)
            {
                dataRender.SetListData(data);
                dataRender.SetItemToggleOn(mainView.recoverData.activatedToptag);
                dataRender.SetItemEvent(ProcessItemEvent);
                SelectedItemData = mainView.recoverData.activatedToptag;
            }
            else
            {
                dataRender.SetListData(data);
                dataRender.SetItemEvent(ProcessItemEvent);
                dataRender.GetItemByIndex(0).GetComponent<Toggle>().isOn = true;
            }
        }
        else
        {
            // Reached both when the renderer is missing and when the data is null or empty.
            Debug.LogError("TopTagBar下没有ListDataRender！");
        }
    }

    /// <summary>
    /// Each item's onTrigger is replaced, not added to, so an item holds one handler. A click opens
    /// the level-one panel only after the network status check, and a null entry changes nothing.
    /// </summary>
    private void ProcessItemEvent(GameObject o)
    {
        // 避免滚动遮罩的问题
        o.gameObject.GetComponent<TopTagItem>().SetBackground();
        o.GetComponent<TopTagItem>().onTrigger = delegate (ShopWindowData d)
           {
               NetTools.DoWithDetecteNetStatus(() =>
               {
                   if (d != null)
                   {
                       SelectedItemData = d;
                       mainView.panelsManager.OpenOneLevelPanel(d.GetLinkCode(), d.stype);
                   }
                   else
                   {
                       Debug.LogError("TopTagBar ChannelData is null!");
                   }
               });
           };
    }

    /// <summary>
    /// Clears the rendered list and turns off resizing, so later pointer events leave the bar's
    /// size alone.
    /// </summary>
    public void SetEmpty()
    {
        TData =null;
        haveMoreToggles = false;
        if (dataRender != null)
        {
            dataRender.SetListData((WData)null);
        }
    }

    /// <summary>
    /// Collapsing sets the grid height to one cell height and moves any active toggle whose sibling
    /// index lies beyond the first maxItemCount slots to index 2, keeping the chosen tag visible.
    /// Backgrounds are redone after the frame, once the layout has moved the items.
    /// </summary>
    private void OpenMoreToggle(bool isOn)
    {
        if (!isOn) //小面板
        {
            if (haveMoreToggles)
            {
                var size = gridLayoutGroup.GetComponent<RectTransform>().sizeDelta;
                gridLayoutGroup.GetComponent<RectTransform>().sizeDelta = new Vector2(size.x, gridLayoutGroup.cellSize.y);

                var tmp = dataRender.GetComponent<ToggleGroup>().ActiveToggles();
                foreach (var item in tmp)
                {
                    if (item.transform.GetSiblingIndex() > maxItemCount - 1)
                    {
                        item.transform.SetSiblingIndex(2);
                    }
                }
                StartCoroutine(ProcessBackgroundAfterFrame());
                BurnAllItemBackground(false);
            }
        }
        else
        {
            if (haveMoreToggles)
            {
                var size = gridLayoutGroup.GetComponent<RectTransform>().sizeDelta;
                // Expanding sets the height to whole rows: with cell height 40, spacing 10, 7
                // items and constraint count 3, CeilToInt(7/3) gives 3 rows and 50*3-10 = 140, as
                // the last row has no spacing below it.
                gridLayoutGroup.GetComponent<RectTransform>().sizeDelta = new Vector2(size.x, (gridLayoutGroup.cellSize.y+ gridLayoutGroup.spacing.y) * Mathf.CeilToInt(1f*cellsCount / gridLayoutGroup.constraintCount) - gridLayoutGroup.spacing.y);
                BurnAllItemBackground(true);
            }
        }
        // Turning the RectMask2D off and on makes it apply its clipping again to the resized area.
        gridLayoutGroup.GetComponent<RectMask2D>().enabled = false;
        gridLayoutGroup.GetComponent<RectMask2D>().enabled = true;
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        OpenMoreToggle(true);
         
    }

    private void BurnAllItemBackground(bool isBurn)
    {
        foreach (var item in gridLayoutGroup.transform.GetChildren())
        {
            var closeColor = item.GetComponent<Toggle>().colors;
            // Normal colour is black at alpha 0.7 while expanded and 0.4 while collapsed.
            closeColor.normalColor = new Color(0, 0, 0, !isBurn ? 0.4f : 0.7f);
            item.GetComponent<Toggle>().colors = closeColor;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        OpenMoreToggle(false);
    }

    private IEnumerator ProcessBackgroundAfterFrame()
    {
        // Waits for the end of the frame so SetBackground runs after the reordered items have been
        // laid out.
        yield return new WaitForEndOfFrame();
        foreach (var item in gridLayoutGroup.transform.GetChildren())
        {
            item.gameObject.GetComponent<TopTagItem>().SetBackground();
        }
    }
    #endregion


}
