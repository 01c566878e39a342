/*
 * Runs the home page's right-hand panel: login and register buttons, the user's nickname and
 * avatar, the coin balance, a red dot for subscription updates, and the side menu buttons. Awake
 * registers NotificationCenter observers that set each menu button's Selected flag. Start
 * registers for new content and user-info changes, fills in the user info and requests the coin
 * balance; OnDestroy removes these observers. Menu handlers pop one view when a page other than
 * home is active before showing their page, and the redeem-code and subscribe pages need a login
 * first. Hovering the panel shows it at full alpha and scale for the moment, and leaving it
 * restores the stored baseline values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RallaLia.UI;
using RallaLia.Data;
using LitJson;
using System;
using DG.Tweening;
using UnityEngine.EventSystems;


public class HomePageRightView : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Its Image and child Text are used: the Text shows the nickname, and the Image's
    /// raycastTarget is on only while logged out.
    /// </summary>
    public GameObject Username;
    public RawImage UserIcon;
    public Texture default_icon;
    public GameObject androidBtnRoot;
    public GameObject iosBtnRoot;
    public SelectedableBtn Local_media_btn;
    public SelectedableBtn Browse_history_btn;
    public SelectedableBtn Operation_guide_btn;
    public SelectedableBtn Redeem_code_btn;
    public SelectedableBtn Subscribe_btn;
    public SelectedableBtn Whaleycoin_btn;
    public SelectedableBtn Operation_guide_btn_IOS;
    public SelectedableBtn Redeem_code_btn_IOS;
    public SelectedableBtn Browse_history_btn_ForIOS;
    /// <summary>
    /// Prompt used by the confirm dialog that OnRedeemCode and OnSubscribe show to users who are
    /// not logged in.
    /// </summary>
    private string app_tips = "需要登录才能查看，确定返回App竖屏模式进行登录吗？";
    private string Third_tips = "需要登录才能查看，确定进行登录吗？";
    private string logout_tips = "确定要退出登录吗？";
    public Button Login_Btn;
    public Button Registe_Btn;
    /// <summary>
    /// Baseline alpha that OnPointerExit restores; only non-temporary SetCanvasGroupAlpha calls
    /// change it.
    /// </summary>
    private float canvasAlpha = 1;
    /// <summary>
    /// Baseline scale that OnPointerExit restores; only non-temporary SetLocalScale calls change
    /// it.
    /// </summary>
    private float canvasScale = 1;
    /// <summary>
    /// Mirrors the last SetCanvasGroupInterable call; the hover effects are skipped while it is
    /// false.
    /// </summary>
    private bool isInteractable = true;


    public Text WhalyeCoinText;
    /// <summary>
    /// Raw "data" string from the last successful coin response. It is null until one arrives, and
    /// OnMivetixCoinButton passes it on as it is.
    /// </summary>
    private string whalyecoinValue;

    //订阅更新红点
    public Image NewUpdata_img;

    void Awake()
    {
        // Starts with the Android button set shown and the iOS set hidden; no code here switches
        // them.
        androidBtnRoot.SetActive(true);
        iosBtnRoot.SetActive(false);

        NotificationCenter.GetInstance().AddObsever(NotificationDefine.ACTIVE_LOCALMEDIA_TOOGLE, inactiveLoacalToggle);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.ACTIVE_OPERATION_TOGGLE, inactiveOperationToggle);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.ACTIVE_BROWSEHISTORY_TOGGLE, SetActiveBrowseHistoryToggle);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.ACTIVE_REDEEMCODE_TOGGLE, SetActiveRedeemCodeToggle);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.ACTIVE_SUBSCRIBE_TOGGLE, SetActiveSubscribeToggle);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.ACTIVE_WHALEYCOIN_TOGGLE, SetActiveWhaleycoinToggle);
        // Only a logged-out user's username image takes pointer raycasts; LoginResult keeps this
        // in step when the login state changes.
        bool isLogin = RallaLia.Data.PluginDataManager.GetInstance().isLogin();
        if (isLogin)
        {
            this.Username.GetComponent<Image>().raycastTarget = false;
        }
        else
        {
            this.Username.GetComponent<Image>().raycastTarget = true;
        }
       
    }
    void OnDestroy()
    {
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.ACTIVE_LOCALMEDIA_TOOGLE, inactiveLoacalToggle);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.ACTIVE_OPERATION_TOGGLE, inactiveOperationToggle);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.ACTIVE_BROWSEHISTORY_TOGGLE, SetActiveBrowseHistoryToggle);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.ACTIVE_REDEEMCODE_TOGGLE, SetActiveRedeemCodeToggle);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.ACTIVE_SUBSCRIBE_TOGGLE, SetActiveSubscribeToggle);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.ACTIVE_WHALEYCOIN_TOGGLE, SetActiveWhaleycoinToggle);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.PLUGIN_DATA_USERINFO_CHANGED, LoginResult);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.LOGIN_RESULT, LoginResult);
        // This key must be built from the same string as in Start, because the observer is found
        // by that hash.
        NotificationCenter.GetInstance().RemoveObsever("new_content".GetHashCode(),CheckoutSubscribeUpdate);


        //订阅更新红点隐藏
        this.NewUpdata_img.gameObject.SetActive(false);
    }
    // Use this for initialization
    void Start()
    {
        // Registered here rather than in Awake, and removed again in OnDestroy together with the
        // Awake observers.
        NotificationCenter.GetInstance().AddObsever("new_content".GetHashCode(), CheckoutSubscribeUpdate);
        GetUserInfo();
        SetMivetixCoinInfo();
        Login_Btn.onClick.AddListener(OnLoginBtn);
        Registe_Btn.onClick.AddListener(OnRegisteBtn);

        // LoginResult reruns each time user info changes, so a later login or logout updates the
        // panel.
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.PLUGIN_DATA_USERINFO_CHANGED, LoginResult);
    }
    #region 右边视图
    /// <summary>
    /// Returns the stored baseline, not the CanvasGroup's current alpha, which can be 1.0 during a
    /// hover.
    /// </summary>
    public float CanvasAlpha
    {
        get { return canvasAlpha; }
    }
    /// <summary>
    ///订阅更新红点显示
    /// </summary>
    /// <param name="x"></param>
    public void CheckoutSubscribeUpdate(object x)
    {
        this.NewUpdata_img.gameObject.SetActive(true);
    }

    /// <summary>
    ///  ///置界面透明度
    /// </summary>
    /// <param name="alpha">0.0 - 1.0</param>
    /// <param name="isTempory">
    /// true 设置透明度为临时，不影响canvasAlpha值，main视图缩小时需要该参数为true否则标题栏透明度会擦出问题 false设置基准值
    /// </param>
    public void SetCanvasGroupAlpha(float alpha, bool isTempory = false)
    {
        // Adds the CanvasGroup the first time it is needed; SetCanvasGroupInterable does the same.
        CanvasGroup cg = this.GetComponent<CanvasGroup>();
        if (cg == null)
        {
            cg = this.gameObject.AddComponent<CanvasGroup>();
        }
        // Example: the baseline is 0.5, hovering sets 1.0 temporarily, and leaving sets 0.5 again
        // because canvasAlpha was never overwritten.
        if (!isTempory)
            canvasAlpha = alpha;
        cg.alpha = alpha;
    }


    /// <summary>
    /// 禁用界面响应
    /// </summary>
    /// <param name="isOn"></param>
    public void SetCanvasGroupInterable(bool isOn)
    {
        CanvasGroup cg = this.GetComponent<CanvasGroup>();
        if (cg == null)
        {
            cg = this.gameObject.AddComponent<CanvasGroup>();
        }
        // Turns off both interactable and blocksRaycasts, so the panel neither reacts nor catches
        // pointer events, and the hover effects stop as well.
        cg.interactable = isOn;
        cg.blocksRaycasts = isOn;
        isInteractable = isOn;
    }

    /// <summary>
    /// 设置界面旋转中心是根节点本身
    /// </summary>
    /// <param name="scale">
    /// canvasScale
    /// </param>
    /// <param name="isTempory">true 设置透明度为临时，不影响canvasScale值，main视图缩小时需要该参数为true否则标题栏会擦出问题  
    /// false设置基准值
    /// </param>
    public void SetLocalScale(float scale, bool isTempory = false)
    {
        if (!isTempory)
            canvasScale = scale;
        // Tweens the scale over 0.2 seconds; the baseline above is stored at once, before the
        // tween ends.
        this.transform.DOScale(scale, 0.2f);
    }
    #endregion
    #region

    void inactiveLoacalToggle(object x)
    {
        // Each toggle handler casts its payload to bool, so a notification posted without a bool
        // throws InvalidCastException.
        Local_media_btn.Selected = (bool)x;
    }
    void inactiveOperationToggle(object x)
    {
        Operation_guide_btn.Selected = (bool)x;
    }

    void SetActiveBrowseHistoryToggle(object x)
    {
        Browse_history_btn.Selected = (bool)x;
    }

    void SetActiveRedeemCodeToggle(object x)
    {
        Redeem_code_btn.Selected = (bool)x;

    }

    void SetActiveSubscribeToggle(object x)
    {
        Subscribe_btn.Selected = (bool)x;
    }
    void SetActiveWhaleycoinToggle(object x)
    {
        Whaleycoin_btn.Selected = (bool)x;
    }
    #endregion
    #region Get UserInfo from pluginManager


    protected void GetUserInfo()
    {
        // Called once from Start. When logged in it loads the avatar, hides the login widgets and
        // opens the persistent connection keyed by the user's mwid.
        bool isLogin = RallaLia.Data.PluginDataManager.GetInstance().isLogin();
        if (isLogin)
        {
            LoadUserIconFromCache();
            this.Login_Btn.gameObject.SetActive(false);
            this.Registe_Btn.gameObject.SetActive(false);
            this.Username.gameObject.SetActive(true);
            //持久化连接
            PersistentConnectManager.Instance.Login(RallaLia.Data.PluginDataManager.GetInstance().userInfo.mwid.ToString());
            Debug.Log("PersistentConnectManager==uid==>" + RallaLia.Data.PluginDataManager.GetInstance().userInfo.mwid);

            Debug.Log("PersistentConnectManager.Instance.Start==1111111111111111>");
        }
        else
        {
            this.Login_Btn.gameObject.SetActive(true);
            this.Registe_Btn.gameObject.SetActive(true);
            this.Username.gameObject.SetActive(false);

        }

    }
    /// <summary>
    /// Runs on user-info changes. On login it fills the profile and asks the level one and two
    /// panels to refresh. The logged-out branch shows the login widgets, resets the avatar and
    /// re-enables the username raycast.
    /// </summary>
    protected void LoginResult(object x)
    {
        // Same show/hide logic as GetUserInfo, but it also refreshes the level one and two panels
        // and keeps the username raycast in step.
        bool isLogin = RallaLia.Data.PluginDataManager.GetInstance().isLogin();
        if (isLogin)
        {
            SetUserInfo();
            this.Login_Btn.gameObject.SetActive(false);
            this.Registe_Btn.gameObject.SetActive(false);
            this.Username.gameObject.SetActive(true);
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.REFRESH_LEVELONEANDTWOPANELS);
            this.Username.GetComponent<Image>().raycastTarget = false;
        }
        else
        {
            this.Login_Btn.gameObject.SetActive(true);
            this.Registe_Btn.gameObject.SetActive(true);
            this.Username.gameObject.SetActive(false);
            // Puts back the default avatar so the last user's picture is not left on screen after
            // logout.
            UserIcon.texture = default_icon;
       
            this.Username.GetComponent<Image>().raycastTarget = true;
        }


    }
    protected void LoadUserIconFromCache()
    {


        // Passing true includes inactive children, so the nickname is set even while Username is
        // still hidden.
        this.Username.GetComponentInChildren<Text>(true).text = RallaLia.Data.PluginDataManager.GetInstance().userInfo.nickname;

        string url = RallaLia.Data.PluginDataManager.GetInstance().userInfo.avater;
        Debug.Log("解码前url===>" + url);
        // The stored avatar URL is escaped and is decoded before the texture is requested.
        string uiUrl = WWW.UnEscapeURL(url);
        StartCoroutine(GetTexture(uiUrl));

    }

    protected void SetUserInfo()
    {
        this.Username.GetComponentInChildren<Text>(true).text = RallaLia.Data.PluginDataManager.GetInstance().userInfo.nickname;

        string url = RallaLia.Data.PluginDataManager.GetInstance().userInfo.avater;
        Debug.Log("解码前url===>" + url);
        string uiUrl = WWW.UnEscapeURL(url);
        StartCoroutine(GetTexture(uiUrl));
        Debug.Log("解码后ur==>" + uiUrl);

        Task task = new Task(GetTexture(uiUrl), false, true);

    }

    protected IEnumerator GetTexture(string url)
    {
        // Requests the head icon at 128x128 and waits for it. The texture is assigned only when
        // the load reports isDone; otherwise the current icon stays.
        TexureResult result = TextureManager.LoadHeadIconAsync(url, 128, 128);
        yield return result;

        if (result.isDone)
        {
            UserIcon.texture = result.texture;
        }
    }
    public void OnRegisteBtn()
    {
        Task task = new Task(WaitSecond("注册"));
    }
    public void OnLoginBtn()
    {
        Task task = new Task(WaitSecond("登入"));

    }
    private IEnumerator WaitSecond(string message)
    {

        // Shows the pay-tip window first; the plugin request below is sent only after the
        // three-second wait.
        Singleton<PayMediaWarningManager>.Instance.CheckPaycallBack(showType.Pay_BuyTipType, string.Empty, 3);

        yield return new WaitForSeconds(3f);

        //避免出现两个UI界面
        if (message == "注册")
        {
            // The message is compared with the exact literals passed by OnRegisteBtn, OnLoginBtn
            // and OnSureBtn; any other string sends nothing.
            PluginInterface.SendMessageToPlugin("requireRegister", string.Empty, string.Empty);
            Debug.Log("注册功能");
        }
        else if (message == "登入")
        {

            PluginInterface.SendMessageToPlugin("requireToken", string.Empty, string.Empty);
            Debug.Log("登入功能");
        }

    }
    public void OnMivetixCoinButton()
    {
        Debug.Log("MivetixCoin Button is clicked");
        // A user who is not logged in is sent to the login panel, and the coin button is
        // deselected so it does not stay highlighted.
        if (!PluginDataManager.GetInstance().isLogin())
        {
            ContextManager.Instance.Show(ContextDefine.panel_UserLogin);
            SetActiveWhaleycoinToggle(false);
            return;
        }
        Debug.Log("go to the view ");
        // Passes the last balance string, which is null if no successful response has arrived yet.
        ContextDefine.panel_MivetixCoin.AddBundle("mivetixCoinData", whalyecoinValue);
        ContextManager.Instance.Show(ContextDefine.panel_MivetixCoin);
        // The click is logged only when the coin panel actually opens.
        SynSingleton<ActivityLogMgr>.Instance.SingleClickLog("CoinClick");
    }

    private void SetMivetixCoinInfo()
    {
        // No request is made while logged out, so the label keeps the text set on it in the scene.
        if (PluginDataManager.GetInstance().isLogin())
        {
            Mivetix.Seldador.SmurfsHttpInterface.Instance.GetRentevioCoin(PluginDataManager.GetInstance().userInfo.mwid.ToString(), GetMivetixCoinResponse);

        }
    }
    private void GetMivetixCoinResponse(JsonData jsondate)
    {
        Debug.Log("Get MivetixCoin value response： " + jsondate.ToJson());
        // The code is compared as the string "200"; any other value, including a missing balance,
        // takes the failure branch.
        string showCode = jsondate["code"].ToString();
        if (showCode == "200")
        {
            string value = jsondate["data"].ToString();
            whalyecoinValue = value;
            Debug.Log("Get MivetixCoin value successfully:" + value);
            // An integer value is padded by D4 to at least four digits, so 25 shows as 0025 and
            // 1234 stays 1234. Any other value is shown as received.
            long coin;
            string shown = long.TryParse(value, out coin) ? coin.ToString("D4") : value;
            WhalyeCoinText.text = "鲸币(余额" + shown + ")";

            {
                string str = "鲸币余额：" + shown;
                // Stores the formatted balance for the coin panel to read when it is shown.
                ContextDefine.panel_MivetixCoin.AddBundle("WhaleycoinAmount", str);
            }
        }
        else
        {
            // On failure the label loses its balance, while whalyecoinValue keeps any earlier
            // value.
            Debug.LogError("获取WhaleyCoin失败！" + jsondate["msg"].ToString());
            string msg_decode = System.Text.RegularExpressions.Regex.Unescape(jsondate["msg"].ToString());
            WhalyeCoinText.text = "鲸币";

        }
    }
    #endregion

    public void OnLocalMedia()
    {

        // Pops one view when a page other than home is active, so the new page opens over home;
        // the next two handlers do the same.
        if (ContextManager.Instance.ActiveContext != ContextDefine.page_Home)
        {
            ContextManager.Instance.PopView();
        }

        ContextManager.Instance.Show(ContextDefine.page_LocalManager);
    }

    public void OnOperationGuide()
    {

        if (ContextManager.Instance.ActiveContext != ContextDefine.page_Home)
        {
            ContextManager.Instance.PopView();
        }

        ContextManager.Instance.Show(ContextDefine.page_OperationGuide);
    }

    public void OnBrowseHistory()
    {
        if (ContextManager.Instance.ActiveContext != ContextDefine.page_Home)
        {
            ContextManager.Instance.PopView();
        }

        ContextManager.Instance.Show(ContextDefine.page_BrowseHistory);
    }

    public void OnRedeemCode()
    {
        bool isLogin = RallaLia.Data.PluginDataManager.GetInstance().isLogin();
        // The redeem-code page needs a login; otherwise the user is asked to log in through the
        // confirm dialog.
        if (isLogin)
        {
            if (ContextManager.Instance.ActiveContext != ContextDefine.page_Home)
            {
                ContextManager.Instance.PopView();
            }

            ContextManager.Instance.Show(ContextDefine.page_RedeemCode);
        }
        else
        {
            //没登录过
            Singleton<PayMediaWarningManager>.Instance.ConfirmAndCancleShow(showType.Nor_ConfirmAndCancleWindow, app_tips, OnSureBtn, OnCancleBtn);
        }
    }

    public void OnSubscribe()
    {
        bool isLogin = RallaLia.Data.PluginDataManager.GetInstance().isLogin();
        if (isLogin)
        {
            if (ContextManager.Instance.ActiveContext != ContextDefine.page_Home)
            {
                ContextManager.Instance.PopView();
            }

            ContextManager.Instance.Show(ContextDefine.page_Subscribe);
        }
        else
        {
            Singleton<PayMediaWarningManager>.Instance.ConfirmAndCancleShow(showType.Nor_ConfirmAndCancleWindow, app_tips, OnSureBtn, OnCancleBtn);
        }
        // The red dot is cleared on each call, whether or not the user is logged in.
        this.NewUpdata_img.gameObject.SetActive(false);
    }

    public void OnUserNameClicked()
    {
    }

    public void OnSureBtn()
    {
        Task task = new Task(WaitSecond("登入"));
        // Starts the delayed token request, then posts a notification that reaches
        // SetActiveRedeemCodeToggle here and deselects the redeem button.
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_REDEEMCODE_TOGGLE, false);
    }
    public void OnCancleBtn()

    {
        // Deselects the redeem button through the notification and the coin button directly.
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ACTIVE_REDEEMCODE_TOGGLE, false);
        SetActiveWhaleycoinToggle(false);
    }

    public void ToRedeemPanel(object x)
    {
        Debug.Log("进来");
        ContextManager.Instance.Show(ContextDefine.page_RedeemCode);
        // Removes its own observer after the first call, so it runs once for each registration.
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.GOTO_REDEEM_PANEL, ToRedeemPanel);
    }
    public void ToSubscribe(object x)
    {
        ContextManager.Instance.Show(ContextDefine.page_Subscribe);
        // Like ToRedeemPanel, it runs once and then removes its own registration.
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.GOTO_SUBSCRIBE_PANEL, ToSubscribe);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Hovering shows full alpha and scale as temporary values, leaving the baselines
        // untouched.
        if (isInteractable)
        {
            SetCanvasGroupAlpha(1.0f, true);
            SetLocalScale(1.0f, true);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (isInteractable)
        {
            // Restores the stored baselines; if SetCanvasGroupInterable(false) was called, both
            // enter and exit are skipped.
            SetCanvasGroupAlpha(canvasAlpha, true);
            SetLocalScale(canvasScale, true);
        }
    }
}
