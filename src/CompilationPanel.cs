/*
 * Shows the detail page of a collection or program package. The page has a header with the name,
 * the video count and a shortened intro, a paged list of its videos, and either a buy button or a
 * play-in-order button depending on payment state. InitData stores the data. Open then clears the
 * texts, logs a browse event, fills the header, cuts the full media list into pages of
 * maxItemCount and posts a page-slider notification carrying OpenPage as its callback, so later
 * page turns come back through OpenPage. Clicks on play or buy, and the panel's destruction, each
 * send their own analytics log.
 */
using UnityEngine;

/// <summary>
/// 合集or视频or节目包的详情页
/// </summary>
public class CompilationPanel : BasePanel
{
    public UnityEngine.UI.Text compilationName;                                 //合集名
    public UnityEngine.UI.Text brief;                                           //简介
    public UnityEngine.UI.Text countText;                                       //视频个数
    public GameObject playInOrderBtn, buyBtn;                                       //按顺序开始播放 and 购买按钮对象
    /// <summary>
    /// Holds every media of the opened data; OpenPage copies only the current page's slice of it
    /// into the list renderer.
    /// </summary>
    private WData meidiasData;                                                  //视频数据[注：全部]

    /// <summary>
    /// Set to Time.time in Open and read in OnDestroy to report how long the page stayed open.
    /// </summary>
    private float timeOpen;                                                       //页面打开时间
    private ListDataRenderer dataRender;                                        //视频列表渲染组件
    /// <summary>
    /// 每页显示的最大视频数
    /// </summary>
    public int maxItemCount = 6;
    /// <summary>
    /// 当前跳转或者刷新目的页面需要请求的总页面数量，每次跳转或者刷新都会设置正确的pageCount
    /// </summary>
    private int pagesCount = 1;

    /// <summary>
    /// 最大的字数限制
    /// </summary>
    private int maxBriefLength = 60;

    public override BasePanel InitData(WData d)
    {
        // Only stores the data; nothing is shown until Open reads panelData.
        panelData = d;
        return this;
    }

    public override void Open(int pageNum = 1,bool justRefresh = false)
    {
        timeOpen = Time.time;

        // The browse log is sent before the header is filled and reads only panelData.
        SendBrowseBI();

        // Clears name, brief and count so no text from earlier data stays visible if a branch
        // below leaves a field unset.
        Reset();
        BrandZoneData bzdata = panelData as BrandZoneData;
        dataRender = GetComponentInChildren<ListDataRenderer>();
        // Without a ListDataRenderer child nothing is filled, no page is opened and only an error
        // is logged.
        if (dataRender != null)
        {
            compilationName.text = bzdata.DisplayName;
            meidiasData = bzdata.Medias;
            countText.text = "共" + bzdata.Medias.Count + "个视频";
            // Chargeable and not yet paid shows the buy button with the price and hides
            // play-in-order; any other case does the opposite.
            if (bzdata.IsChargeable && !bzdata.Goodspayed)
            {
                buyBtn.SetActive(true);
                playInOrderBtn.SetActive(false);
                string s = "  /  <color=#00D6B1ff>已购买</color>";
                if (bzdata.stype == ShopWindowType.SingleBuyContentPackage)
                {
                    // Price is divided by 100 for display, so a Price of 1990 reads as ￥19.9.
                    s = string.Format("购买节目包观看券￥{0}", bzdata.Price / 100f);
                }
                else
                {
                    s = string.Format("购买合集观看券￥{0}", bzdata.Price / 100f);
                }
                buyBtn.GetComponentInChildren<UnityEngine.UI.Text>(true).text = s;
                // The brief box is 300 wide next to the buy button and 370 without it; this width
                // has to be set before the truncation step below, which measures the text against
                // the current rect size.
                var size = brief.rectTransform.sizeDelta;
                size.x = 300;
                brief.rectTransform.sizeDelta = size;
            }
            else
            {
                countText.text += "";
                buyBtn.SetActive(false);
                playInOrderBtn.SetActive(true);
                var size = brief.rectTransform.sizeDelta;
                size.x = 370;
                brief.rectTransform.sizeDelta = size;
            }
            // The "简介：" prefix is added only when there is an introduction, so a null or empty one
            // leaves the brief empty.
            if (!string.IsNullOrEmpty(bzdata.Introduction))
            {
                brief.text = "简介：" + bzdata.Introduction;
            }
            else
            {
                brief.text = bzdata.Introduction;
            }

            // Lays the text out with the brief's own generation settings to learn how many
            // characters are visible; if the text is longer, it keeps count-3 characters and
            // appends "...", so 50 visible out of 70 gives 47 characters plus the dots.
            brief.cachedTextGenerator.Populate(brief.text, brief.GetGenerationSettings(brief.rectTransform.rect.size));
            int count = brief.cachedTextGenerator.characterCountVisible;
            if(brief.text.Length>count)
            {
                brief.text=brief.text.Substring(0, count-3) + "...";
            }

            // Rounds up so a partial last page counts: 13 videos at 6 per page gives 3 pages, and
            // an empty list, which gives 0, is raised to 1 so the slider always has a page.
            pagesCount = Mathf.CeilToInt((meidiasData.Count * 1.0f) / maxItemCount);
            pagesCount = pagesCount == 0 ? 1 : pagesCount;
            // The list is rendered for the requested page before the slider is told the page count
            // and current page.
            OpenPage(pageNum);
            SetPageSlider(pageNum,justRefresh);
        }
        else
        {
            Debug.LogError("CompilationPage下没有ListDataRender！");
        }
    }

