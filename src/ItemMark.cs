/*
 * Shows a hover overlay on a shop-window tile and carries out its play, detail, download and enter
 * buttons. Setting swData picks which buttons are visible from the entry's stype, and the click
 * handlers later read the same stored mData, so data must be assigned before any click. Most
 * handlers run inside NetTools.DoWithDetecteNetStatus. Depending on type, they fetch a detail
 * through ShopWindowModel and hand a VideoDetail to MovieMgr, open a page or scene through
 * ContextManager, or open a level-2 panel on the parent MainView. Play, detail and enter clicks
 * also send a PagePerStruct click record to ActivityLogMgr.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using RallaLia.UI;
using UnityEngine.Events;

public class ItemMark : MonoBehaviour
{

    //影片类型：

    //     Film，影片
    //     Arrange，编排
    //     LiveRadio，直播
    //     DynamicProgram，互动剧场节目
    //     ShowPlace，演艺馆
    //     FootBall，体育赛事
    //     Recommendpage,推荐页
    //     ShowList,个性化定制列表页
    //     ContentPackage,会员内容包
    //     SingleBuyContentPackage,单点内容包
    //     BrandZone,品牌专区

    public GameObject btnRoot;
    /// <summary>
    /// Only the swData setter shows or hides these buttons, while the pointer handlers switch
    /// btnRoot, their shared container, on and off as a whole.
    /// </summary>
    public GameObject playBtn;
    public GameObject detailBtn;
    public GameObject downloadBtn;
    public GameObject enterBtn;

    /// <summary>
    /// Backing store for swData; the click handlers and the logging method read it both directly
    /// and through the property.
    /// </summary>
    private ShopWindowData mData;

    public ShopWindowData swData
    {
        get
        {
            return mData;
        }
        set
        {
            mData = value;
            //按钮状态初始下发
            if (mData != null)
            {
                // Example mapping: Film, Teleplay and DynamicProgram show play and detail;
                // LiveRadio, ShowPlace and FootBall show only play; the six container types show
                // only enter; any other type hides all three.
                switch (mData.stype)
                {
                    case ShopWindowType.Film://影片
                    case ShopWindowType.Teleplay://电视剧
                    case ShopWindowType.DynamicProgram://互动剧场节目
                        playBtn.SetActive(true);
                        detailBtn.SetActive(true);
                        enterBtn.SetActive(false);
                        break;
                    case ShopWindowType.LiveRadio://直播
                        playBtn.SetActive(true);
                        detailBtn.SetActive(false);
                        enterBtn.SetActive(false);
                        break;
                    case ShopWindowType.ShowPlace://演艺馆
                    case ShopWindowType.FootBall://体育赛事
                        playBtn.SetActive(true);
                        detailBtn.SetActive(false);
                        enterBtn.SetActive(false );
                        break;
                    case ShopWindowType.Arrange://编排
                    case ShopWindowType.Recommendpage://推荐页
                    case ShopWindowType.ShowList://个性化定制列表页
                    case ShopWindowType.ContentPackage://会员内容包
                    case ShopWindowType.SingleBuyContentPackage://单点内容包
                    case ShopWindowType.BrandZone://品牌专区

                        playBtn.SetActive(false);
                        detailBtn.SetActive(false);
                        enterBtn.SetActive(true);
                        break;
                    default:
                        playBtn.SetActive(false);
                        detailBtn.SetActive(false);
                        enterBtn.SetActive(false);
                        break;
                }
                // With non-null data the download button is always hidden, whatever the type.
                downloadBtn.SetActive(false);
            }
            else
            {
                // On null data only play and detail are hidden, so enter and download keep
                // whatever state the previous data left them in.
                playBtn.SetActive(false);
                detailBtn.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// Called from MovieItem's pointer handler rather than by the event system, since this class
    /// implements no pointer interface; it reveals the buttons and dims the tile with a 30% black
    /// tint.
    /// </summary>
    public void OnPointerEnter()
    {
        btnRoot.gameObject.SetActive(true);
        GetComponent<Image>().enabled = true;
        GetComponent<Image>().color = new Color(0, 0, 0, 0.3f);
    }

    public void OnPointerExit()
    {
        // Reverses OnPointerEnter: buttons hidden, the Image disabled and its alpha set back to
        // 0.01.
        btnRoot.gameObject.SetActive(false);
        GetComponent<Image>().enabled = false;
        GetComponent<Image>().color = new Color(0, 0, 0, 0.01f);
    }

    /// <summary>
    /// The click is logged before the type switch, so types with no play action here still produce
    /// a log entry.
    /// </summary>
    public void OnClickPlayBtn()
    {
        NetTools.DoWithDetecteNetStatus(() =>
        {
            SendClickPlayAndDetailBI();
            switch (swData.stype)
            {
                case ShopWindowType.Film://影片
                    // The detail arrives asynchronously; playback starts only if both the detail
                    // and its Url are non-null, otherwise the click silently does nothing.
                    ShopWindowModel.Instance.GetFilmDetail(swData.linkArrangeValue, d =>
                    {
                        FilmDetailData d1 = d as FilmDetailData;
                        VideoDetail detail = d1.GetDetail();
                        if (detail != null && detail.Url != null)
                        {
                            // The tile's container code, container type and link value are copied
                            // onto the detail before it goes to MovieMgr.
                            detail.ContainerCode = swData.ContainerCode;
                            detail.ContainerStype = swData.ContainerStype;
                            detail.linkValueInContainer = swData.linkArrangeValue;
                            SynSingleton<MovieMgr>.Instance.PlayVideo(detail);
                        }
                    });
                    break;
                // Arrange, Teleplay and ShowPlace have no play action in this handler.
                case ShopWindowType.Arrange://编排
                    break;
                case ShopWindowType.LiveRadio://直播
                    ShopWindowModel.Instance.GetLiveDetail(swData.linkArrangeValue, d =>
                    {
                        LivePlayData d1 = d as LivePlayData;
                        VideoDetail detail = d1.GetDetail();
                        // The detail is built before the status check. Status 0 shows a "not
                        // started" notice and status 2 an "ended" notice, both passed 3 as the
                        // last argument, and both return without playing; any other status falls
                        // through to the Url check.
                        if (d1.LiveStatus == 0)//未开始
                        {
                            Singleton<PayMediaWarningManager>.Instance.CheckPaycallBack(showType.Nor_ThreeTipDisappearWindow,"该直播未开始",3);
                            return;
                        }
                        else if (d1.LiveStatus == 2)//已结束
                        {
                            Singleton<PayMediaWarningManager>.Instance.CheckPaycallBack(showType.Nor_ThreeTipDisappearWindow, "该直播已结束", 3);
                            return;
                        }
                        if (detail != null && detail.Url != null)
                        {
                            detail.ContainerCode = swData.ContainerCode;
                            detail.ContainerStype = swData.ContainerStype;
                            detail.linkValueInContainer = swData.linkArrangeValue;
                            SynSingleton<MovieMgr>.Instance.PlayVideo(detail);
                        }
                    });
                    break;
                case ShopWindowType.DynamicProgram://互动剧场节目
                    ShopWindowModel.Instance.GetDynamicProgramDetail(swData.linkArrangeValue, d =>
                    {
                        CinemaInteractData d1 = d as CinemaInteractData;
                        VideoDetail detail = d1.GetDetail();
                        // Unlike film and live, only a non-null detail is required here, not a
                        // non-null Url.
                        if (detail != null)
                        {
                            detail.ContainerCode = swData.ContainerCode;
                            detail.ContainerStype = swData.ContainerStype;
                            detail.linkValueInContainer = swData.linkArrangeValue;
                            SynSingleton<MovieMgr>.Instance.PlayVideo(detail);
                        }
                    });
                    break;
                case ShopWindowType.Teleplay://电视剧
                case ShopWindowType.ShowPlace://演艺馆
                    break;
                case ShopWindowType.FootBall://体育赛事  
                  
                    // No detail is fetched for football; four strings, the last being the entry's
                    // football data as JSON, are added under "initData" to the splash scene before
                    // it is shown.
                    ContextDefine.scene_soccerVR_Splash.AddBundle("initData", new string[4]
                   {
                        "StartScene",
                        "startSoccerVR",
                        "MatchInfo",
                         swData.FootBall.ToFootballNeedJson()
                   });

                    Singleton<ContextManager>.Instance.Show(ContextDefine.scene_soccerVR_Splash);
                    break;
            }
        });
    }

    /// <summary>
    /// Only Film, Teleplay and DynamicProgram act here: each logs the click, then passes the whole
    /// swData to the film detail page as "Data"; other types neither log nor navigate.
    /// </summary>
    public void OnClickDetailBtn()
    {
        NetTools.DoWithDetecteNetStatus(() =>
        {
            switch (swData.stype)
            {
                case ShopWindowType.Film://影片
                case ShopWindowType.Teleplay://电视剧
                case ShopWindowType.DynamicProgram://互动剧场节目
                    SendClickPlayAndDetailBI();
                    ContextDefine.page_FilmDetail.AddBundle("Data", swData);
                    Singleton<ContextManager>.Instance.Show(ContextDefine.page_FilmDetail);
                    break;
                case ShopWindowType.Arrange://编排
                    break;
                case ShopWindowType.LiveRadio://直播
                    break;
            }
        });
    }

    private void SendClickPlayAndDetailBI()
    {
        // Builds the click record. Inside a CompilationPanel the page ids come from the panel's
        // data; otherwise the record is a home-page click using this entry's container code and
        // name.
        PagePerStruct builder = new PagePerStruct();

        CompilationPanel panel = GetComponentInParent<CompilationPanel>();
        if (panel != null)
        {
            if (panel.Data is ContentPage)
            {
                // Example: a ContentPage whose stype is ContentPackage yields "programSet", any
                // other ContentPage stype yields "programPackage", and in both cases PackCode
                // becomes the topic id.
                if ((panel.Data as ContentPage).stype == ShopWindowType.ContentPackage)
                { builder.currentPageId = "programSet"; }
                else
                { builder.currentPageId = "programPackage"; }
                builder.topicPageId = (panel.Data as ContentPage).PackCode;
            }
            else if (panel.Data is BrandZoneData)
            {
                builder.currentPageId = "topic";
                builder.topicPageId = (panel.Data as BrandZoneData).ParentCode;
            }
            builder.topicName = (panel.Data as BrandZoneData).DisplayName;
        }
        else
        {
            builder.currentPageId = "homePage";
            builder.topicPageId = mData.ContainerCode;
            builder.topicName = mData.ContainerName;
        }

        // Only Film, LiveRadio and DynamicProgram get a nextPageId; other types leave the field at
        // its default.
        switch (swData.stype)
        {
            case ShopWindowType.Film://影片
                builder.nextPageId = "videoDetails";
                break;
            case ShopWindowType.LiveRadio://直播
                builder.nextPageId = "liveDetails";
                break;
            case ShopWindowType.DynamicProgram://互动剧场节目
                builder.nextPageId = "dramaDetails";
                break;
        }
        builder.vedioSid = mData.linkArrangeValue;
        builder.vedioName = mData.shop_window_name;

        SynSingleton<ActivityLogMgr>.Instance.PackageClickLog(builder);
    }

    /// <summary>
    /// Unlike the other buttons, no network check wraps this call.
    /// </summary>
    public void OnClickDownloadBtn()
    {
        ShopWindowModel.Instance.GetFilmDetail(swData.linkArrangeValue, d =>
        {
            FilmDetailData d1 = d as FilmDetailData;

            // The download starts only when the fetched detail has DLDots; the URL, name and
            // picture come from the tile's data, and the video type, render type and code from
            // DLDots.
            if (d1.DLDots != null)
            {
                DownLoadManager.Instance.DownLoad(mData.downLoadUrl, mData.shop_window_name, mData.pic_url,
                    d1.DLDots.VideoType,
                    d1.DLDots.RenderType,
                    d1.DLDots.Code);
            }
        });
    }

    public void OnClickEnterBtn()
    {
        NetTools.DoWithDetecteNetStatus(() =>
        {
            // Only the six container types do anything on enter; Film, LiveRadio, Teleplay,
            // FootBall and any other type fall through to nothing.
            switch (mData.stype)
            {
                case ShopWindowType.Film:
                case ShopWindowType.LiveRadio:
                case ShopWindowType.Teleplay:
                    break;
                case ShopWindowType.Arrange:
                case ShopWindowType.Recommendpage:
                case ShopWindowType.ShowList:
                case ShopWindowType.ContentPackage:
                case ShopWindowType.SingleBuyContentPackage:
                case ShopWindowType.BrandZone:
                    // Content packages are logged with next page "content_packge", Arrange and
                    // BrandZone with "topic"; Recommendpage and ShowList are not logged but still
                    // open the panel below.
                    if (mData.stype == ShopWindowType.ContentPackage
                        || mData.stype == ShopWindowType.SingleBuyContentPackage)
                    {
                        var builder = new PagePerStruct()
                        {
                            currentPageId = "homePage",
                            nextPageId = "content_packge",
                            topicPageId = mData.ContainerCode,
                            topicName = mData.ContainerName,
                            vedioSid = mData.linkArrangeValue,
                            vedioName = mData.shop_window_name
                        };
                        SynSingleton<ActivityLogMgr>.Instance.PackageClickLog(builder);
                    }
                    else if (mData.stype == ShopWindowType.Arrange
                            || mData.stype == ShopWindowType.BrandZone)
                    {
                        var builder = new PagePerStruct()
                        {
                            currentPageId = "homePage",
                            nextPageId = "topic",
                            topicPageId = mData.ContainerCode,
                            topicName = mData.ContainerName,
                            vedioSid = mData.linkArrangeValue,
                            vedioName = mData.shop_window_name
                        };
                        SynSingleton<ActivityLogMgr>.Instance.PackageClickLog(builder);
                    }
                    // A MainView must exist among this object's ancestors for GetComponentInParent
                    // to find the panel manager.
                    gameObject.GetComponentInParent<MainView>().panelsManager.OpenLevel2Panel(
                        mData, 1, false);
                    break;
                case ShopWindowType.FootBall:
                    break;
                default:
                    break;
            }
        });
    }
}
