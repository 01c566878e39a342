/*
 * Drives the store's two-level panel stack under this transform: one level-one list panel with at
 * most one level-two panel over it, each instantiated from a loaded prefab and destroyed when
 * replaced. Open calls request data from ShopWindowModel and, in the callback, pick the panel type
 * from the returned data's type or typesetting before filling it with InitData and Open. A
 * justRefresh call skips switching and refills the panels already shown, which the Recover and
 * RefreshPanels paths use. While a level-two panel is shown, the ContextManager back action points
 * at closing it.
 */
using CustomEvent;
using UnityEngine;
using UnityEngine.EventSystems;
using RallaLia;
using RallaLia.Logger;
using RallaLia.UI;
using Mivetix.VRStoreSDK;

/// <summary>
/// 商城panel管理器
/// </summary>
public class PanelManager : MonoBehaviour, ISlideHandler
{
    [HideInInspector]
    /// <summary>
    /// 和ViewHolder交互的对象
    /// </summary>
    public MainView mainView;

    /// <summary>
    /// 当前一级面板类型
    /// </summary>
    private LevelOnePanelType currentLevelOnePanelType = LevelOnePanelType.None;

    /// <summary>
    /// 当前一级面板
    /// </summary>
    private ListDataBasePanel currentLevelOnePanel;

    /// <summary>
    /// 当前二级面板类型
    /// </summary>
    private LevelTwoPanelType currentLevelTwoPanelType;

    /// <summary>
    /// 当前二级面板
    /// </summary>
    private BasePanel currentLevelTwoPanel;

    /// <summary>
    /// 一级页面面板类型
    /// </summary>
    public enum LevelOnePanelType
    {
        None = 0,
        RecommendPanel = 1,
        TVListPanel = 2,
        MovieListPanel = 3,
        OnePicPanel = 4
    }

    /// <summary>
    /// 二级页面面板类型
    /// </summary>
    public enum LevelTwoPanelType
    {
        None = 0,
        CompilationPanel = 1,
        FilmDetailPanel = 2,
        LiveDetailPanel = 3,
        TVDetailPanel = 4,
        MovieListPanel = 5
    }

    /// <summary>
    /// Page code of the latest OpenOneLevelPanel request. Each reply compares its own code with it
    /// and returns early when they differ, so if code A is requested and then B before A answers,
    /// A's late reply is dropped and cannot overwrite B's panels.
    /// </summary>
    private string latestPageCode = string.Empty;

    /// <summary>
    /// 目标pagecode
    /// </summary>
    public string LevelOneEnterCode
    {
        get
        {
            return this.latestPageCode;
        }
    }

    /// <summary>
    /// Stored by OpenOneLevelPanel together with the code, so RefreshPanels can repeat the same
    /// kind of request.
    /// </summary>
    public ShopWindowType LevelOneEnterType { get; set; }

    /// <summary>
    /// Entry data of the shown level-two panel; RefreshPanels repeats the level-two request only
    /// when this is not null.
    /// </summary>
    public ShopWindowData LevelTwoEnterData { get; set; }

    public LevelOnePanelType OneLevelType
    {
        get { return currentLevelOnePanelType; }
    }

    public LevelTwoPanelType TwoLevelType
    {
        get { return currentLevelTwoPanelType; }
    }

    /// <summary>
    /// Falls back to page 1 while no level-one panel exists; the level-two page below does the
    /// same.
    /// </summary>
    public int CurrentOneLevelPageNum
    {
        get
        {
            if (currentLevelOnePanel != null)
            {
                return currentLevelOnePanel.CurrentPageNum;
            }
            else
            {
                return 1;
            }
        }
    }

    public int CurrentTwoLevelPageNum
    {
        get
        {
            if (currentLevelTwoPanel != null)
            {
                return currentLevelTwoPanel.CurrentPageNum;
            }
            else
            {
                return 1;
            }
        }
    }

    /// <summary>
    /// Null while no level-one panel exists, as is the level-two data below.
    /// </summary>
    public WData CurrentLevelOneData
    {
        get
        {
            if (currentLevelOnePanel != null)
            {
                return currentLevelOnePanel.Data;
            }
            else
            {
                return null;
            }
        }
    }

