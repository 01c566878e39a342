/*
 * Fills one shop-window tile from a ShopWindowData and manages the decorations on it. Assigning
 * data sets the picture and scrolling name, creates the ItemMark hover overlay once and passes it
 * the same data, rebuilds the pay tags, switches the live-status tag on for ShowPlace entries, and
 * fills the item-count text. Pointer enter and exit scroll the name, toggle the selection
 * background and forward to the overlay; disabling the tile resets that hover state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MovieItem : BaseDataItem, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject selectedBg;
    public GameObject itemMarkPrefab;
    public GameObject ExclusiveTagPrefab;       //专享标签

    public GameObject needPayTagPrefab;         //付费标签
    public GameObject isOnLiveTagPrefab;         //直播状态标签

    /// <summary>
    /// itemMark and isOnliveTag are created on first need and reused across later data assignments,
    /// whereas payTags are destroyed and recreated every time data is set.
    /// </summary>
    private GameObject itemMark;
    private GameObject isOnliveTag;
    private List<GameObject> payTags = new List<GameObject>();

    public Transform leftTagsRoot;          //左上角标签挂点
    public Transform rightTagsRoot;          //右上角标签挂点


    public WebImage movieImage;
    public MaskScrollText movieName;

    public Text detailCount;            // 详情数目

    private ShopWindowData mData;

    public override WData data
    {
        get
        {
            return mData;
        }
        set
        {
            mData = value as ShopWindowData;
            if (mData != null)
            {
                movieImage.ImageUrl = mData.pic_url;
                movieName.RealText = mData.shop_window_name;

                if (itemMarkPrefab != null)
                {
                    if (itemMark == null)
                    {
                        // Parented to this tile without keeping world position, and made only
                        // once; later assignments just pass the new data to the same overlay.
                        itemMark = Instantiate(itemMarkPrefab, transform, false);
                    }
                    itemMark.GetComponent<ItemMark>().swData = mData;
                }
                // Old tags are removed before new ones are made, so tags never pile up. For
                // example, a CType with two entries gives exactly two tags under leftTagsRoot.
                foreach (GameObject oldTag in payTags)
                {
                    Destroy(oldTag);
                }
                payTags.Clear();
                if (mData.CType != null && mData.CType.Count > 0 && needPayTagPrefab != null)
                {
                    for (int i = 0; i < mData.CType.Count; i++)
                    {
                        GameObject vipTag = Instantiate(needPayTagPrefab, leftTagsRoot, false);

                        vipTag.GetComponent<VideoPayTag>().VideoCornerType = mData.CType[i];
                        payTags.Add(vipTag);
                    }
                }

                //演艺馆显示直播状态
                if (mData.stype == ShopWindowType.ShowPlace)
                {
                    if (isOnLiveTagPrefab != null)
                    {
                        if (isOnliveTag == null)
                        {
                            isOnliveTag = Instantiate(isOnLiveTagPrefab, rightTagsRoot, false);
                        }
                        // ShowPlace data is read as ShowData: a nonzero IsOnLiving gives "直播中" on
                        // green, and zero gives "未开播" on dark grey.
                        isOnliveTag.GetComponentInChildren<Text>().text = (mData as ShowData).IsOnLiving != 0 ? "直播中" : "未开播";
                        isOnliveTag.GetComponentInChildren<Image>().color = (mData as ShowData).IsOnLiving != 0 ? new Color(25.0f/255.0f, 225.0f/255.0f, 141.0f/255.0f) :new Color(0.2f, 0.2f, 0.2f);
                        isOnliveTag.SetActive(true);
                    } 
                }
                else if (isOnliveTag != null)
                {
                    // For every other type, an earlier-created live tag is hidden rather than
                    // destroyed.
                    isOnliveTag.SetActive(false);
                }

                //影片，电视剧，直播，演艺馆不显示个数
                if (mData.stype == ShopWindowType.Film || mData.stype == ShopWindowType.LiveRadio || mData.stype == ShopWindowType.Teleplay || mData.stype == ShopWindowType.ShowPlace || mData.stype == ShopWindowType.FootBall)
                {
                    if (detailCount != null)
                    {
                        detailCount.text = string.Empty;
                    }
                }
                else
                {
                    if (mData.DetailCount > 0)
                    {
                        detailCount.text = "共" + mData.DetailCount + "部";
                    }
                    else
                    {
                        detailCount.text = string.Empty;
                    }
                }
            }
            else
            {
                // Null data clears only the picture and name; existing pay tags, the live tag, the
                // overlay and the count text stay as they were.
                movieImage.ImageUrl = null;
                movieName.RealText = string.Empty;
            }
        }
    }

    public ShopWindowType videoType
    {
        get
        {
            if (mData != null)
            {
                // With no data, videoType reports Film.
                return mData.stype;
            }
            return ShopWindowType.Film;
        }
    }

    public void OnClickItem()
    {
       
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        movieName.OnScroll();
        //异常 ？？？不加此验证会导致一个播放的高亮留到了播放后
        if (selectedBg != null)
        {
            selectedBg.SetActive(true);
        }
        // Forwards the hover to the overlay so its buttons and tint appear together with the
        // selection background.
        itemMark.GetComponent<ItemMark>().OnPointerEnter();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        movieName.OnStopScroll();
        if (selectedBg != null)
        {
            selectedBg.SetActive(false);
        }
        if (itemMark != null)
        {
            itemMark.GetComponent<ItemMark>().OnPointerExit();
        }
     }

    private void OnDisable()
    {
        // A tile that never had data has no overlay, so no hover state to clear.
        if (itemMark != null)
        {
            // The exit handler is called with a null event because it never reads the event, which
            // resets the name scroll, the background and the overlay when the tile is disabled.
            OnPointerExit(null);
        }
    }

}
