/*
 * Counts down the current pay data's remaining time while enabled. It shows the tip text for the
 * self-closing tip type and a seconds-left message for other types. At the end it hides the
 * PayMeidaWarningView two parents up.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PayTakeOffWindow : MonoBehaviour
{
    /// <summary>
    /// 数据
    /// </summary>
    public Text ContentTip;

    PayData mPD;
    void OnEnable()
    {
        mPD = Singleton<PayMediaWarningManager>.Instance.GetCurrentPayDate();

        StopCoroutine(RelayTime());
        StartCoroutine(RelayTime());
    }

    
    IEnumerator RelayTime()
    {
        float Deftime=Time.time;
        float TimeTmp = mPD.m_RemainTime;
        while (Time.time - Deftime < mPD.m_RemainTime)
        {
            // Adding 0.5 before truncating rounds to the nearest second. With 3 seconds remaining
            // it shows 3 at the start and 2 once 0.5 seconds have passed.
            TimeTmp = mPD.m_RemainTime + Deftime - Time.time + 0.5f;
            if (Singleton<PayMediaWarningManager>.Instance.mCurrentType == showType.Nor_ThreeTipDisappearWindow)
            {
                ContentTip.text = mPD.m_tipString;
            }
            else {
                ContentTip.text = (int)TimeTmp + "秒后自动退出";
            }
            // The label refreshes about three times a second.
            yield return new WaitForSeconds(0.3f);
        }
         // The popup view must be the grandparent of this window, or GetComponent returns null
         // here.
         gameObject.transform.parent.parent.GetComponent<PayMeidaWarningView>().Hide();
        yield return null;
    }


}