    private void SetPageSlider(int pageNum, bool isQuiet)
    {
        // Gives the slider the page count, the starting page and OpenPage as the callback it calls
        // on page changes; justRefresh from Open arrives here as isQuiet.
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.INIT_PAGESLIDER_EVENT, new PageSliderInitData(pagesCount, pageNum, OpenPage, isQuiet));
    }

    public void RecoverPageSlider()
    {
        // Re-posts the slider setup for the page number held by the base panel, always with
        // isQuiet false.
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.INIT_PAGESLIDER_EVENT, new PageSliderInitData(pagesCount, CurrentPageNum, OpenPage, false));
    }

    protected override void Reset()
    {
        compilationName.text = string.Empty;
        brief.text = string.Empty;
        countText.text = string.Empty;
    }

    /// <summary>
    /// 打开某页
    /// </summary>
    /// <param name="idx"></param>
    private void OpenPage(int idx)
    {
        // Page numbers are 1-based; values outside 1..pagesCount are ignored and the list keeps
        // showing the previous page.
        if (idx >= 1 && idx <= pagesCount)
        {
            currentPageIndex = idx;
            ShopWindowData tempData = new ShopWindowData();
            // Copies items from (idx-1)*maxItemCount up to idx*maxItemCount or the end of the
            // list: with 13 videos at 6 per page, page 3 gets only item 12.
            for (int i = (idx - 1) * maxItemCount; i < idx * maxItemCount && i < meidiasData.Count; i++)
            {
                tempData.AddWData(meidiasData[i]);
            }
            dataRender.SetListData(tempData);
            // The layout group is switched on after the new items are set so that they get
            // arranged.
            dataRender.GetComponent<UnityEngine.UI.LayoutGroup>().enabled = true;
        }
    }

    public void OnClickInOrderPlayBtn()
    {
        BrandZoneData bzdata = panelData as BrandZoneData;
        // Unpaid chargeable content is not played in order; Open hides this button in that case,
        // and this check also stops the call.
        if (bzdata.IsChargeable && !bzdata.Goodspayed)
        {
            return;
        }
        // The click log and the playback run inside the callback given to
        // NetTools.DoWithDetecteNetStatus; an empty media list still sends the log but plays
        // nothing.
        NetTools.DoWithDetecteNetStatus(() =>
        {
            SendClickBI();
            if (meidiasData.Count > 0)
            {
                SynSingleton<MovieMgr>.Instance.PlayVideo(meidiasData.ListData);
            }
        });
    }

    public void OnClickBuyBtn()
    {
        ContentPage conpagedata = panelData as ContentPage;
        if (conpagedata.IsChargeable && !conpagedata.Goodspayed)
        {
            // The pay window gets the package code as Id and the raw Price, not the divided value
            // shown on the button.
            VideoDetail vd = new VideoDetail();
            vd.VideoFrom = VideoFrom.App;
            vd.Id = conpagedata.PackCode;
            vd.Title = conpagedata.DisplayName;
            vd.VedioPrice = conpagedata.Price;
            Singleton<PayMediaWarningManager>.Instance.ShowSomeTipWindow(showType.Pay_PageBuyType, vd);
        }
    }


    /// <summary>
    /// 获取某数据源在meidiasData中的index  
    /// </summary>
    /// <param name="sd"></param>
    /// <returns>如果该数据源不在里面返回-1</returns>
    public int GetIndexOfShopWindowData(ShopWindowData sd)
    {
        return meidiasData.ListData.IndexOf(sd);
    }

    private void SendBrowseBI()
    {
        PagePerStruct perstruct = new PagePerStruct();
        // A ContentPage is tested first, so data that is a ContentPage gets "programSet" for stype
        // ContentPackage and "programPackage" for any other stype, with its PackCode as topic id;
        // other BrandZoneData gets "topic" and its ParentCode.
        if (panelData is ContentPage)
        {
            if ((panelData as ContentPage).stype == ShopWindowType.ContentPackage)
            {
                perstruct.currentPageId = "programSet";
            }
            else
            {
                perstruct.currentPageId = "programPackage";
            }
            perstruct.topicPageId = (panelData as ContentPage).PackCode;
        }
        else if (panelData is BrandZoneData)
        {
            perstruct.currentPageId = "topic";
            perstruct.topicPageId = (panelData as BrandZoneData).ParentCode;
        }
        perstruct.topicName = (panelData as BrandZoneData).DisplayName;
        perstruct.isChargeable = (panelData as BrandZoneData).IsChargeable.ToString();

        SynSingleton<ActivityLogMgr>.Instance.LiveScanAndPrevueLog(perstruct, "browse_view");
    }

    private void SendClickBI()
    {
        ShopWindowData sd = null;
        PagePerStruct perstruct = new PagePerStruct();
        // Page ids are chosen the same way as in SendBrowseBI; no isChargeable value is set for
        // the click log.
        if (panelData is ContentPage)
        {
            if ((panelData as ContentPage).stype == ShopWindowType.ContentPackage)
            {
                perstruct.currentPageId = "programSet";
            }
            else
            {
                perstruct.currentPageId = "programPackage";
            }
            perstruct.topicPageId = (panelData as ContentPage).PackCode;
        }
        else if (panelData is BrandZoneData)
        {
            perstruct.currentPageId = "topic";
            perstruct.topicPageId = (panelData as BrandZoneData).ParentCode;
        }
        perstruct.topicName = (panelData as BrandZoneData).DisplayName;
        // nextPageId and the video fields come from the first media only: Film, LiveRadio and
        // DynamicProgram map to their detail page ids, and any other stype leaves nextPageId
        // unset.
        if (meidiasData.Count > 0)
        {
            sd = meidiasData[0] as ShopWindowData;
            switch (sd.stype)
            {
                case ShopWindowType.Film:
                    perstruct.nextPageId = "videoDetails";
                    break;

                case ShopWindowType.LiveRadio:
                    perstruct.nextPageId = "liveDetails";
                    break;

                case ShopWindowType.DynamicProgram:
                    perstruct.nextPageId = "dramaDetails";
                    break;
                default:
                    break;
            }
            perstruct.vedioSid = sd.linkArrangeValue;
            perstruct.vedioName = sd.shop_window_name;
        }
        SynSingleton<ActivityLogMgr>.Instance.PackageClickLog(perstruct);
    }

    private void OnDestroy()
    {
        // Sends a browse_duration log built with the same page ids as SendBrowseBI.
        PagePerStruct perstruct = new PagePerStruct();
        if (panelData is ContentPage)
        {
            if ((panelData as ContentPage).stype == ShopWindowType.ContentPackage)
            {
                perstruct.currentPageId = "programSet";
            }
            else
            {
                perstruct.currentPageId = "programPackage";
            }
            perstruct.topicPageId = (panelData as ContentPage).PackCode;
        }
        else if (panelData is BrandZoneData)
        {
            perstruct.currentPageId = "topic";
            perstruct.topicPageId = (panelData as BrandZoneData).ParentCode;
        }
        perstruct.topicName = (panelData as BrandZoneData).DisplayName;
        perstruct.isChargeable = (panelData as BrandZoneData).IsChargeable.ToString();

        // Duration is Time.time minus the open time, so a page opened at 12.4 s and destroyed at
        // 47.9 s gives 35.5, passed through CalculationMethods.ToInt before being written as text.
        perstruct.duration = CalculationMethods.ToInt(Time.time - timeOpen).ToString();

        SynSingleton<ActivityLogMgr>.Instance.LiveScanAndPrevueLog(perstruct, "browse_duration");
    }
}
