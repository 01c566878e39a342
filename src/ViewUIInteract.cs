using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using RallaLia.UI;

/// <summary>
/// Base of the screens with a phone number, an SMS code, a send-code button and a confirm button
/// (SMS login, forgotten password). The subclass sets what the buttons do through SendMsg and
/// RegisterAndMsgLogin; the requests report back through _instance (SetStateShow, SartCountDown).
/// </summary>
public class ViewUIInteract : CurrentView
{
    public static ViewUIInteract _instance;

    public InputField username;         //手机号
    public InputField password;         //验证码
    public Button loginBtn;             //登录 / 下一步
    public Button sendMsgBtn;           //发送验证码
    public Text stateshow;
    public KeyboardManager_new keyboard;
    public TextMark textmark;
    public string viewtitle = string.Empty;
    /// <summary>
    /// Seconds before another code can be asked for.
    /// </summary>
    public int countDownTime = 60;

    /// <summary>
    /// Run by the login button and the keyboard's enter key.
    /// </summary>
    public Action RegisterAndMsgLogin;
    /// <summary>
    /// Run by the send-code button.
    /// </summary>
    public Action SendMsg;

    private Button enterKey;
    private Text sendMsgText;
    private string sendMsgLabel;
    private float countDownEnd;
    private TextState state = TextState.up;

    public override string GetViewTitle()
    {
        return viewtitle;
    }

    public override void Start()
    {
        base.Start();
        _instance = this;
        // The handlers read the delegates when clicked, so a subclass can set them after this.
        loginBtn.onClick.AddListener(OnLoginBtnClick);
        sendMsgBtn.onClick.AddListener(OnSendMsgBtnClick);
        enterKey = KeyboardManager_new._instance.enterKeyobj.GetComponent<Button>();
        enterKey.onClick.AddListener(OnLoginBtnClick);
        sendMsgText = sendMsgBtn.GetComponentInChildren<Text>();
        sendMsgLabel = sendMsgText.text;
        LightButtons(ButtonName.NextStep, false);
        LightButtons(ButtonName.SendSafeCode, false);
        SetStateShow(viewtitle, Color.white);
        // The screen opens on the phone-number field with the number keyboard.
        KeyboardManager_new._instance.TransformKeyboardShape(KeyBoardType.OnlyNumber);
        KeyboardManager_new._instance.keyboardInputField = username;
    }

    void OnLoginBtnClick()
    {
        RegisterAndMsgLogin();
    }

    void OnSendMsgBtnClick()
    {
        SendMsg();
    }

    public override void LightButtons(ButtonName buttonName, bool light)
    {
        Color bg = light ? new Color(97 / 255f, 195 / 255f, 234 / 255f) : ColorDefine.backColor;
        Color label = light ? Color.white : ColorDefine.TransparentWhiteColor;
        if (buttonName == ButtonName.NextStep)
        {
            loginBtn.enabled = light;
            enterKey.enabled = light;
            loginBtn.GetComponent<Image>().color = bg;
            loginBtn.GetComponentInChildren<Text>().color = label;
            enterKey.gameObject.GetChild("Imagecircle").GetComponent<Image>().color = bg;
        }
        else
        {
            sendMsgBtn.enabled = light;
            sendMsgBtn.GetComponent<Image>().color = bg;
            sendMsgText.color = label;
        }
    }

    /// <summary>
    /// Shows str in the status line. The phone-number and safe-code format errors of the input
    /// fields are remembered as the state, so a field clears only its own error.
    /// </summary>
    public override void SetStateShow(string str, Color color)
    {
        stateshow.color = color;
        stateshow.text = str;
        if (str == "手机号格式有误")
            state = TextState.IlegalPhoneNumber;
        else if (str == "安全码格式不正确")
            state = TextState.IlegalSafeCode;
        else
            state = TextState.up;
    }

    public override TextState GetState()
    {
        return state;
    }

    /// <summary>
    /// True while the resend countdown runs.
    /// </summary>
    public override bool WithinTimeLimit()
    {
        return Time.time < countDownEnd;
    }

    /// <summary>
    /// Starts the resend countdown once a code was sent: the send-code button is dark and shows
    /// the seconds left, then gets its label back and lights again if the number is still valid.
    /// </summary>
    public void SartCountDown()
    {
        countDownEnd = Time.time + countDownTime;
        StopAllCoroutines();
        StartCoroutine(CountDown());
    }

    IEnumerator CountDown()
    {
        LightButtons(ButtonName.SendSafeCode, false);
        while (WithinTimeLimit())
        {
            sendMsgText.text = Mathf.CeilToInt(countDownEnd - Time.time) + "s";
            yield return new WaitForSeconds(1f);
        }
        sendMsgText.text = sendMsgLabel;
        LightButtons(ButtonName.SendSafeCode, username.text.Length == InputTextControl_phoneNum.LegalUserLength && InputTextControl_phoneNum._instance.PhoneNumberCheck());
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        blackballGloblaControl._instance.Show(true);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        blackballGloblaControl._instance.Show(false);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
        blackballGloblaControl._instance.Show(false);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        blackballGloblaControl._instance.Show(true);
        // Points the shared keyboard and text mark back at this view's own after another view
        // replaced them.
        KeyboardManager_new._instance = keyboard;
        TextMark._instance = textmark;
    }

    public void OnBackBtnClick()
    {
        ContextManager.Instance.OnBack();
    }
}
