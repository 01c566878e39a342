/*
 * Lets a user set a new password after a verification step. Two input fields must hold the same
 * password, and it must pass CheckPasswordIligal, before the save button and the on-screen
 * keyboard's enter key are lit. Typing in either field reruns the check and relights the buttons.
 * Clicking either button sends a reset request carrying the safe code received in OnEnter.
 * BackToLogin then logs in with the phone number from the same context bundle and the new
 * password, and steps back three views. OnResume points the shared keyboard and text-mark
 * singletons back at this view's own instances.
 */
using UnityEngine;
using UnityEngine.UI;
using RallaLia;
using RallaLia.UI;

public class ChangePasswordView : CurrentView
{
    public static ChangePasswordView _instance;
    public Button saveBtn;

    [HideInInspector]
    public Button enterKey;
    public InputField passwordUP;
    public InputField passwordDown;
    public Text stateshow;
    public KeyboardManager_new keyboard;
    public TextMark textmark;
    public string viewtitle=string.Empty;
    /// <summary>
    /// Each flag is set once its field's text passes the password check. Both flags must be true,
    /// and the two texts equal, for the buttons to light.
    /// </summary>
    private bool uplegal=false;
    private bool downlegal=false;

    /// <summary>
    /// Both values come from the context bundle in OnEnter. safecode is required by
    /// OnLoginBtnClick, and phoneNum is the user name in BackToLogin.
    /// </summary>
    private string safecode;
    private string phoneNum;

    public override string GetViewTitle() {
        return viewtitle;
    }	
 
   // Use this for initialization
    public void Start()
    {
        _instance = this;
        saveBtn.onClick.AddListener(OnLoginBtnClick);

        // Start relies on KeyboardManager_new._instance already being set, because the enter key
        // is taken from it. The enter key and the save button share one click handler.
        enterKey = KeyboardManager_new._instance.enterKeyobj.GetComponent<Button>();
        KeyboardManager_new._instance.MaxInputLength = 20;
        enterKey.onClick.AddListener(OnLoginBtnClick);

        passwordDown.onValueChanged.AddListener(ontextchangedDown);
        passwordUP.onValueChanged.AddListener(ontextchangedUP);
    }


    void ontextchangedDown(string str)
    {
        bool islight=false;
        // Only the edited field's text is checked here. The other field's state comes from its
        // flag, so the button lights only when both flags are set and both texts match.
        if (CheckPasswordIligal(str))
        {
           downlegal=true;
            if (downlegal && uplegal && passwordDown.text == passwordUP.text)
            {
                islight = true;
            }
        }
        LightButtons(ButtonName.NextStep, islight);

    }
    void ontextchangedUP(string str)
    {
        bool islight = false;
        if (CheckPasswordIligal(str))
        {
            uplegal=true;
            if (downlegal && uplegal && passwordDown.text == passwordUP.text)
            {
                islight = true;
            }
        }
        LightButtons(ButtonName.NextStep, islight);
    }

    /// <summary>
    /// 提交修改密码
    /// </summary>
    public void OnLoginBtnClick()
    {  
		// The checks run in the order mismatch, empty, invalid. Two empty fields therefore report
		// empty rather than mismatch.
		if (passwordDown.text != passwordUP.text)
		{
			SetStateShow("两次输入密码不一致", Color.red);
			return;
		}
		if (passwordUP.text == string.Empty)
		{
			SetStateShow("输入为空", Color.red);
			return;
		}

		if (!CheckPasswordIligal(passwordUP.text))
		{
			SetStateShow("输入密码不合法！", Color.red);
			return;
		}
		SetStateShow("修改密码", Color.white);

		HttpResetPassword_Reset.SendData _info = new HttpResetPassword_Reset.SendData();


		// The reset needs the code taken in OnEnter. Without it the request is not sent, and the
		// status line keeps the submit message set just above.
		if (safecode == string.Empty || safecode == null)
		{
			Debug.LogError("safecode is empty");
			return;
		}
		_info.code = safecode;
		_info.password = passwordDown.text;

		// The send data must be assigned on the shared request instance before SendRequest reads
		// it.
		HttpResetPassword_Reset.GetInstance().m_stSendData = _info;
		HttpResetPassword_Reset.GetInstance().SendRequest();

	} 


