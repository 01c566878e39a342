/*
 * Drives the login screen. The on-screen button and the shared keyboard's enter key both call
 * OnLoginBtnClick, which checks the phone number and sends an HttpUserLogin request. Results
 * arrive through the LOGIN_RESULT notification in SetStateShow1, which shows the message and, on
 * state 109, calls lockcontrol. lockcontrol counts failures per username in PlayerPref storage and
 * locks the button after too many. The transition overrides toggle blackballGloblaControl. Start
 * must run before any result arrives, because it registers the observer and creates both
 * PlayerPref objects.
 */
using System;
using System.Globalization;
using UnityEngine;
using RallaLia.UI;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class UserLoginView : UITransitionView_enableRightpart
{

    public Button loginBtn;
    public static UserLoginView _instance;
    public InputField username;
    public InputField password;
    public Text stateshow;

    private Button enterKey;
    /// <summary>
    /// Failures in one day that trigger the lock. With 10, the stored count climbs to 9 before the
    /// next state 109 result locks the button.
    /// </summary>
    public int inputInfoWrongLimit = 10;
    [Space(20)]
    public float loginLockTime = 600f;

    PlayerPref loginFailCount;
    int loginFailIndex = 0;
    bool lockTheLoginButton = false;

    PlayerPref logininfor;


    public KeyboardManager_new keyboard;
    public TextMark textmark;
    public Transform trans1;
    public Transform trans2;
    public void Start()
    {
        _instance = this;
        loginBtn.onClick.AddListener(OnLoginBtnClick);
        // The shared keyboard's enter key also submits the login, so KeyboardManager_new._instance
        // must already exist when Start runs.
        enterKey = KeyboardManager_new._instance.enterKeyobj.GetComponent<Button>();
        enterKey.onClick.AddListener(OnLoginBtnClick);
        // Both buttons start disabled and greyed until LightButtons(true) is called.
        LightButtons(false);
        SetStateShow("登录", Color.white);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.LOGIN_RESULT, SetStateShow1);
        KeyboardManager_new._instance.TransformKeyboardShape(KeyBoardType.OnlyNumber);
        KeyboardManager_new._instance.keyboardInputField = username;

        loginFailCount = new PlayerPref("loginFailCount");
        logininfor = new PlayerPref("logininfor");
    }
    public override void OnEnter(BaseContext context)
    {
        Debug.Log("Userloginview onenter");
        base.OnEnter(context);
        if (blackballGloblaControl._instance != null)
            blackballGloblaControl._instance.Show(true);
    }

    public override void OnExit(BaseContext context)
    {
        Debug.Log("User LoginView OnEXIT");
        base.OnExit(context);
        if (blackballGloblaControl._instance != null)
            blackballGloblaControl._instance.Show(false);
    }
    public override void OnPause(BaseContext context)
    {
        fInDuration = 0.1f;
        Debug.Log("userloginview on pause ,RESET ALL CONTENT IN USERLOING");
        base.OnPause(context);
        blackballGloblaControl._instance.Show(false);
    }
    public override void OnResume(BaseContext context)
    {
        fInDuration = 0.1f;
        base.OnResume(context);
        blackballGloblaControl._instance.Show(true);
        //renew the ui setting  , recover the device singleton
        KeyboardManager_new._instance = keyboard;
        TextMark._instance = textmark;
        // Returns both message-login labels to scale 1 and translucent white, clearing any hover
        // highlight left from before the pause.
        MsgLoginBtnOnExit(trans1);
        MsgLoginBtnOnExit(trans2);
    }
    public void GoToRegister()
    {
        Singleton<ContextManager>.Instance.ReplaceView(ContextDefine.panel_Registe);
    }
    public void LightButtons(bool light)
    {
        if (light)
        {
            // Uses the same RGB as ColorDefine.blueColor. Lit buttons are blue and enabled; unlit
            // ones get the dark translucent fill and are disabled.
            loginBtn.GetComponent<Image>().color = new Color(0.38039216f, 0.7647059f, 0.91764706f); ;
            loginBtn.GetComponentInChildren<Text>().color = Color.white;
            enterKey.gameObject.GetChild("Imagecircle").GetComponent<Image>().color = new Color(0.38039216f, 0.7647059f, 0.91764706f);
            loginBtn.enabled = true;
            enterKey.enabled = true;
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

    public void OnBackBtnClick()
    {
        Singleton<ContextManager>.Instance.OnBack();
    }
    void OnLoginBtnClick()
    {
        // While locked, no request is sent. The flag is cleared only by RealseLock, loginLockTime
        // seconds after the lock.
        if (lockTheLoginButton)
        {
            SetStateShow("登录次数过于频繁，请10分钟后再试", Color.red);
            return;
        }
        // Nothing is sent when the phone-number check on the username input fails.
        if (InputTextControl_userName._instance.PhoneNumberCheck())
        {
            Debug.Log("HttpUserLogin SendRequest");
            HttpUserLogin.LoginSendData stSendData = new HttpUserLogin.LoginSendData();
            stSendData.username = username.text;
            stSendData.password = password.text;
            stSendData.device_id = PluginInterface.getDeviceToken();
            stSendData.from = "rallaLia";
            
            // The request data is set on the shared HttpUserLogin instance before SendRequest. The
            // status shows the logging-in text until SetStateShow1 replaces it.
            HttpUserLogin.GetInstance().m_stSendData = stSendData;
            HttpUserLogin.GetInstance().UserLoginMark = "UserLogin";
            HttpUserLogin.GetInstance().SendRequest(false);
            SetStateShow("登录中…", Color.white);
        }
    }

    public void MsgLoginBtnClicked()
    {
        Singleton<ContextManager>.Instance.Show(ContextDefine.panel_UserLoginByMsg);
        MsgLoginBtnOnExit(trans1);
        MsgLoginBtnOnExit(trans2);
    }

    public void MsgLoginBtnOnEnter(Transform trans)
    {
        // This is the hover highlight: the label grows to 1.1 and turns blue. MsgLoginBtnOnExit
        // undoes it.
        Text forget = trans.GetComponent<Text>();
        forget.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        forget.color = ColorDefine.blueColor;
    }

    public void MsgLoginBtnOnExit(Transform trans)
    {
        Text forget = trans.GetComponent<Text>();
        forget.transform.localScale = new Vector3(1, 1, 1);
        forget.color = ColorDefine.TransparentWhiteColor2;
    }

    public void ForgetPasswordClicked()
    {
        Singleton<ContextManager>.Instance.Show(ContextDefine.panel_ResetPassword_SendSMS);
    }

    public void SetStateShow1(object logining)
    {
        // State 1 shows success in white. Any other state shows ms.msg in red.
        LoginResultMsg ms = logining as LoginResultMsg;
        if (ms.state == 1)
        {
            SetStateShow("登录成功", Color.white);
            Singleton<PayMediaWarningManager>.Instance.CheckPaycallBack(showType.Nor_ThreeTipDisappearWindow, "登录成功", 2);
        }
        else
        {
            SetStateShow(ms.msg, Color.red);

        }
        // Only state 109 counts towards the lock. Other failures just show their message.
        if (ms.state == 109) {
            lockcontrol();
        }
    }
    /// <summary>
    /// login limit: after inputInfoWrongLimit failures in one day, the login button is locked for loginLockTime seconds
    /// </summary>
    void lockcontrol()
    {
        Debug.Log("into LockControl");
        // The count and the last failure time are both kept per username. The time is stored under
        // the username followed by the suffix time.
        int loginFailCountNumber =  loginFailCount.GetInt(username.text);
        Debug.Log("<color=yellow>count</color>" + loginFailCountNumber.ToString());
        string currentDate =  loginFailCount.GetString(username.text + "time");
        DateTime now = DateTime.Now;
        DateTime recordDay = now;
        if (currentDate !=string.Empty || currentDate.Length >8)
            recordDay = DateTime.Parse(currentDate, CultureInfo.InvariantCulture);

        // Comparing year, month and day starts a new count each day. A failure on a later date
        // than the recorded one resets the count to 1.
        if (now.Year == recordDay.Year && now.Month == recordDay.Month && now.Day == recordDay.Day)
        {
            // With limit 10, stored counts 0 to 8 rise to 1 to 9. The failure that finds 9 sets
            // the lock and resets the count to 0, so the lock comes on the tenth failure of the
            // day.
            if (loginFailCountNumber < inputInfoWrongLimit - 1)
            {
                loginFailCount.SetInt(username.text, loginFailCountNumber + 1);
                loginFailCount.Save();
                // Written and read back in the invariant culture, so any device culture parses it.
                loginFailCount.SetString(username.text + "time", DateTime.Now.ToString("MM/ dd / yyyy HH: mm:ss", CultureInfo.InvariantCulture));
            }
            else
            {
                // The lock lives only in this field, not in PlayerPref storage.
                lockTheLoginButton = true;
                loginFailIndex = 0;
                loginFailCount.SetInt(username.text, loginFailIndex);
                loginFailCount.Save();

                // Invoke is not a coroutine, so StopAllCoroutines leaves the scheduled RealseLock
                // in place.
                StopAllCoroutines();
                Invoke("RealseLock", loginLockTime);
            }


        }
        else
        {
            loginFailIndex = 0;
            loginFailIndex++;
            loginFailCount.SetInt(username.text, loginFailIndex);
            loginFailCount.SetString(username.text + "time", DateTime.Now.ToString("MM / dd / yyyy HH: mm:ss", CultureInfo.InvariantCulture));
        }
        
    }
    void RealseLock()
    {
        lockTheLoginButton = false;
    }

    public void SetStateShow(string str, Color color)
    {
        stateshow.color = color;
        stateshow.text = str;
  
    }
    #region custom  mods
    private void OnDestroy()
    {
        // Removes the handler added in Start, so a destroyed view no longer receives LOGIN_RESULT.
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.LOGIN_RESULT, SetStateShow1);
    }
    #endregion
}
