/*
 * Redeems a six-character exchange code typed on the shared on-screen keyboard. The login button
 * and the keyboard's enter key both call OnBtnClick, which checks the length and hands the code to
 * CouponModel with failure and success callbacks. Each callback updates the status line and posts
 * EXCHANGE_CODE_RESULT with 0 or 1. Success also stores the coupon, opens the success panel and
 * logs the event. When the view is paused or exited, saveinfoToNext turns the stored coupon into
 * an ExchangeResultMsg and attaches it to the success panel's bundle.
 */
using UnityEngine;
using RallaLia;
using RallaLia.UI;
using UnityEngine.UI;
using LiveVR;

/// <summary>
/// Holds the display strings for the success panel, filled by saveinfoToNext from a CouponData.
/// </summary>
public class ExchangeResultMsg {
    public string exchangeCodeText = null;
	/// <summary>
	/// 券码
	/// </summary>
	public string couponCode = null;
	public string videoName = null;
	public string buyData = null;
	public string price = null;
	public string validstate = null;
}
public class ExchangeCodeInputView : UITransitionView_enableRightpart
{

    public static ExchangeCodeInputView _instance;
    public GameObject stateshow;

    private Button enterKey;
    /// <summary>
    /// Only the length is checked. For example, "A1B2C3" is sent, while "A1B2C" shows the format
    /// error.
    /// </summary>
    public const int LegalExchangeCodeLength = 6;
    public KeyboardManager_new keyboard;
    public TextMark textmark;
    public Button loginBtn;

	CouponData coupData;

    // Use this for initialization
    void Start()
    {
        _instance = this;
        enterKey = KeyboardManager_new._instance.enterKeyobj.GetComponent<Button>();
        enterKey.onClick.AddListener(OnBtnClick);
        loginBtn.onClick.AddListener(OnBtnClick);
        // Both buttons start disabled and dark, and the status line stays hidden until the first
        // message.
        LightButtons(false);
        stateshow.SetActive(false);
    }

    public override void OnEnter(RallaLia.UI.BaseContext context)
    {
        Debug.Log("exchangecodeinput onenter");
        base.OnEnter(context);
        blackballGloblaControl._instance.Show(true);
    }

    public override void OnPause(BaseContext context)
    {
        // Pausing and exiting both bundle the coupon result, so the success panel gets its data
        // whichever transition happens.
        base.OnPause(context);   
        saveinfoToNext();
        blackballGloblaControl._instance.Show(false);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        blackballGloblaControl._instance.Show(true);
        KeyboardManager_new._instance = keyboard;
        TextMark._instance = textmark;
    }

    void OnBtnClick()
    {
        SetStateShow("请稍后……", Color.white);
		// The code is read from the exchange-code input field's singleton, not from a field of
		// this view.
		string code = InputTextControl_exchangeCode._instance.inputField.text;
        if (code!=null&&code.Length == LegalExchangeCodeLength)
        {
			CouponModel.Instance.UserDoRedeem(code, OnFailed, OnSuccess);
        }
        else
        {
            SetStateShow("验证码格式错误", Color.red);
        }
    }

    void OnFailed(string error)
    {
        Debug.Log("exchangeCode fail");
        SetStateShow(error, Color.red);
        // Listeners receive 0 for failure and 1 for success.
        NotificationCenter.GetInstance().PostNotification (NotificationDefine.EXCHANGE_CODE_RESULT, 0);
    }

    void OnSuccess(CouponData data)
    {
        Debug.Log("exchangeCode success");
        // A null coupon is logged and the rest of the success handling is skipped.
        if (data == null)
        {
            Debug.LogError("couponData is null");
            return;
        }
		// The coupon is stored before the success panel is shown, because saveinfoToNext, run from
		// OnPause and OnExit, reads it.
		coupData = data;
        SetStateShow("兑换成功", Color.white);

        Singleton<ContextManager>.Instance.Show(ContextDefine.panel_SuccessExchange);
        NotificationCenter.GetInstance().PostNotification (NotificationDefine.EXCHANGE_CODE_RESULT, 1);

		// The current and next page ids are both the detail page. Event type and id come from the
		// coupon's related fields.
		PagePerStruct page = new PagePerStruct();
		page.eventType = coupData.relatedType;
		page.eventID = coupData.relatedCode;
		page.currentPageId = "convertDetail";
		page.nextPageId = "convertDetail";
		ActivityLogMgr.Instance.ExchangeSelectLog(page, "convert");
    }

	public void SetStateShow(string msg, Color color)
	{
		stateshow.SetActive(true);
        stateshow.GetComponentInChildren<Text>().color = color;
        stateshow.GetComponentInChildren<Text>().text = msg;
    }

	public void OnBackBtnClick()
	{
		Singleton<ContextManager>.Instance.HideDialog();
	}

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        saveinfoToNext();
        blackballGloblaControl._instance.Show(false);
    }

    /// <summary>
    /// Price is scaled by 0.01, so 1990 becomes "￥19.9". CreateTime is a timestamp, converted and
    /// then formatted as year, month and day with Chinese unit characters. A live coupon with
    /// LiveStatus 0 gets the not-yet-started label; any other coupon gets the view label. With no
    /// stored coupon, only an error is logged.
    /// </summary>
    void saveinfoToNext()
    {
        if(coupData!=null)
        {
        ExchangeResultMsg exchangeResultmsg = new ExchangeResultMsg();

        exchangeResultmsg.exchangeCodeText = InputTextControl_exchangeCode._instance.inputField.text;
        exchangeResultmsg.couponCode = coupData.CouponCode; 
        System.DateTime paytime = LiveVR.UtilityMethods.TimeStampToDateTime(coupData.CreateTime);
        exchangeResultmsg.buyData = paytime.ToString("yyyy年MM月dd日");
        exchangeResultmsg.videoName = coupData.CouponName;
        exchangeResultmsg.price = "￥"+(coupData.Price * 0.01f).ToString();
        if(coupData.IsLive&&coupData.LiveStatus ==0)
        {
            exchangeResultmsg.validstate = "未开播";
        }
        else{
            exchangeResultmsg.validstate = "查看";
        }
       
        ContextDefine.panel_SuccessExchange.AddBundle(GlobalDefine.CONTEXT_BUNDLE_KEY_EXCHANGECODE, exchangeResultmsg);
        }
        else{
            Debug.LogError("the exchangcode info is null");
        }
    }
    public void LightButtons(bool light)
    {
        if (light)
        {
            loginBtn.enabled = true;
            enterKey.enabled = true;
            // The lit colour is RGB 97,195,234 scaled to 0..1, the same as in ChangePasswordView.
            loginBtn.GetComponent<Image>().color = new Color(97/255f,195/255f,234/255f,255/255f);
            loginBtn.GetComponentInChildren<Text>().color = Color.white;
            enterKey.gameObject.GetChild("Imagecircle").GetComponent<Image>().color = new Color(97 /255f, 195 /255f, 234/255F);
        }
        else
        {
            loginBtn.enabled = false;
            enterKey.enabled = false;
            loginBtn.GetComponent<Image>().color = ColorDefine.backColor;
            loginBtn.GetComponentInChildren<Text>().color = ColorDefine.TransparentWhiteColor;
            enterKey.gameObject.GetChild("Imagecircle").GetComponent<Image>().color = ColorDefine.backColor;
        }
    }
    void OnDestroy()
    {

    }
}
