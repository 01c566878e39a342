/*
 * Drives the home screen's main view. On entry it rebuilds the right-hand panel and rewires the
 * search button. It subscribes handlers for canvas dimming, page-slider control, level-two panel
 * opening and panel refresh. It then either restores the navigation bar, top tag bar and level
 * one/two panels from a MainViewRecoverData bundle on ContextDefine.page_Home, or opens the
 * navigation bar fresh. On exit it snapshots that state into a new MainViewRecoverData, adds it to
 * the exiting context and removes the same handlers. Pause and resume swap the navigation bar,
 * panels and exit button against the return button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using RallaLia.UI;
using RallaLia;
using UnityEngine.Events;

public class MainView : UIView
{
    public TopTagBar topTagBar;
    public PageSlider pageSlider;
    public GameObject returnBtn;
    public GameObject exitBtn;
    public PanelManager panelsManager;
    public GameObject bottomBtns;
    public ViewTitle viewTitle;
    private NavigationBar m_navigaionBar;
    /// <summary>
    /// Lazily instantiates the NavigationBarCanvas prefab on first access and takes the
    /// NavigationBar from its children. It sets the bar's mainView back-reference, which
    /// NavigationBar.Open and ChangeChannel dereference. OnExit and OnPause go through this getter
    /// too, so they also create the bar if it does not exist yet.
    /// </summary>
    public NavigationBar navigationBar
    {
        get
        {
            if (m_navigaionBar == null)
            {
                GameObject obj = GameObject.Instantiate(VRResourceManager.Instance.Load(AutoResourceDefine.NavigationBarCanvas)) as GameObject;
                this.m_navigaionBar = obj.GetComponentInChildren<NavigationBar>();
                m_navigaionBar.mainView = this;
            }
            return m_navigaionBar;
        }
    }

    /// <summary>
    /// Looks up the home page bundle on every read; the `as` cast yields null when the stored
    /// object is not a MainViewRecoverData. NavigationBar.Open(true) reads through this property,
    /// so the bundle must still be present while the navigation bar is restored.
    /// </summary>
    public MainViewRecoverData recoverData
    {
        get
        {
            return ContextDefine.page_Home.GetBundle(GlobalDefine.CONTEXT_BUNDLE_KEY_MAINVIEW_RECOVERDATA) as MainViewRecoverData;
        }
    }
    public Button m_SearchBtn;

    private BaseContext mContext;

    /// <summary>
    /// Holds child 0 of the instantiated HomePageRightView prefab, not the instantiated root
    /// itself.
    /// </summary>
    private GameObject pageRightView;
    //初始化右侧面板
    private void InstantiateRightPanel()
    {
        if (pageRightView != null)
        {
            // Destroys the parent, the instantiated prefab root, so each OnEnter replaces the
            // earlier instance instead of stacking another copy.
            GameObject.Destroy(pageRightView.transform.parent != null ? pageRightView.transform.parent.gameObject : pageRightView);
        }
        pageRightView = GameObject.Instantiate(VRResourceManager.Instance.Load(AutoResourceDefine.HomePageRightView)) as GameObject;
        pageRightView = pageRightView.transform.GetChild(0).gameObject;
    }

    private void InitSearchBtn()
    {
        // Removing before adding keeps exactly one OpenSearchView listener, however many times
        // OnEnter runs.
        m_SearchBtn.onClick.RemoveListener(OpenSearchView);
        m_SearchBtn.onClick.AddListener(OpenSearchView);
    }

    private void OpenSearchView()
    {
        SynSingleton<ActivityLogMgr>.Instance.SingleClickLog("SearchClick");
        ContextManager.Instance.Show(ContextDefine.panel_search);
    }

    /// <summary>
    /// Runs on each entry, so the right panel and the search listener are replaced every time;
    /// listeners are removed in OnExit, the right panel is not.
    /// </summary>
    public override void OnEnter(BaseContext context)
    {

        this.bottomBtns.SetActive(true);
        this.InstantiateRightPanel();
        this.InitSearchBtn();
        // Kept so OnClickReturnBtn can tell whether this view's context is the active one.
        this.mContext = context;
        base.OnEnter(context);
        // Each AddObsever here has a matching RemoveObsever in OnExit with the same method group;
        // a handler added without its pair keeps firing after exit.
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.ENABLE_MAINCANVAS_EVENT, EnableLeftAndRightCanvasGroup);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.ENABLE_RIGHT_USERPANEL_EVENT, EnableRightCanvasGroup);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.BLUR_LEFT_AND_RIGHT_USERPANEL_EVENT, BlurLeftAndRightCanvasGroup);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.INIT_PAGESLIDER_EVENT, SetPageSlider);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.PAGESLIDER_Left_EVENT, PageSliderLeftClick);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.PAGESLIDER_RIGHT_EVENT, PageSliderRightClick);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.OPEN_COMPILCATION_PANEL, OpenCompilcationPanel);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.REFRESH_LEVELONEANDTWOPANELS, RefreshLevelOneAndTwoPanels);

        // The recover branch runs only when a previous OnExit left state on the home page bundle;
        // otherwise the navigation bar requests its channel list anew.
        if (ContextDefine.page_Home.ExistBundle(GlobalDefine.CONTEXT_BUNDLE_KEY_MAINVIEW_RECOVERDATA))
        {
            this.navigationBar.Open(true);
            if (topTagBar == null)
            {
                Debug.LogError("topTagBar is null！");
            }
            // The restored navigation item is cast to OneLevelChannelData for IsHome, so the saved
            // activatedNgItemData must be of that type.
            topTagBar.Open(recoverData.toptagData, (recoverData.activatedNgItemData as OneLevelChannelData).IsHome, true);
            panelsManager.RecoverOneLevelPanel(recoverData.oneLevelData, recoverData.oneLevelStype, recoverData.oneLevelEnterCode, recoverData.oneLevelEnterType,recoverData.oneLevelPageNum);
            // A level-two panel is restored only if one was open when the state was saved.
            if (recoverData.twoLevelData != null)
            {
                panelsManager.RecoverLevelTwoPanel(this.recoverData.twoLevelData, this.recoverData.twoLevelStype, recoverData.twoLevelEnterData,recoverData.twoLevelPageNum);
            }
            // Popped last because every restore call above, including navigationBar.Open(true),
            // reads through recoverData.
            ContextDefine.page_Home.PopBundle(GlobalDefine.CONTEXT_BUNDLE_KEY_MAINVIEW_RECOVERDATA);
        }
        else
        {
            this.navigationBar.Open();
        }
    }

    public override void OnExit(BaseContext context)
    {
        // This local shadows the recoverData property; it is a fresh snapshot, not the object that
        // was restored on entry.
        MainViewRecoverData recoverData = new MainViewRecoverData();
        recoverData.navigationData = this.navigationBar.Data;
        recoverData.activatedNgItemData = navigationBar.nowSelectedItemData;
        recoverData.navigationScrollPos = navigationBar.nowScrollPos;

        recoverData.toptagData = topTagBar.TData;
        recoverData.activatedToptag = topTagBar.SelectedItemData;

        recoverData.oneLevelEnterCode = panelsManager.LevelOneEnterCode;
        recoverData.oneLevelEnterType = panelsManager.LevelOneEnterType;
        recoverData.oneLevelData = this.panelsManager.CurrentLevelOneData;
        recoverData.oneLevelStype = this.panelsManager.OneLevelType;
        recoverData.oneLevelPageNum = panelsManager.CurrentOneLevelPageNum;


        recoverData.twoLevelEnterData = panelsManager.LevelTwoEnterData;
        recoverData.twoLevelData = this.panelsManager.CurrentLevelTwoData;
        recoverData.twoLevelStype = this.panelsManager.TwoLevelType;
        recoverData.twoLevelPageNum = panelsManager.CurrentTwoLevelPageNum;
        // Stored before panelsManager.OnExit runs, because the panel values above are read from
        // the panel manager first.
        context.AddBundle(GlobalDefine.CONTEXT_BUNDLE_KEY_MAINVIEW_RECOVERDATA, recoverData);
        panelsManager.OnExit();
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.ENABLE_MAINCANVAS_EVENT, EnableLeftAndRightCanvasGroup);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.ENABLE_RIGHT_USERPANEL_EVENT, EnableRightCanvasGroup);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.BLUR_LEFT_AND_RIGHT_USERPANEL_EVENT, BlurLeftAndRightCanvasGroup);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.INIT_PAGESLIDER_EVENT, SetPageSlider);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.PAGESLIDER_Left_EVENT, PageSliderLeftClick);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.PAGESLIDER_RIGHT_EVENT, PageSliderRightClick);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.OPEN_COMPILCATION_PANEL, OpenCompilcationPanel);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.REFRESH_LEVELONEANDTWOPANELS, RefreshLevelOneAndTwoPanels);

        //隐藏面板
        //退出界面隐藏左右面板
        this.EnableLeftAndRightCanvasGroup(false);

        base.OnExit(context);
    }

    /// <summary>
    /// While paused only the return button stays usable; the page slider is hidden along with the
    /// panels.
    /// </summary>
    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
        this.navigationBar.gameObject.SetActive(false);
        this.panelsManager.transform.parent.gameObject.SetActive(false);
        this.panelsManager.OnPause();
        this.exitBtn.SetActive(false);
        this.pageSlider.gameObject.SetActive(false);
        this.returnBtn.SetActive(true);
    }

    /// <summary>
    /// pageSlider is not reactivated directly; RecoverPanelsPageSlider is called after the panels'
    /// parent is shown again.
    /// </summary>
    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        this.navigationBar.gameObject.SetActive(true);
        this.exitBtn.SetActive(true);
        this.returnBtn.SetActive(false);
        this.panelsManager.transform.parent.gameObject.SetActive(true);
        this.panelsManager.RecoverPanelsPageSlider();
        this.panelsManager.OnResume();
    }


    /// <summary>
    /// Payload for OPEN_COMPILCATION_PANEL. The handler unboxes it with a direct cast, so posting
    /// any other type or null throws.
    /// </summary>
    public struct OpenPanelArgs
    {
        public OpenPanelArgs(ShopWindowType s, string code)
        {
            this.windowType = s;
            this.linkCode = code;
        }

        public ShopWindowType windowType;
        public string linkCode;
    }

    #region 右侧面板相关


    //显示或隐藏所有面板，包括左右两侧
    private void EnableLeftAndRightCanvasGroup(object ob)
    {
        // ob must be a boxed bool; any other payload throws on this cast.
        bool isOn = (bool)ob;
        // The true flag marks the 0.1 dimming as temporary, so the bar's stored CanvasAlpha
        // survives and is restored when isOn is true.
        this.navigationBar.SetCanvasGroupAlpha(isOn?this.navigationBar.CanvasAlpha:0.1f,true);
        this.navigationBar.SetCanvasGroupInterable(isOn);

        // The true argument includes inactive children, so the view is found even while hidden.
        HomePageRightView view = pageRightView.GetComponentInChildren<HomePageRightView>(true);
        view.SetCanvasGroupAlpha(isOn ? view.CanvasAlpha : 0.1f,true);
        view.SetCanvasGroupInterable(isOn);

        // The CanvasGroup on this view's parent is added on demand. Switching off dims it to 0.1
        // and stops both interaction and raycasts.
        CanvasGroup group = transform.parent.GetComponent<CanvasGroup>();
        if (group == null)
        {
            group = transform.parent.gameObject.AddComponent<CanvasGroup>();
        }
        group.interactable = isOn;
        group.blocksRaycasts = isOn;
        group.alpha = isOn?1:0.1f;
    }

    //显示或隐藏右侧所有面板
    private void EnableRightCanvasGroup(object ob)
    {
        bool isOn = (bool)ob;
        // Unlike the dimming above, this fully hides the right view (alpha 0) or shows it at 1.
        pageRightView.GetComponentInChildren<HomePageRightView>(true).SetCanvasGroupAlpha((isOn)?1:0f);
        pageRightView.GetComponentInChildren<HomePageRightView>(true).SetCanvasGroupInterable(isOn);
    }

    //改变左右两侧面板透明度
    private void BlurLeftAndRightCanvasGroup(object ob)
    {
        bool isBlur = (bool)ob;
        // No temporary flag is passed, so NavigationBar stores 0.4 and 0.9 as its persistent alpha
        // and scale; OnPointerExit returns the bar to these blurred values.
        this.navigationBar.SetCanvasGroupAlpha(isBlur ? 0.4f : 1f);
        this.navigationBar.SetLocalScale(isBlur ? 0.9f : 1f);
        pageRightView.GetComponentInChildren<HomePageRightView>(true).SetCanvasGroupAlpha(isBlur ? 0.4f : 1f);
        pageRightView.GetComponentInChildren<HomePageRightView>(true).SetLocalScale(isBlur ? 0.9f : 1f);
    }
   

    //四级标题界面隐藏toptag和标题
    public void HideTitleAndTopTagBar(bool isHide)
    {
        // The search button is hidden together with the tag bar and the title.
        topTagBar.gameObject.SetActive(!isHide);
        viewTitle.gameObject.SetActive(!isHide);
        m_SearchBtn.gameObject.SetActive(!isHide);
    }


    #endregion


    #region PageSlider相关方法

    private void SetPageSlider(object ob)
    {
        // A null or wrongly typed payload makes data null and the next line throws.
        PageSliderInitData data = ob as PageSliderInitData;
        // The slider is shown only for more than one page. With isQuiet, visibility is left as it
        // is, but values are still applied. Example: max 3, current 2, quiet keeps the slider's
        // active state and sets it to page 2 of 3.
        if (data.maxPageNum > 1)
        {
            if(!data.isQuiet)
            {
                this.pageSlider.gameObject.SetActive(true);
            }
            // maxPageNum must be set before CurretnValue, because the current-page setter compares
            // against the maximum to choose which buttons to disable.
            this.pageSlider.maxPageNum = data.maxPageNum;
            this.pageSlider.CurretnValue = data.currentNum;
            this.pageSlider.onChangePageNumEvent = data.openPageEvent;
        }
        else 
        {
            if (!data.isQuiet)
            {
                this.pageSlider.gameObject.SetActive(false);
            }
        }
    }

    private void PageSliderLeftClick(object o)
    {
        // Notifications are ignored while the slider is hidden or disabled, so a paused view
        // cannot page.
        if(pageSlider.isActiveAndEnabled)
            this.pageSlider.OnClickLeftBtn();
    }

    private void PageSliderRightClick(object o)
    {
        if (pageSlider.isActiveAndEnabled)
            this.pageSlider.OnClickRightBtn();
    }
    #endregion


    #region 推荐页广告位专用模块

    private void OpenCompilcationPanel(object o)
    {
        // Unboxes the OpenPanelArgs struct and turns it into a ShopWindowData for the level-two
        // panel.
        OpenPanelArgs args = (OpenPanelArgs)o;

        ShopWindowData data = new ShopWindowData();
        data.stype = args.windowType;
        data.linkArrangeValue = args.linkCode;
        panelsManager.OpenLevel2Panel(data, 1, false);
    }
    #endregion

    #region 点击事件
    /// <summary>
    /// 收藏删除操作时，刷新界面
    /// </summary>
    /// <param name="o"></param>
    private void RefreshLevelOneAndTwoPanels(object o)
    {
        panelsManager.RefreshPanels();
    }

    public void OnClickReturnBtn()
    {
        // When this view is on top, back navigation is handled inside the panel stack. Otherwise
        // another context is active and the global back notification is posted.
        if (ContextManager.Instance.ActiveContext == mContext)
        {
            panelsManager.OnReturnBack();
        }
        else
        {
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.GLOBAL_ONBACK, null);
        }
    }

    public void OnClickExitBtn()
    {
        Application.Quit();
    }

    #endregion

}

/// <summary>
/// The only constructor always assigns currentNum, so its initializer of 1 never takes effect.
/// </summary>
public class PageSliderInitData
{
    public int maxPageNum;
    public System.Action<int> openPageEvent;
    public bool isQuiet;
    public int currentNum = 1;

    public PageSliderInitData(int max, int current, System.Action<int> callBack, bool quiet = false)
    {
        maxPageNum = max;
        currentNum = current;
        openPageEvent = callBack;
        isQuiet = quiet;
    }
}

/// <summary>
/// Filled field by field in MainView.OnExit and consumed in MainView.OnEnter and
/// NavigationBar.Open; both page numbers default to 1.
/// </summary>
public class MainViewRecoverData
{
    public WData navigationData;
    public WData activatedNgItemData;
    public float navigationScrollPos;
    public WData toptagData;
    public WData activatedToptag;
    public string oneLevelEnterCode;
    public ShopWindowType oneLevelEnterType;
    public WData oneLevelData;
    public PanelManager.LevelOnePanelType oneLevelStype;
    public ShopWindowData twoLevelEnterData;
    public WData twoLevelData;
    public PanelManager.LevelTwoPanelType twoLevelStype;
    public int oneLevelPageNum = 1;
    public int twoLevelPageNum = 1;
}
