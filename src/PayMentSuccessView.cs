/*
 * Fills the purchase-success window each time it is enabled: the ticket line shows the title and
 * the price in yuan. The button label depends on the active scene and, outside the movie scene, on
 * the video type.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PayMentSuccessView : MonoBehaviour
{
    /// <summary>
    /// 剧场名称
    /// </summary>
    public Text ContextTip;

    /// <summary>
    /// 确定按钮
    /// </summary>
    public Text BtnTip;

    public void ShowWindow()
    {
        var title = Singleton<PayMediaWarningManager>.Instance.PayMentVedioDetail.Title;

        // The price is stored in cents, so 1250 is shown as 12.5.
        var price = Singleton<PayMediaWarningManager>.Instance.PayMentVedioDetail.VedioPrice / 100.0f;
        ContextTip.text = "<" + title + ">" + "观看券" + "         " + "<color=#d7bf48>￥：" + price + "元</color>";


		if (Singleton<RallaLia.UI.ContextManager>.Instance.ActiveScene == RallaLia.UI.ContextDefine.scene_movie)
		{
	
			BtnTip.text = "继续观看";
   
		}
		else
		{

			// Content packages get a plain confirm label; other purchases are offered a
			// start-watching label.
			string vedioType = Singleton<PayMediaWarningManager>.Instance.getVedioType();
			if (vedioType.Equals("content_packge"))
			{
				BtnTip.text = "确定";
			}
			else
			{
				BtnTip.text = "开始观看";
           
			}
		}

    }

    void OnEnable()
    {
        ShowWindow();
    }
}
