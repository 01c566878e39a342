/*
 * Shows one program tile. UpdateItemData sets the name, the image url, a paid or purchased tag,
 * and a play count whose background box widens to fit the formatted text. Hovering shows the play
 * and detail buttons and a selection frame, and scrolls the name. The detail button passes the
 * stored data to the film detail page. The play button fetches film or live details by the item's
 * link value and plays the video if a url is present. getVedioType maps a video source to a type
 * string.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using RallaLia.UI;
using UnityEngine.EventSystems;


public class SubscribeItemManager : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private SubscribeItemData data_;
    public MaskScrollText Name;
    public Image mask_image;
    public Text Playcount;
    public WebImage image;
    public Button playBtn;
    public Button detailBtn;
    public Image payTagBg;
    public Text payTagtText;
    public Color needPayColor;
    public Color alreadyPayColor;
    public GameObject select_obj;

    public void UpdateItemData(SubscribeItemData data)
    {
        data_ = data;
        Name.RealText = data.shop_window_name;
        JadgePlaycount(data.playCount);
        image.ImageUrl = data.bigPic;
        // The tag appears only for chargeable items; its width is 56 for the shorter purchased
        // label and 67 for the pay label.
        if (data.IsChargeable)
        {
            payTagBg.gameObject.SetActive(true);
            if (data.Goodspayed)
            {
                payTagBg.GetComponent<Image>().color = alreadyPayColor;
                payTagtText.text = "已付费";
                payTagBg.rectTransform.sizeDelta = new Vector2(56, 24);
            }
            else
            {
                payTagBg.GetComponent<Image>().color = needPayColor;
                payTagtText.text = "付费节目";
                payTagBg.rectTransform.sizeDelta = new Vector2(67, 24);
            }
        }
        else
        {
            payTagBg.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Picks a background width by digit count and switches to 万 units at 10000. Negative counts
    /// fall into the first branch and are shown as they are.
    /// </summary>
    void JadgePlaycount(int count)
    {
        if (count < 10)
        {
            mask_image.rectTransform.sizeDelta = new Vector2(36, 24);
            Playcount.text = count + string.Empty;
        }
        else if (10<=count&&count<100)
        {
            mask_image.rectTransform.sizeDelta = new Vector2(45, 24);
            Playcount.text = count + string.Empty;
        }
        else if (100 <= count && count < 1000)
        {
            mask_image.rectTransform.sizeDelta = new Vector2(55, 24);

            Playcount.text = count + string.Empty;
        }
        else if (1000 <= count && count < 10000)
        {
            mask_image.rectTransform.sizeDelta = new Vector2(62, 24);

            Playcount.text = count + string.Empty;
        }
        else if (count >= 10000)
        {
            // cou is the count in 万; for example, 12345 gives 1.2345.
            float cou = count / 10000f;
            if (count >= 10000 && count < 100000)
            {
                Playcount.text = Math.Round(cou, 1) + "万";
                // A whole rounded value prints without a decimal and uses the narrower box: 20000
                // shows 2万 at width 50, and 12345 shows 1.2万 at width 65.
                if (Math.Round(cou, 1) % 1 == 0)
                {
                    mask_image.rectTransform.sizeDelta = new Vector2(50, 24);
                }
                else
                    mask_image.rectTransform.sizeDelta = new Vector2(65, 24);

            }
            else if (count >= 100000 && count < 1000000)
            {
                mask_image.rectTransform.sizeDelta = new Vector2(75, 24);

                Playcount.text = Math.Round(cou, 1) + "万";
            }
            else if (count >= 1000000 && count < 10000000)
            {
                mask_image.rectTransform.sizeDelta = new Vector2(82, 24);

                Playcount.text = Math.Round(cou, 1) + "万";
            }
            else
            if (count >= 10000000)
            {
                mask_image.rectTransform.sizeDelta = new Vector2(87, 24);

                // From 10,000,000 up the unit becomes 千万: 15,000,000 gives 1.5 and shows 1.5千万.
                float coun = count / 10000000f;
                Playcount.text = Math.Round(coun, 1) + "千万";
            }
        }
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        Name.OnScroll();
        playBtn.gameObject.SetActive(true);
        detailBtn.gameObject.SetActive(true);
        select_obj.gameObject.SetActive(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Name.OnStopScroll();
        playBtn.gameObject.SetActive(false);
        detailBtn.gameObject.SetActive(false);
        select_obj.gameObject.SetActive(false);
    }

    public void OnDetailBtn()
    {
        // The bundle is added before Show, so it is already stored under subscribe_Data when the
        // page opens.
        ContextDefine.page_FilmDetail.AddBundle("subscribe_Data", data_);
        ContextManager.Instance.Show(ContextDefine.page_FilmDetail);
    }

    public void OnClickBtn()
    {
        NetTools.DoWithDetecteNetStatus(delegate
        {
            // data_ is read through its ShopWindowData base, whose stype chooses which detail
            // request is made.
            ShopWindowData item = data_;
            switch (item.stype)
            {
                case ShopWindowType.Film:
                    ShopWindowModel.Instance.GetFilmDetail(item.linkArrangeValue, (d) =>
                    {
                        // Calls the tile's ScaleEffectAsLayoutItem exit handler with a null event
                        // before playback begins, if that component is present.
                        if (GetComponent<ScaleEffectAsLayoutItem>() != null)
                            GetComponent<ScaleEffectAsLayoutItem>().OnPointerExit(null);
                        VideoDetail detail = (d as FilmDetailData).GetDetail();
                        MovieMgr.Instance.CurrentPlaySetting.HistoryFlag = false;
                        // Playback starts only when the detail has a url; otherwise nothing
                        // happens after the fetch.
                        if (detail.Url != null)
                        {
                            UICanvas.Instance.Restore();
                            MovieMgr.Instance.PlayVideo(detail);
                        }
                    });
                    break;
                // Live radio and teleplay items share the live-detail request.
                case ShopWindowType.LiveRadio:
                case ShopWindowType.Teleplay:
                    ShopWindowModel.Instance.GetLiveDetail(item.linkArrangeValue, (d) =>
                    {
                        VideoDetail detail = (d as LivePlayData).GetDetail();
                        if (detail.Url != null)
                        {
                            UICanvas.Instance.Restore();
                            MovieMgr.Instance.PlayVideo(detail);
                        }
                    });
                    break;
                // Arrange and recommend-page items have no play action.
                case ShopWindowType.Arrange:
                case ShopWindowType.Recommendpage:
                    break;
            }
        });
    }
    /// <summary>
    /// Sources not listed return content_packge; the switch always overwrites the initial live
    /// value.
    /// </summary>
    public string getVedioType(VideoDetail vd)
    {
        string type = "live";
        switch (vd.VideoFrom)
        {
            case VideoFrom.Live:
                type = "live";
                break;
            case VideoFrom.Wasu:
            case VideoFrom.Lewo:
                type = "recorded";
                break;
            default:
                type = "content_packge";
                break;
        }
        return type;
    }
}