    public WData CurrentLevelTwoData
    {
        get
        {
            if (currentLevelTwoPanel != null)
            {
                return currentLevelTwoPanel.Data;
            }
            else
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Makes a panel of the given type the shown level-one panel. The same type as the current one
    /// reuses that panel and only reactivates it; any other type destroys the old panel at once and
    /// instantiates the matching prefab as a child of this transform, keeping its local layout. For
    /// None the old panel is destroyed and nothing new is created, yet the type is still recorded.
    /// </summary>
    private void ActiveOneLevelPanel(LevelOnePanelType type)
    {
        // Alpha is reset to fully opaque first, undoing any dimming left from a level-two panel.
        TranslucentOneLevelPanel(false);
        if (currentLevelOnePanelType != type)
        {
            //删掉原来的
            if (currentLevelOnePanel != null)
            {
                // DestroyImmediate removes the old panel within this call, so it does not linger
                // until the end of the frame beside the new one.
                DestroyImmediate(currentLevelOnePanel.gameObject);
            }
            //开启新的
            GameObject go = null;
            switch (type)
            {
                case LevelOnePanelType.RecommendPanel:
                    go = Instantiate((GameObject)VRResourceManager.Instance.Load(AutoResourceDefine.RecommendPanel), transform, false);
                    break;
                case LevelOnePanelType.MovieListPanel:
                    go = Instantiate((GameObject)VRResourceManager.Instance.Load(AutoResourceDefine.MovieListPanel), transform, false);
                    break;
                case LevelOnePanelType.TVListPanel:
                    go = Instantiate((GameObject)VRResourceManager.Instance.Load(AutoResourceDefine.TVListPanel), transform, false);
                    break;
                case LevelOnePanelType.OnePicPanel:
                    go = Instantiate((GameObject)VRResourceManager.Instance.Load(AutoResourceDefine.OnePicPanel), transform, false);
                    break;
                default:
                    break;
            }
            if (go != null)
            {
                currentLevelOnePanel = go.GetComponent<ListDataBasePanel>();
                currentLevelOnePanel.gameObject.SetActive(true);
            }
        }
        else
        {
            currentLevelOnePanel.gameObject.SetActive(true);
        }

        // Recorded after the switch so the next call with this type takes the reuse branch.
        currentLevelOnePanelType = type;
    }

    /// <summary>
    /// 根据给定的参数通过请求服务器来打开一级页面面板
    /// </summary>
    public void OpenOneLevelPanel(string pageCode, ShopWindowType sType, int pageNum = 1, bool justRefresh = false)
    {
        // The code and type are stored before the request so the stale-reply check and
        // RefreshPanels both see the newest call; the waiting indicator stays up until the
        // matching reply hides it by its stamp.
        GlobalUI.HideInitLoading();
        int mStamp = -1 ;
        mStamp = GlobalUI.ShowWaiting();
        this.latestPageCode = pageCode;
        this.LevelOneEnterType = sType;
        // Three request paths by window type: Arrange, ShowList, and every other type through the
        // shop-window list.
        if (sType == ShopWindowType.Arrange)
        {
            ShopWindowModel.Instance.GetArrangeDetail(pageCode, delegate (WData d)
            {
                if (pageCode != this.latestPageCode)
                {
                    return;
                }
                GlobalUI.HideWaiting(mStamp);
                // Arrange data of type BrandZoneData is shown as a compilation panel on the
                // level-two layer over the current level-one panel; any other data fills a movie
                // list panel on level one.
                if (d.GetType() == typeof(BrandZoneData))
                {
                    if (!justRefresh)
                    {
                        // Cleared because this compilation panel comes from a level-one code:
                        // RefreshPanels then refreshes it through OpenOneLevelPanel instead of
                        // repeating an older level-two request.
                        LevelTwoEnterData = null;
                    }
                    ActiveLevel2Panel(LevelTwoPanelType.CompilationPanel, justRefresh);
                    currentLevelTwoPanel.InitData(d).Open(pageNum, justRefresh);
                }
                else
                {
                    // On a plain open any level-two panel is closed first and the movie list panel
                    // is activated; on a refresh the panel already shown is only refilled.
                    if (!justRefresh)
                    {
                        if (currentLevelTwoPanel != null)
                        {
                            this.CloseLevel2Panel();
                        }
                        ActiveOneLevelPanel(LevelOnePanelType.MovieListPanel);
                    }
                    currentLevelOnePanel.InitData(d).Open(pageNum, justRefresh);
                }
            });
        }
        else if (sType == ShopWindowType.ShowList)
        {
            ShopWindowModel.Instance.GetShowList(pageCode, 100, 0, 0, delegate (WData d)
            {
                if (pageCode != this.latestPageCode)
                {
                    return;
                }
                GlobalUI.HideWaiting(mStamp);
                if (!justRefresh)
                {
                    if (currentLevelTwoPanel != null)
                    {
                        this.CloseLevel2Panel();
                    }
                    ActiveOneLevelPanel(LevelOnePanelType.MovieListPanel);
                }
                currentLevelOnePanel.InitData(d).Open(pageNum, justRefresh);
            });
        }
        else
        {
            ShopWindowModel.Instance.GetShopWindowList(pageCode, delegate (WData sd, Typesetting stype)
            {
                if (pageCode != this.latestPageCode)
                {
                    return;
                }
                GlobalUI.HideWaiting(mStamp);
                if (!justRefresh)
                {
                    if (currentLevelTwoPanel != null)
                    {
                        this.CloseLevel2Panel();
                    }

                    // The typesetting returned with the data selects the level-one layout; an
                    // unlisted value keeps the current panel, which then receives the new data.
                    switch (stype)
                    {
                        case Typesetting.SPFPC:
                            ActiveOneLevelPanel(LevelOnePanelType.MovieListPanel);
                            break;
                        case Typesetting.OnePic:
                            ActiveOneLevelPanel(LevelOnePanelType.OnePicPanel);
                            break;
                        case Typesetting.TV:
                            ActiveOneLevelPanel(LevelOnePanelType.TVListPanel);
                            break;
                        case Typesetting.TwoPlusTwo:
                            ActiveOneLevelPanel(LevelOnePanelType.RecommendPanel);
                            break;
                        default:
                            break;
                    }
                }
                currentLevelOnePanel.InitData(sd).Open(pageNum, justRefresh);
            }, 0, 6);
        }
    }

    public void RecoverOneLevelPanel(WData wd, LevelOnePanelType stype, string enterCode, ShopWindowType enterType, int pageNum)
    {
        // Rebuilds a saved level-one state: the cached data is shown at once in a panel of the
        // saved type and page, then the same request runs again with justRefresh so the server's
        // reply refills that panel in place without switching it.
        GlobalUI.HideInitLoading();
        mainView.pageSlider.gameObject.SetActive(false);
        if (currentLevelTwoPanel != null)
        {
            this.CloseLevel2Panel();
        }
        ActiveOneLevelPanel(stype);
        currentLevelOnePanel.InitData(wd).Open(pageNum, false);
        OpenOneLevelPanel(enterCode, enterType ,pageNum, true);
    }
    /// <summary>
    /// 根据类型开启或关闭二级页面面板
    /// </summary>
    /// <param name="type"></param>
    private void ActiveLevel2Panel(LevelTwoPanelType type, bool justRefresh = false)
    {
        // Any real type dims the level-one panel to alpha 0.3, and a compilation panel then lowers
        // it to 0.01 so it is nearly hidden; the order matters, as the later call sets the final
        // alpha. On a plain open the back handler, side-panel blur and hidden title bar are
        // switched on as well, while a refresh leaves them as they are. None undoes all of these.
        if (type != LevelTwoPanelType.None)
        {
            if (!justRefresh)
            {
                EnableLevelTwoPanelGlobalOnBack();
                NotificationCenter.GetInstance().PostNotification(NotificationDefine.BLUR_LEFT_AND_RIGHT_USERPANEL_EVENT, true);
                mainView.HideTitleAndTopTagBar(true);
            }
            TranslucentOneLevelPanel(true);
            if (type == LevelTwoPanelType.CompilationPanel)
            {
                FullTranslucentOneLevelPanel(true);
            }
        }
        else
        {
            DisableLevelTwoPanelGlobalOnBack();
            TranslucentOneLevelPanel(false);
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.BLUR_LEFT_AND_RIGHT_USERPANEL_EVENT, false);
            mainView.HideTitleAndTopTagBar(false);
        }

        //directly destroy current panel
        currentLevelTwoPanelType = type;
        // The current level-two panel is always destroyed, even for the same type, so unlike level
        // one it is never reused. After closing with None the field still refers to the destroyed
        // object; the later != null checks rely on Unity's overloaded equality treating a
        // destroyed object as null.
        if (currentLevelTwoPanel != null)
        {
            DestroyImmediate(currentLevelTwoPanel.gameObject);
        }

        GameObject go = null;
        switch (type)
        {
            case LevelTwoPanelType.CompilationPanel:
                go = Instantiate((GameObject)VRResourceManager.Instance.Load(AutoResourceDefine.CompilationPanel), transform, false);
                break;
            case LevelTwoPanelType.FilmDetailPanel:
                go = Instantiate((GameObject)VRResourceManager.Instance.Load(AutoResourceDefine.FilmDetailPanel), transform, false);
                break;
            case LevelTwoPanelType.LiveDetailPanel:
                // The live detail type is built from the video detail prefab.
                go = Instantiate((GameObject)VRResourceManager.Instance.Load(AutoResourceDefine.VideoDetailPanel), transform, false);
                break;
            case LevelTwoPanelType.TVDetailPanel:
                go = Instantiate((GameObject)VRResourceManager.Instance.Load(AutoResourceDefine.TVDetailPanel), transform, false);
                break;
            case LevelTwoPanelType.MovieListPanel:
                go = Instantiate((GameObject)VRResourceManager.Instance.Load(AutoResourceDefine.MovieListPanel), transform, false);
                break;
            default:
                break;
        }
        if (go != null)
        {
            currentLevelTwoPanel = go.GetComponent<BasePanel>();
            currentLevelTwoPanel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Assigns rather than adds the handler, so only this one back action is installed, and the
    /// disable step clears it with null.
    /// </summary>
    private void EnableLevelTwoPanelGlobalOnBack()
    {
        ContextManager.Instance.OnCustomBack = GlobalOnBackToCloseLevel2Panel;
    }

    private void DisableLevelTwoPanelGlobalOnBack()
    {
        ContextManager.Instance.OnCustomBack = null;
    }

    /// <summary>
    /// Back while a level-two panel is shown goes through OnReturnBack, which only closes it when
    /// the home context is active.
    /// </summary>
    private void GlobalOnBackToCloseLevel2Panel()
    {
        OnReturnBack();
    }
    /// <summary>
    /// 关闭当前二级页面面板
    /// </summary>
    public void CloseLevel2Panel()
    {
        // Swaps the return button back to the exit button, tears down the level-two state through
        // ActiveLevel2Panel with None and brings back the level-one page slider.
        mainView.exitBtn.SetActive(true);
        mainView.returnBtn.SetActive(false);
        ActiveLevel2Panel(LevelTwoPanelType.None, false);
        if (currentLevelOnePanel != null)
        {
            currentLevelOnePanel.RecoverPageSlider();
        }
    }

    public void RecoverPanelsPageSlider()
    {
        // An open compilation panel has its own page slider, which takes priority over the
        // level-one slider.
        if (currentLevelTwoPanelType == LevelTwoPanelType.CompilationPanel)
        {
            (currentLevelTwoPanel as CompilationPanel).RecoverPageSlider();
        }
        else if (currentLevelOnePanel != null)
        {
            currentLevelOnePanel.RecoverPageSlider();
        }
    }

    /// <summary>
    /// 根据其他二级面板传来的实体就具体类型开启各二级面板，请求服务器返回数据
    /// </summary>
    /// <param name="data"></param>
    public void OpenLevel2Panel(ShopWindowData data, int pageNum = 1, bool justRefresh = false)
    {
     
        // On a plain open the exit button gives way to the return button and the page slider is
        // hidden before the request; a refresh keeps them as they are.
        if (!justRefresh)
        {
            mainView.exitBtn.SetActive(false);
            mainView.returnBtn.SetActive(true);
            mainView.pageSlider.gameObject.SetActive(false);
        }
        // Stored before the request so RefreshPanels can repeat this open later.
        LevelTwoEnterData = data;
        int mStamp = 0;
        switch (data.stype)
        {
            case ShopWindowType.Film:
                mStamp = GlobalUI.ShowWaiting();
                ShopWindowModel.Instance.GetFilmDetail(data.GetLinkCode(), delegate (WData d)
                {
                    GlobalUI.HideWaiting(mStamp);
                    // Container code, type and link value of the entry are copied onto the film
                    // detail before it is shown. A ProgramType of "vr" opens the live detail
                    // panel; any other value opens the film detail panel.
                    FilmDetailData detailData = d as FilmDetailData;
                    detailData.ContainerCode = data.ContainerCode;
                    detailData.ContainerStype = data.ContainerStype;
                    detailData.linkValueInContainer = data.linkArrangeValue;
                    if (detailData.ProgramType == "vr")
                    {
                        ActiveLevel2Panel(LevelTwoPanelType.LiveDetailPanel, justRefresh);
                        currentLevelTwoPanel.InitData(detailData).Open(pageNum, justRefresh);
                    }
                    else
                    {
                        ActiveLevel2Panel(LevelTwoPanelType.FilmDetailPanel, justRefresh);
                        currentLevelTwoPanel.InitData(detailData).Open(pageNum, justRefresh);
                    }
                });
                break;
            case ShopWindowType.Teleplay:
                mStamp = GlobalUI.ShowWaiting();
                ShopWindowModel.Instance.GetTVPlayDetail(data.GetLinkCode(), delegate (WData d)
                {
                    GlobalUI.HideWaiting(mStamp);
                    ActiveLevel2Panel(LevelTwoPanelType.TVDetailPanel, justRefresh);
                    currentLevelTwoPanel.InitData(d).Open(pageNum, justRefresh);
                });
                break;
            case ShopWindowType.Arrange:
                mStamp = GlobalUI.ShowWaiting();
                ShopWindowModel.Instance.GetArrangeDetail(data.GetLinkCode(), delegate (WData d)
                {
                    GlobalUI.HideWaiting(mStamp);
                    // Same split as at level one: BrandZoneData opens a compilation panel and
                    // other data a movie list panel, here on the level-two layer.
                    if (d is BrandZoneData)
                    {
                        ActiveLevel2Panel(LevelTwoPanelType.CompilationPanel, justRefresh);
                        currentLevelTwoPanel.InitData(d).Open(pageNum, justRefresh);
                    }
                    else
                    {
                        ActiveLevel2Panel(LevelTwoPanelType.MovieListPanel, justRefresh);
                        currentLevelTwoPanel.InitData(d).Open(pageNum, justRefresh);
                    }
                });
                break;
            case ShopWindowType.ContentPackage:
            case ShopWindowType.SingleBuyContentPackage:
                mStamp = GlobalUI.ShowWaiting();
                ShopWindowModel.Instance.GetContentPackageDetailWithPayed(data.GetLinkCode(), delegate (ContentPage d)
                {
                    GlobalUI.HideWaiting(mStamp);
                    // A returned content page opens a compilation panel; otherwise the movie list
                    // panel is opened.
                    if (d != null)
                    {
                        ActiveLevel2Panel(LevelTwoPanelType.CompilationPanel, justRefresh);
                        currentLevelTwoPanel.InitData(d).Open(pageNum, justRefresh);
                    }
                    else
                    {
                        ActiveLevel2Panel(LevelTwoPanelType.MovieListPanel, justRefresh);
                        currentLevelTwoPanel.InitData(d).Open(pageNum, justRefresh);
                    }
                });
                break;
            case ShopWindowType.Recommendpage:
                // A recommend page is not a level-two view: the level-two panel is closed and the
                // page is loaded on level one with data.code rather than the link code.
                CloseLevel2Panel();
                OpenOneLevelPanel(data.code, ShopWindowType.Recommendpage, pageNum, justRefresh);
                break;
            case ShopWindowType.ShowList:
                // A show list also goes to level one; OpenOneLevelPanel closes the level-two panel
                // in its callback on a plain open.
                OpenOneLevelPanel(data.GetLinkCode(), ShopWindowType.ShowList, pageNum, justRefresh);
                break;
            // Brand zones and unlisted types start no request here.
            case ShopWindowType.BrandZone:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Level-two counterpart of RecoverOneLevelPanel: the cached data is shown at once with the
    /// return button, then, when entry data was saved, OpenLevel2Panel re-requests it with
    /// justRefresh to refill the same panel.
    /// </summary>
    public void RecoverLevelTwoPanel(WData wd, LevelTwoPanelType type, ShopWindowData enterData, int pageNum)
    {
        mainView.exitBtn.SetActive(false);
        mainView.returnBtn.SetActive(true);
        mainView.pageSlider.gameObject.SetActive(false);
        // Called without justRefresh, so the back handler, blur and title hiding are set up as on
        // a normal open.
        ActiveLevel2Panel(type);
        currentLevelTwoPanel.InitData(wd).Open(pageNum, false);
        if (enterData != null)
        {
            OpenLevel2Panel(enterData, pageNum, true);
        }
    }

    /// <summary>
    /// With no level-one code or panel there is nothing to repeat, so the navigation bar is opened
    /// instead. Otherwise both levels are re-requested with justRefresh at their current pages; the
    /// level-two request only runs while its entry data is kept, which is not the case for a
    /// compilation panel opened from a level-one Arrange code.
    /// </summary>
    public void RefreshPanels()
    {
        if (string.IsNullOrEmpty(this.LevelOneEnterCode) || currentLevelOnePanel == null)
        {
            mainView.navigationBar.Open(false); 
        }
        else
        {
            OpenOneLevelPanel(this.LevelOneEnterCode, this.LevelOneEnterType, currentLevelOnePanel.CurrentPageNum, true);
            if (currentLevelTwoPanel != null && this.LevelTwoEnterData != null)
            {
                OpenLevel2Panel(this.LevelTwoEnterData, currentLevelTwoPanel.CurrentPageNum, true);
            }
        }
    }
    #region Wormhole Event

    /// <summary>
    /// While paused the back handler is removed, so back in another context does not close the
    /// level-two panel; OnResume restores it together with the return button and the side-panel
    /// blur.
    /// </summary>
    public void OnPause()
    {
        if (currentLevelTwoPanel != null)
        {
            DisableLevelTwoPanelGlobalOnBack();
        }
    }

    public void OnResume()
    {
        if (currentLevelTwoPanel != null)
        {
            mainView.exitBtn.SetActive(false);
            mainView.returnBtn.SetActive(true);
            EnableLevelTwoPanelGlobalOnBack();
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.BLUR_LEFT_AND_RIGHT_USERPANEL_EVENT, true);
        }
    }

    /// <summary>
    /// Clears the handler whether or not a level-two panel exists.
    /// </summary>
    public void OnExit()
    {
        DisableLevelTwoPanelGlobalOnBack();
    }

    public void OnReturnBack()
    {
        if (ContextManager.Instance.ActiveContext == ContextDefine.page_Home)
        {
            CloseLevel2Panel();
        }
    }
    #endregion

    #region ISlideHandler

    /// <summary>
    /// Left and right slides are forwarded as page-slider notifications; other directions post
    /// nothing.
    /// </summary>
    public void OnSlide(AxisEventData eventData)
    {
        if (eventData.moveDir == MoveDirection.Left)
        {
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.PAGESLIDER_Left_EVENT, null);
        }
        else if (eventData.moveDir == MoveDirection.Right)
        {
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.PAGESLIDER_RIGHT_EVENT, null);
        }
    }
    #endregion


    /// <summary>
    /// 关键决定一级面板的背景模糊
    /// </summary>
    /// <param name="isTranslucent"></param>
    private void TranslucentOneLevelPanel(bool isTranslucent)
    {
        // Alpha 0.3 dims the level-one panel behind a level-two panel and false restores 1; the
        // panel's root object needs a CanvasGroup.
        if (currentLevelOnePanel != null)
        {
            currentLevelOnePanel.GetComponent<CanvasGroup>().alpha = !isTranslucent ? 1f : 0.3f;
        }
    }

    /// <summary>
    /// 关键决定一级面板的显示
    /// </summary>
    /// <param name="isTranslucent"></param>
    private void FullTranslucentOneLevelPanel(bool isTranslucent)
    {
        // Alpha 0.01 leaves the level-one panel nearly invisible behind a compilation panel.
        if (currentLevelOnePanel != null)
        {
            currentLevelOnePanel.GetComponent<CanvasGroup>().alpha = !isTranslucent ? 1f : 0.01f;
        }
    }
}
