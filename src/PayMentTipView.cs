/*
 * Each time it is enabled, fills the payment prompt with the current pay data's tip text and a buy
 * label priced in yuan (stored price ÷ 100, so 990 shows as 9.9). It also shows or hides the back
 * and close buttons according to the pay data.
 */
using UnityEngine;
using UnityEngine.UI;

public class PayMentTipView : MonoBehaviour
{
    /// <summary>
    /// 数据
    /// </summary>
    public Text ContentTip;

    public Text PriceBuyTip;

    public GameObject fanhuibtn,closebtn;

    public void ShowWindow()
    {
        var price = Singleton<PayMediaWarningManager>.Instance.PayMentVedioDetail.VedioPrice / 100.0f;

            PayData pd = Singleton<PayMediaWarningManager>.Instance.GetCurrentPayDate();
            ContentTip.text = pd.m_tipString;
            PriceBuyTip.text = "购买" + "(￥" + price + ")";
            fanhuibtn.SetActive(pd.m_FanhuiIsShow);
            closebtn.SetActive(pd.m_CloseIsShow);

    }

    void OnEnable()
    {
        ShowWindow();
    }

}
