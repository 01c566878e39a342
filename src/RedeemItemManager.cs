/*
 * One row of the redeem list. UpdateItemData copies a RedeemData into the row's texts and its
 * new-item marker. OnitemClick uses the stored code to fetch the coupon's detail and acts on its
 * related type. Recorded or live items load their video detail and play it, unless a live stream
 * is not yet live or already over; content packages close the current context and open the package
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using LiveVR;
using RallaLia.UI;


public class RedeemItemManager : MonoBehaviour {

    //text area
    public Text  itemName_text;
    public Text  itemPrice_text;
    public Text  buytime_text;
    public Text  ItemState_Text;
    public Text Redeemcode_text;
 
    //backstroud picture guide user click
    public Image NewItem_bg;

    //info

    protected string  code_id;
    protected  RedeemData itemData;



    public void OnitemClick()
    {
        CouponModel.Instance.GetCouponDetailByCouponCode(code_id, cdData =>
        {

            // Related types other than recorded, live and content_packge do nothing on click.
            if (cdData.RelatedType.Equals("recorded") || cdData.RelatedType.Equals("live"))
            {

                CouponModel.Instance.GetVideoDetail(cdData.RelatedCode, cdData.RelatedType, vd =>
                {
                    if (vd.VideoFrom == VideoFrom.Live)
                    {
                        // Live streams in preview or review show a 3-second self-closing tip and
                        // do not play.
                        if (vd.LivingStatus == LiveStatus.Preview)
                        {
                            Singleton<PayMediaWarningManager>.Instance.CheckPaycallBack(showType.Nor_ThreeTipDisappearWindow, "该直播未开始", 3);
                            return;
                        }
                        if (vd.LivingStatus == LiveStatus.Review)
                        {
                            Singleton<PayMediaWarningManager>.Instance.CheckPaycallBack(showType.Nor_ThreeTipDisappearWindow, "该直播已结束", 3);
                            return;
                        }
                    }

                    SynSingleton<MovieMgr>.Instance.PlayVideo(vd);

                });



            }
            else if (cdData.RelatedType.Equals("content_packge"))
            {
                Debug.Log("content_package");
                // Steps back out of the current context before the notification opens the content
                // package panel.
                Singleton<RallaLia.UI.ContextManager>.Instance.OnBack();

                NotificationCenter.GetInstance().PostNotification(NotificationDefine.OPEN_COMPILCATION_PANEL, new MainView.OpenPanelArgs(ShopWindowType.ContentPackage, cdData.RelatedCode));


            }


        });

    }




    /// <summary>
    /// update item data
    /// </summary>
    /// <param name="redeemdata"></param>
    public void UpdateItemData(RedeemData redeemdata)
    {
        itemData = redeemdata;
        code_id = itemData.MediaId;   //get code_id  
        itemName_text.text = itemData.CodeName;//get name 
        // buyTime is a timestamp converted to a date, and only the year, month and day are shown.
        System.DateTime buyTime = LiveVR.UtilityMethods.TimeStampToDateTime(itemData.buyTime);
        buytime_text.text = "购买于" + buyTime.Year + "年" + buyTime.Month + "月" + buyTime.Day + "日";
        // Prices are in cents, so 990 is shown as ￥9.9.
        itemPrice_text.text = "￥" + (itemData.CodePrice / 100.0f);
        if (itemData.IsLive)
        {
            // Only a live item still in preview reads as not yet broadcasting; all other items
            // read as view.
            if (itemData.LiveStatus == (int)LiveStatus.Preview)
            {
                ItemState_Text.text = "未开播";
            }
            else
            {
                ItemState_Text.text = "查看";
            }
        }
        else
        {
            ItemState_Text.text = "查看";
        }

        // The redeem code is shown only for coupons from the redeem-code source and is blank
        // otherwise.
        if (itemData.codeSource == "redeemCode")
        {
            Redeemcode_text.text = itemData.redeem_code;
        }
        else {
            Redeemcode_text.text = string.Empty;
        }

        // A status of 1 hides the new-item marker; any other value shows it.
        if (itemData.Isused == 1)
        {
            NewItem_bg.gameObject.SetActive(false);
            Debug.Log("券生效" + itemData.Isused);
        }
        else {
            NewItem_bg.gameObject.SetActive(true);
            Debug.Log("券没有生效==》" + itemData.Isused);
        }


	}

    public void SetItemCircle(bool isshow)
    {
        if (isshow)
        {
            NewItem_bg.gameObject.SetActive(true);
        }
        else
        {
            NewItem_bg.gameObject.SetActive(false);
        }
    }

}
