/*
 * Shows one payment or notice popup, chosen by the current type held in PayMediaWarningManager.
 * ShowTipPanel finds the popup object by name, or creates it from resources, and keeps it in a
 * static field. It then activates it and calls InitOnEnable, which hides every sub-window, shows
 * the one mapped to the current type, animates it in and sends the tip as a toast. While the popup
 * exists the main canvas is disabled. Hide re-enables the canvas and destroys the object; the next
 * ShowTipPanel then finds or creates a fresh one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using System.Collections.Generic;

public class PayMeidaWarningView : MonoBehaviour
{
    public Text showText;
    public Text Media_price;
    /// <summary>
    /// The single live popup object; HideImmidiate sets it to null when the popup is destroyed.
    /// </summary>
    static GameObject paymediawarning;
    public MeshRenderer mMaskAnimation;
    public Text Version_text;
    public GameObject PayMentTipWindow;
    public GameObject PayMentSuccessWindow;
    public GameObject TakeOffPhoneTip;
    public GameObject ThreeBuyTip;
    public GameObject CommonTipWindow;

	public GameObject ConfirmAndCancleWindow;
	public GameObject ThreeTipDisappearWindow;
	public Text ThreeBuyTipText;

    public GameObject rootGo;
    GameObject head;
    /// <summary>
    /// Head transform fetched in OnEnable; Update reads it to turn the panel toward the viewer.
    /// </summary>
    UnityAction preCustomBackEvent;

    #region//视频ui管理

    /// <summary>
    /// Maps each popup type to the sub-window that displays it, and several types share one window;
    /// InitOnEnable shows nothing for a type with no entry.
    /// </summary>
    Dictionary<showType, GameObject> m_TypeGame = new Dictionary<showType, GameObject>();
    public bool follow = true;
    /// <summary>
    /// Cleared for one second after a Hide, so repeated Hide calls in that time return early.
    /// </summary>
    private bool IsCanClick = true;

    /// <summary>
    /// Dictionary.Add throws on a repeated key, so this must run only once per instance; Awake is
    /// its only caller.
    /// </summary>
    private void InitPayData()
    {
        
        m_TypeGame.Add(showType.Pay_NormalBuyType, PayMentTipWindow);
        m_TypeGame.Add(showType.Pay_SeeOverBuyType, PayMentTipWindow);
        m_TypeGame.Add(showType.Pay_PageBuyType, PayMentTipWindow);
		m_TypeGame.Add(showType.Pay_PageLiveSeeOverBuyType, PayMentTipWindow);
		m_TypeGame.Add(showType.Pay_LiveSeeOverBuyType, PayMentTipWindow);


        m_TypeGame.Add(showType.Pay_BuySuccessType, PayMentSuccessWindow);
        m_TypeGame.Add(showType.Pay_BuyTipType, TakeOffPhoneTip);

        m_TypeGame.Add(showType.Pay_ThreeNoPayTip, ThreeBuyTip);
		m_TypeGame.Add(showType.Pay_ThreeLiveSeeOverTip, ThreeBuyTip);


		m_TypeGame.Add(showType.Pay_ThreeSeeOverTip, ThreeBuyTip);

        m_TypeGame.Add(showType.Pay_CommondTip, CommonTipWindow);

		m_TypeGame.Add(showType.Nor_ConfirmAndCancleWindow, ConfirmAndCancleWindow);
		m_TypeGame.Add(showType.Nor_ThreeTipDisappearWindow, ThreeTipDisappearWindow);
		m_TypeGame.Add(showType.Nor_ConfirmWindow, CommonTipWindow);
		m_TypeGame.Add(showType.deleteWarning, ConfirmAndCancleWindow);
		m_TypeGame.Add(showType.NullTopLayer, ConfirmAndCancleWindow);
    }
    #endregion
    void Awake() {
        // Hide takes an optional object argument, so it can be registered here directly as a
        // notification observer; OnDestroy removes it again.
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.UPDATE_MAINCANVAS_EVENT, Hide);
        InitPayData();
    }

    void Start() {
        // Disables the main canvas while the popup is up; Hide and OnCancle post true to re-enable
        // it.
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ENABLE_MAINCANVAS_EVENT, false);
    }

    public void Update()
    {
        // Only for the self-closing tip, and only on even frames, the panel is turned to match the
        // head's yaw and pitch while keeping its own roll.
        if (Singleton<PayMediaWarningManager>.Instance.mCurrentType == showType.Nor_ThreeTipDisappearWindow &&  Time.frameCount % 2 == 0)
        {
            Vector3 tmpVector3 = head.transform.rotation.eulerAngles;
            tmpVector3.z = this.transform.eulerAngles.z;
            // Quaternion.Lerp clamps its factor to 1. At about 60 fps, deltaTime × 100 is about
            // 1.67, so the rotation snaps to the target rather than easing.
            this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.Euler(tmpVector3), Time.deltaTime * 100);
        }
    }



    public static void ShowTipPanel()
    {
        // Must run first so the static reference is set before SetActive and InitOnEnable use it.
        InitWindow();
        paymediawarning.SetActive(true);
        paymediawarning.GetComponent<PayMeidaWarningView>().InitOnEnable();
        
        return;
    }

    public static void HideTipPanel()
    {
        // Throws if no popup has been shown, because the static field is then null.
        paymediawarning.GetComponent<PayMeidaWarningView>().Hide();
    }

    public static void PositionControl(Vector3 mvet)
    {
        paymediawarning.transform.localPosition = mvet;
    }

    static void InitWindow()
    {
        if (paymediawarning == null)
        {
            paymediawarning = GameObject.Find("PayMediaWarningView");
            if (paymediawarning != null)
            {
                // When found by name, the existing object is reused as is.
                PayMeidaWarningView.paymediawarning.GetComponent<PayMeidaWarningView>();
            }
            else { 
				paymediawarning = RallaLia.UI.UITools.AddChildFromRes(null, RallaLia.AutoResourceDefine.PayMediaWarningView);
            }
        }
    }

    /// <summary>
    /// 透明度渐变变化
    /// </summary>
    /// <param name="gm"></param>
    void MoveWindowAlpha(GameObject gm)
    {
        if (null != gm.transform.GetComponent<Image>())
        {
            // The Image starts fully transparent and then fades to full opacity over 0.6 seconds.
            gm.transform.GetComponent<Image>().color = new Color(255, 255, 255, 0);
            Color32 tmpColor = new Color32(255, 255, 255, 255);
            gm.transform.GetComponent<Image>().DOColor(tmpColor, 0.6f);
        }
        // Places the root slightly farther away (z 5.5) at a scale of 0.007, then slides it to z 5
        // over half a second, so the panel eases toward the viewer.
        rootGo.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0.1f, 5.5f);
        rootGo.transform.localScale = new Vector3(0.007f, 0.007f, 0.007f);
        rootGo.GetComponent<RectTransform>().DOLocalMoveZ(5, 0.5f, false);
        rootGo.GetComponent<CanvasGroup>().alpha = 1;
    }



    /// <summary>
    /// 激活后判断弹哪个页面，初始化数据
    /// </summary>
    void InitOnEnable()
    {
        // The argument "01" gives the start and end alpha as two digits, so the mask fades from 0
        // to 1.
        StartCoroutine("SliderAlpha", "01");
        // Re-opens the Hide gate in case a previous Hide left it closed.
        IsCanClick = true;
        DisappearWindow();
        showType tmptype = Singleton<PayMediaWarningManager>.Instance.mCurrentType;
        if (m_TypeGame.ContainsKey(tmptype))
        {
            m_TypeGame[tmptype].SetActive(true);
			Debug.LogWarning ( "进入开启ww" + m_TypeGame[tmptype] );

			// The first child of the mapped window is the part that gets faded and placed.
			var main = m_TypeGame[tmptype].transform.GetChild(0);
			if (null != main)
			{
				MoveWindowAlpha(main.gameObject);
				Debug.LogWarning ( "进入开启ww" + main.gameObject );
			}

        }
        // The same pay data supplies the toast text for every type, including types with no mapped
        // window.
        PayData pd = Singleton<PayMediaWarningManager>.Instance.GetCurrentPayDate();

        APPMessageOperate.getInstace().SendOnToast(pd.m_tipString, "#ffffff");


    }

    void OnEnable()
    {
        SynSingleton<RecticleManager>.Instance.AddGameObject(this.gameObject);
        head = RallaLia.VrInterface.GetHead();
    }

    void OnDisable()
    {
        SynSingleton<RecticleManager>.Instance.DeleteGameObject(this.gameObject);
    }
    /// <summary>
    ///  让各个界面消失
    /// </summary>
    void DisappearWindow()
    {
        PayMentTipWindow.SetActive(false);
        PayMentSuccessWindow.SetActive(false);
        TakeOffPhoneTip.SetActive(false);
        ThreeBuyTip.SetActive(false);
        CommonTipWindow.SetActive(false);
        ConfirmAndCancleWindow.SetActive(false);
        ThreeTipDisappearWindow.SetActive(false);
    }
    /// <summary>
    /// 面板渐变效果
    /// </summary>
    /// <param name="ab"></param>
    /// <returns></returns>
    IEnumerator SliderAlpha(string ab)
    {
        // Each character of the argument is one digit, so only whole values 0 to 9 can be
        // expressed.
        float alphaTmp = float.Parse(ab.Substring(0, 1));
        float balphaTmp = float.Parse(ab.Substring(1, 1));
        float TimeDeltf = Time.time;
        while (Time.time - TimeDeltf < 1f)
        {
            // Eases a fixed share of the remaining distance each step. At deltaTime 0.016 the
            // factor is 0.16, so going from 0 toward 1 the first step gives 0.16 and the next
            // about 0.29.
            alphaTmp = Mathf.Lerp(alphaTmp, balphaTmp, Time.deltaTime * 10);
            mMaskAnimation.material.SetFloat("_Alpha", alphaTmp);
            yield return new WaitForSeconds(0.01f);
        }
        // Sets the exact end value after one second, because the easing never quite reaches it.
        mMaskAnimation.material.SetFloat("_Alpha", balphaTmp);
        yield return null;
    }


    #region 视频播放逻辑


    /// <summary>
    /// 提示试看
    /// </summary>
    public void OnTryToSeeFun()
    {
        // With no video detail set, nothing plays and the popup simply closes.
        if (Singleton<PayMediaWarningManager>.Instance.PayMentVedioDetail != null)
        {
            if (Singleton<PayMediaWarningManager>.Instance.PayMentVedioDetail.VedioPrice > 0)
            {

                SynSingleton<MovieMgr>.Instance.SetIsTrySee(true);
                SynSingleton<MovieMgr>.Instance.PlayVideo(Singleton<PayMediaWarningManager>.Instance.PayMentVedioDetail);
                // The trial length is the detail's VedioTryTime multiplied by 100.
                SynSingleton<MovieMgr>.Instance.SeeTime = Singleton<PayMediaWarningManager>.Instance.PayMentVedioDetail.VedioTryTime * 100; //单位毫秒  乘以100
            }
            else
            {
                // A zero or negative price cannot be tried, so a common tip with this message is
                // requested for 3 instead.
                Singleton<PayMediaWarningManager>.Instance.CheckPaycallBack(showType.Pay_CommondTip, "该视频暂未设置价格", 3);
            }
        }
        Hide();
    }


    /// <summary>
    /// 点击立刻支付
    /// </summary>
    public void OnBuyMediaFun()
    {
        // Every sub-window is hidden before the take-off-phone tip is shown, so only that tip
        // stays visible.
        DisappearWindow();

        TakeOffPhoneTip.SetActive(true); //显示取下手机 动画
       
        StartCoroutine(WaitAnimation());//等待3秒后 弹出支付
    }

    IEnumerator WaitAnimation()
    {
        yield return new WaitForSeconds(3);
        // Closes the popup before asking the manager to show the payment check UI.
        Hide();
        Singleton<PayMediaWarningManager>.Instance.ShowPayCheckUI();
    }

    public void ClickConfirmBtn()
    {
        // Confirm closes the popup before running the manager's callback; cancel, below, runs its
        // callback first and then closes.
        Hide();
        Singleton<PayMediaWarningManager>.Instance.ConfirmBtnCallback();
    }

    public void ClickCancelBtn()
    {
        Singleton<PayMediaWarningManager>.Instance.CancelBtnCallBack();
        Hide();
    }

    public void BuySuccessToContinuePlay()
    {
            Singleton<PayMediaWarningManager>.Instance.PayToPlayVedio();
            Hide();
    }

    /// <summary>
    /// 确定方法
    /// </summary>
    public void OnEnsureFun()
    {
        Hide();
        // The boolean returned by ConfirmBtnCallback has no effect here.
        if (Singleton<PayMediaWarningManager>.Instance.ConfirmBtnCallback() != false)
        {
        }
    }

    /// <summary>
    /// 取消方法
    /// </summary>
    public void OnCancle()
    {
        Hide();
        // Posts the canvas re-enable itself, so the canvas comes back even if Hide returned early
        // inside its one-second lock.
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ENABLE_MAINCANVAS_EVENT, true);
        // Cancelling a see-over buy prompt stays in place; every other type also posts the
        // deep-back notification.
        if (Singleton<PayMediaWarningManager>.Instance.mCurrentType == showType.Pay_SeeOverBuyType || Singleton<PayMediaWarningManager>.Instance.mCurrentType ==showType.Pay_LiveSeeOverBuyType)
        {


        }
        else
        {
            NotificationCenter.GetInstance().PostNotification(NotificationDefine.DB_MAIN_DEEP_BACK, null);
        }
    }


    /// <summary>
    /// Holds the click lock for one second, not three.
    /// </summary>
    private IEnumerator WaitForThreeSecond()//防止点击多次事件报错
    {
        IsCanClick = false;
        yield return new WaitForSeconds(1);
        IsCanClick = true;
    }
    #endregion
    #region 关闭GameObject



    public void Hide(object msg = null)
    {
        Debug.Log("进入Hide");
        // The first call starts the lock and goes on to close the popup; any call during the lock
        // returns at once.
        if (IsCanClick)
        {
            StartCoroutine(WaitForThreeSecond());
        }
        else
        {
            return;
        }
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.ENABLE_MAINCANVAS_EVENT, true);
        HideImmidiate();
        return;
    }

    /// <summary>
    /// Fades the root CanvasGroup between the two digit values over 0.3 seconds, then destroys the
    /// popup.
    /// </summary>
    IEnumerator HideWindowAnim(string ab)
    {
        float alphaTmp = float.Parse(ab.Substring(0, 1));
        float balphaTmp = float.Parse(ab.Substring(1, 1));
        float TimeDeltf = Time.time;
        while (Time.time - TimeDeltf < 0.3f)
        {
            alphaTmp = Mathf.Lerp(alphaTmp, balphaTmp, Time.deltaTime * 20);
            rootGo.GetComponent<CanvasGroup>().alpha = alphaTmp;
            yield return new WaitForSeconds(0.01f);
        }
        HideImmidiate();
    }

    /// <summary>
    /// 透明度渐变变化
    /// </summary>
    /// <param name="gm"></param>
    void MoveWindowAlphaHide(GameObject gm)
    {
        if (null != gm.transform.GetComponent<Image>())
        {
            // Image starts at non-zero alpha and fades out to alpha 0 over 0.6 seconds.
            gm.transform.GetComponent<Image>().color = new Color(255, 255, 255, 204);
            Color32 tmpColor = new Color32(255, 255, 255, 0);
            gm.transform.GetComponent<Image>().DOColor(tmpColor, 0.6f);
        }
    }

	//隐藏这个对象.
    public void HideImmidiate()
    {
        // Unity's overloaded equality makes this false once the component is destroyed, so a
        // repeated call skips the clearing and the Destroy.
        if (null != this)
        {
            // Clearing the static reference makes the next ShowTipPanel look up or create a new
            // popup instead of using the destroyed one.
            paymediawarning = null;
            UnityEngine.Object.Destroy(this.gameObject);
        }
        Debug.Log("进入隐藏");
        // Runs even when the object was already destroyed, so the manager's open flag is always
        // cleared.
        Singleton<PayMediaWarningManager>.Instance.PayMediaOpen = false;
    }

    void OnDestroy()
    {
        // Removes any toast left by InitOnEnable and unregisters the observer added in Awake.
        APPMessageOperate.getInstace().SendOnClearToast();
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.UPDATE_MAINCANVAS_EVENT, Hide);
    }
    #endregion

    private static WaitForSeconds wait=new WaitForSeconds(3);
}
