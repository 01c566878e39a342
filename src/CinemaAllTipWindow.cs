/*
 * Shows the in-headset trial-viewing tip panel for a paid movie and mirrors its text to the app as
 * a toast. ShowTextTipWindow, driven by EVENT_MOVIE_TIP_WINDOW, opens or closes the panel and
 * caches the trial length and price from MovieMgr. HandleTickTime, driven by
 * EVENT_RECORD_ID_TICK_TIME, then recomputes the seconds left from each playback tick. leaveTime
 * is the shared state: it stays -1 until the first tick, and afterwards it decides both the
 * opening text and which purchase dialog ClickImmediatelyBuy opens.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CinemaAllTipWindow : MonoBehaviour
{
    public GameObject TexttipWindow;
    public Text TextWindowTip;
    public Text TextBtnTip;
    
    /// <summary>
    /// Trial length in whole seconds, set each time the panel is shown; SeeTime is divided by 100,
    /// so 30000 gives 300.
    /// </summary>
    private int allTryTime;
    /// <summary>
    /// Price as shown to the user, VedioPrice divided by 100; it keeps -1 until ShowTextTipWindow
    /// first shows the panel.
    /// </summary>
    private float cinemaPrice = -1f;
    /// <summary>
    /// -1 means no tick has arrived yet; after a tick it holds the seconds left, clamped so it is
    /// never below 0.
    /// </summary>
    private int leaveTime = -1;
    private string textSendToA;

    // Use this for initialization
    public void Awake()
    {
        TexttipWindow.SetActive(false);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.EVENT_RECORD_ID_TICK_TIME, HandleTickTime);
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.EVENT_MOVIE_TIP_WINDOW, ShowTextTipWindow);
        StartCoroutine(HideMeshCollider());
    }

    /// <summary>
    /// Polls every half second until the text carries an enabled MeshCollider, disables it once and
    /// ends; if none ever appears it keeps polling for the life of the component.
    /// </summary>
    private IEnumerator HideMeshCollider()
    {
        var IsFlag = true;
        while (IsFlag)
        {
            if (null != TextWindowTip.GetComponent<MeshCollider>() && TextWindowTip.GetComponent<MeshCollider>().enabled)
            {
                TextWindowTip.GetComponent<MeshCollider>().enabled = false;
                IsFlag = false;
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    public void HandleTickTime(object msg)
    {
        // msg is the playback position in milliseconds; with allTryTime 300 and msg 125600 this
        // gives 300 - 125 = 175 seconds left.
        var mTime = (int) msg;
        if (SynSingleton<MovieMgr>.Instance.GetIsTrySee())
        {
            leaveTime = allTryTime - GetSecond(mTime);
            Debug.Log("leaveTime = " + leaveTime);
            // A position past the end of the trial gives a negative remainder; clamping it to 0
            // selects the trial-ended message below.
            if (leaveTime < 0)
            {
                leaveTime = 0;
            }
            SynSingleton<MovieMgr>.Instance.mLivePlayTime = leaveTime;

            if (leaveTime == 0)
            {
                // The panel text uses Unity rich-text color tags while the toast copy sent to the
                // app uses font tags, so both strings must be changed together.
                TextWindowTip.text = "试看已结束，请返回竖屏购买观看券观看完整版<color=#ff0000>(￥" + cinemaPrice + ")</color>";
                textSendToA = "试看已结束，请返回竖屏购买观看券观看完整版<font color=#ff0000>(￥" + cinemaPrice + ")</font>";
            }
            else
            {
                TextWindowTip.text = "试看还剩：<color=#d7bf48>" + leaveTime + "</color>秒，请返回竖屏购买观看券观看完整版<color=#ff0000>(￥" + cinemaPrice + ")</color>";
                textSendToA = "试看还剩：<font color=#d7bf48>" + leaveTime + "</font>秒，请返回竖屏购买观看券观看完整版<font color=#ff0000>(￥" + cinemaPrice + ")</font>";
            }

            APPMessageOperate.getInstace().SendOnToast(textSendToA, "#ffffff", false);
            TextBtnTip.transform.parent.gameObject.SetActive(false);
            if (leaveTime <= 0)
            {
                Debug.LogError(leaveTime);
            }
        }

        // Runs on every tick, trial or not, to turn off a MeshCollider added to the text after the
        // Awake coroutine has already finished.
        if (null != TextWindowTip.GetComponent<MeshCollider>() && TextWindowTip.GetComponent<MeshCollider>().enabled)
        {
            TextWindowTip.GetComponent<MeshCollider>().enabled = false;
        }

    }

    /// <summary>
    /// Integer division truncates, so 1999 ms gives 1 second.
    /// </summary>
    private int GetSecond(int Timet)
    {
        var mt = Timet / 1000;
        return mt;
    }

    #region Public

    #region 公开方法

    //检查射线击中物体
    private void LateUpdate()
    {
        // Only every tenth frame: the whole object is registered with RecticleManager while the
        // panel is visible and removed otherwise.
        if (Time.frameCount % 10 == 0)
        {
            if (TexttipWindow.activeSelf)
            {
                SynSingleton<RecticleManager>.Instance.AddGameObject(gameObject);
            }
            else
            {
                SynSingleton<RecticleManager>.Instance.DeleteGameObject(gameObject);
            }
        }
    }

    public void ShowTextTipWindow(object msg)
    {
        var isShowFlag = (bool) msg;
        TexttipWindow.SetActive(isShowFlag);
        if (isShowFlag)
        {
            // The cast binds before the division, so this is integer division of the truncated
            // SeeTime.
            allTryTime = (int) SynSingleton<MovieMgr>.Instance.SeeTime/100;
            Singleton<PayMediaWarningManager>.Instance.PayMentVedioDetail = SynSingleton<MovieMgr>.Instance.CurrentUserData.CurrentVideoDetail;

            cinemaPrice = SynSingleton<MovieMgr>.Instance.CurrentUserData.CurrentVideoDetail.VedioPrice/100f;

            // The opening text is written only before the first tick; once ticks arrive
            // HandleTickTime owns the text, so showing the panel again keeps the latest countdown.
            if (leaveTime == -1)
            {
                TextWindowTip.text = "试看还剩<color=#d7bf48>" + allTryTime + "</color>秒，购买观看完整版";
                if (SynSingleton<MovieMgr>.Instance.CurrentUserData.CurrentVideoDetail.IsVideoPackage)
                {
                    TextBtnTip.text = "购买合集券 ￥<color=#d7bf48>" + cinemaPrice + "</color>元";
                }
                else
                {
                    TextBtnTip.text = "购买观看券 ￥<color=#d7bf48>" + cinemaPrice + "</color>元";
                }
                TextBtnTip.transform.parent.gameObject.SetActive(false);

                APPMessageOperate.getInstace().SendOnToast(TextWindowTip.text, "#ffffff", false);
            }
        }
        else
        {
            APPMessageOperate.getInstace().SendOnClearToast();
        }
    }

    public void ClickImmediatelyBuy()
    {
        //试看马上购买
        if (leaveTime <= 0)
        {
            // leaveTime <= 0 covers both an ended trial and the -1 no-tick state, and both open
            // the see-over purchase dialog for the current video; any positive remainder opens the
            // normal one.
            Singleton<PayMediaWarningManager>.Instance.ShowSomeTipWindow(showType.Pay_SeeOverBuyType,SynSingleton<MovieMgr>.Instance.CurrentUserData.CurrentVideoDetail);
        }
        else
        {
            Singleton<PayMediaWarningManager>.Instance.ShowSomeTipWindow(showType.Pay_NormalBuyType, null);
        }
        TexttipWindow.SetActive(false);

        NotificationCenter.GetInstance().PostNotification(NotificationDefine.EVENT_MOVIE_RecticleOpen, null);
    }

    #endregion

    #endregion
    private void OnDestroy()
    {
        // Undoes the two subscriptions made in Awake so the notification center holds no handler
        // of a destroyed object.
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.EVENT_RECORD_ID_TICK_TIME, HandleTickTime);
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.EVENT_MOVIE_TIP_WINDOW, ShowTextTipWindow);
    }
}