	/// <summary>
	/// 检查密码合法性
	/// </summary>
	/// <param name="str"></param>
	/// <returns></returns>
	public bool CheckPasswordIligal(string str)
	{
		// Accepted length is 5 to 19 characters, and at least two of the three kinds (digit,
		// letter, underscore) must appear. Other characters count toward length but toward no
		// kind. Example: "ab_cd" passes (letter and underscore), "abcde" fails (one kind), "a1"
		// fails on length. char.IsLetter also accepts non-Latin letters.
		if (str == null || str.Length < 5 || str.Length > 19)
			return false;
		char[] c = str.ToCharArray();
		int f1 = 0;
		int f2 = 0;
		int f3 = 0;
		foreach (char cha in c)
		{
			if (char.IsNumber(cha))
				f1 = 1;
			else if (char.IsLetter(cha))
				f2 = 1;
			else if (cha.Equals('_'))
				f3 = 1;
		}
		if ((f1 + f2 + f3) > 1)
			return true;
		return false;
	}

    /// <summary>
    /// Setting enabled on the Button components stops clicks as well as changing the look. The lit
    /// colour is RGB 97,195,234 scaled to the 0..1 range Color expects.
    /// </summary>
    public override void LightButtons(ButtonName name, bool light)
    {
         
        if (light)
        {
            saveBtn.enabled = true;
            enterKey.enabled = true;
            saveBtn.GetComponent<Image>().color = new Color(97/255f,195/255f,234/255f,255/255f);
            saveBtn.GetComponentInChildren<Text>().color = Color.white;
            enterKey.gameObject.GetChild("Imagecircle").GetComponent<Image>().color = new Color(97 /255f, 195 /255f, 234/255F);
        }
        else
        {
            saveBtn.enabled = false;
            enterKey.enabled = false;
            saveBtn.GetComponent<Image>().color = ColorDefine.backColor;
            saveBtn.GetComponentInChildren<Text>().color = ColorDefine.TransparentWhiteColor;
            enterKey.gameObject.GetChild("Imagecircle").GetComponent<Image>().color = ColorDefine.backColor;
        }
    }

    public override void SetStateShow(string showtext, Color color)
    {
        stateshow.color = color;
        stateshow.text = showtext;
    }


  
    public void BackToLogin()
    {
        // Shows the success tip first, then logs in again with the new password.
        PayMediaWarningManager.Instance.CheckPaycallBack(showType.Nor_ThreeTipDisappearWindow, "修改成功", 2);

		Debug.Log("HttpUserLogin SendRequest");
		HttpUserLogin.LoginSendData _info = new HttpUserLogin.LoginSendData();

		_info.username = phoneNum;
		_info.password = passwordDown.text;
		_info.device_id = PluginInterface.getDeviceToken();
		_info.from = "rallaLia";

		HttpUserLogin.GetInstance().m_stSendData = _info;
		// Marks this login request as coming from the password change.
		HttpUserLogin.GetInstance().UserLoginMark = "changepassword";
		HttpUserLogin.GetInstance().SendRequest();
    
		// Each OnBack steps back one context, so this leaves this view and the two before it.
		ContextManager.Instance.OnBack();
		ContextManager.Instance.OnBack();
		ContextManager.Instance.OnBack();
    }


    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        blackballGloblaControl._instance.Show(true);
		safecode=context.GetBundle(GlobalDefine.CONTEXT_BUNDLE_SAFECODE) as string;
		phoneNum=context.GetBundle(GlobalDefine.CONTEXT_BUNDLE_PHONENUM) as string;
		Debug.Log("The safecode is " + (string.IsNullOrEmpty(safecode) ? "empty" : "received"));
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        blackballGloblaControl._instance.Show(false);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        blackballGloblaControl._instance.Show(true);
        // Other views, ExchangeCodeInputView among them, reassign these singletons, so they are
        // pointed back here whenever this view resumes.
        KeyboardManager_new._instance = keyboard;
        TextMark._instance = textmark;
    }
    public void OnBackBtnClick()
    {
        ContextManager.Instance.OnBack();
    }
}
