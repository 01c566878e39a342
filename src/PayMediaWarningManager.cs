/*
 * Drives a shared warning and payment popup. It keeps one PayData entry per showType, each holding
 * tip text, two button flags and a remaining-time value, and it tracks which type is current. Show
 * methods set mCurrentType, may overwrite that entry's tip and the pending callbacks, recenter in
 * the movie scene, and open PayMeidaWarningView. ConfirmBtnCallback and CancelBtnCallBack run the
 * stored callbacks and clear them. BuyConfirm picks a payment call by the stored video's source;
 * its result either plays or refreshes through PayToPlayVedio, shows the success tip, or reopens a
 * buy prompt.
 */
using System;
using System.Collections.Generic;
using Ionic.Zlib;
using UnityEngine;
using UIContext = RallaLia.UI.ContextManager;
using UIDefine = RallaLia.UI.ContextDefine;
using UITools = RallaLia.UI.UITools;
using VrInterface = RallaLia.VrInterface;
using RallaLia.UI;

/// <summary>
/// Settings for one popup type: m_FanhuiIsShow and m_CloseIsShow are per-type flags, m_tipString is
/// the text, and m_RemainTime defaults to 3 until SetRemainTime overwrites it.
/// </summary>
public class PayData {
  public showType m_type;
  public bool m_FanhuiIsShow;   
  public bool m_CloseIsShow;
  public string m_tipString = string.Empty;
  public int m_RemainTime = 3;
}
/// <summary>
/// Holds one PayData per showType. The confirm and cancel callbacks are each used once and cleared
/// when they are called.
/// </summary>
public class PayMediaWarningManager : Singleton<PayMediaWarningManager> {
  private bool PayMediaIsOpen;
 
  /// <summary>
  /// BuyConfirm does nothing while this is null, and getVedioType reads its VideoFrom; it is set
  /// through PayMentVedioDetail or ShowSomeTipWindow.
  /// </summary>
  private VideoDetail mCurrentVd; //支付播放相关参数

  /// <summary>
  /// ConfirmWindow replaces only ConfirmFun, ConfirmAndCancleShow replaces both callbacks, and the
  /// other show methods leave them as they are; an omitted argument stores null.
  /// </summary>
  private FunCanleAndConfirm ConfirmFun;
  private FunCanleAndConfirm CancelFun;

  // 支付类型
  private string mBuyType = "12"; // 默认GBO全景

  public showType mCurrentType { get; set; }

  private List<PayData> m_PayData = new List<PayData>();

  /// <summary>
  /// Every instance starts with the full table. A second InitPayData call would append duplicates,
  /// and the lookups below always take the first match.
  /// </summary>
  public PayMediaWarningManager (){ InitPayData();} 

	/// <summary>
	/// Adds sixteen entries, one per showType. The tip strings here are defaults: once
	/// SetCommonTipText writes a tip for a type, the new text persists for later shows.
	/// </summary>
	public void InitPayData() {
    PayData pay00 = new PayData();
    pay00.m_type = showType.Pay_NormalBuyType;
    pay00.m_tipString = "是否跳转App竖屏模式进行登录/购买，观看完整节目";
    pay00.m_FanhuiIsShow = true;
    pay00.m_CloseIsShow = false;
    m_PayData.Add(pay00);

    PayData pay01 = new PayData();
    pay01.m_type = showType.Pay_SeeOverBuyType;
    pay01.m_tipString = "试看已结束，是否跳转App竖屏模式进行登录/购买，观看完整节目";
    pay01.m_FanhuiIsShow = true;
    pay01.m_CloseIsShow = false;
    m_PayData.Add(pay01);

    PayData pay02 = new PayData();
    pay02.m_type = showType.Pay_PageBuyType;
    pay02.m_tipString = "是否跳转App竖屏模式进行登录/购买，观看完整节目";
    pay02.m_FanhuiIsShow = true;
    pay02.m_CloseIsShow = false;
    this.m_PayData.Add(pay02);

    PayData pay03 = new PayData();
    pay03.m_type = showType.Pay_PageLiveSeeOverBuyType;
    pay03.m_tipString = "试看已结束，请跳转App竖屏模式进行登录/购买，观看完整节目";
    pay03.m_FanhuiIsShow = true;
    pay03.m_CloseIsShow = false;
    this.m_PayData.Add(pay03);

    PayData pay04 = new PayData();
    pay04.m_type = showType.Pay_LiveSeeOverBuyType;
    pay04.m_tipString = "试看已结束，请跳转App竖屏模式进行登录/购买，观看完整节目";
    // This live see-over entry is the only one with m_CloseIsShow set.
    pay04.m_FanhuiIsShow = false;
    pay04.m_CloseIsShow = true;
    this.m_PayData.Add(pay04);

    PayData pay05 = new PayData();
    pay05.m_type = showType.Pay_BuySuccessType;
    this.m_PayData.Add(pay05);

    PayData pay06 = new PayData();
    pay06.m_type = showType.Pay_BuyTipType;
    this.m_PayData.Add(pay06);

    PayData pay07 = new PayData();
    pay07.m_type = showType.Pay_ThreeNoPayTip;
    pay07.m_tipString = " 十分抱歉，当前版本暂时不支持观看付费节目";
    this.m_PayData.Add(pay07);

    PayData pay08 = new PayData();
    pay08.m_type = showType.Pay_ThreeLiveSeeOverTip;
    pay08.m_tipString = "十分抱歉、试看已结束，当期版本暂时不支持付费观看";
    this.m_PayData.Add(pay08);

    PayData pay09 = new PayData();
    pay09.m_type = showType.Pay_ThreeSeeOverTip;
    pay09.m_tipString = "试看已结束，请返回主页";
    this.m_PayData.Add(pay09);

    PayData pay10 = new PayData();
    pay10.m_type = showType.Pay_CommondTip;
    pay10.m_tipString = "账号在其它地方登录.";
    this.m_PayData.Add(pay10);

    PayData pay11 = new PayData();
    pay11.m_type = showType.Nor_ConfirmAndCancleWindow;
    this.m_PayData.Add(pay11);

    PayData pay12 = new PayData();
    pay12.m_type = showType.Nor_ThreeTipDisappearWindow;
    // The default for the self-closing tip; CheckPaycallBack overwrites it with its time argument.
    pay12.m_RemainTime = 3;
    this.m_PayData.Add(pay12);

    PayData pay13 = new PayData();
    pay13.m_type = showType.Nor_ConfirmWindow;
    this.m_PayData.Add(pay13);

    PayData pay14 = new PayData();
    pay14.m_type = showType.deleteWarning;
    this.m_PayData.Add(pay14);

    PayData pay15 = new PayData();
    pay15.m_type = showType.NullTopLayer;
    this.m_PayData.Add(pay15);

  }
  public PayData GetCurrentPayDate() {
    PayData currentPayDate = null;
    // Linear search for the first entry whose type is mCurrentType; returns null when none
    // matches.
    for(int i = 0;i < m_PayData.Count;++i) {
      if (m_PayData[i] != null && m_PayData[i].m_type == this.mCurrentType) {
        currentPayDate = m_PayData[i];
        return currentPayDate;
      }
    }
    return currentPayDate;
  }
  // 对确认窗口的统一管理callback
  public void ConfirmWindow( showType type,string tip,FunCanleAndConfirm confirm = null)
  {
    // Unlike ConfirmAndCancleShow, this neither recenters nor touches the cancel callback.
    ConfirmFun = confirm;
    mCurrentType = type;
    // The tip is stored in the entry before the panel is opened.
    SetCommonTipText(tip);
    PayMeidaWarningView.ShowTipPanel();
  }

  public void ConfirmAndCancleShow(showType type ,string tip,FunCanleAndConfirm confirm = null,FunCanleAndConfirm cancel = null)
  {
    // Recentering happens before the panel opens, and only in the movie scene.
    Recenter();
    ConfirmFun = confirm;
    CancelFun = cancel;
    mCurrentType = type;
    SetCommonTipText(tip);
    PayMeidaWarningView.ShowTipPanel();
  }

  private void Recenter()
  {
    if (UIContext.Instance.ActiveScene == UIDefine.scene_movie)
    {
      VrInterface.Recenter();
    }
  }

  /// <summary>
  /// Returns false when no callback is pending. The callback is cleared before it runs.
  /// </summary>
  public bool ConfirmBtnCallback() {
    bool result = false;
    if(ConfirmFun != null) {
      result = true;
      FunCanleAndConfirm fun = ConfirmFun;
      // Cleared before the call, so a confirm callback that opens another window with a new
      // confirm callback keeps that new one.
      ConfirmFun = null;
      fun();
    }
    return result;
  }
  public void CancelBtnCallBack()
  {
    if (CancelFun != null)
    {
      // Cleared only after the call returns, so a cancel callback set from inside CancelFun is
      // cleared as well.
      CancelFun();
      CancelFun = null;
    }
  }
  public void CheckPaycallBack(showType type, string tip = "",int time = 3) {
    Recenter();
    mCurrentType = type;
    SetCommonTipText(tip);
    PayMeidaWarningView.ShowTipPanel();
    // The time is written only for Nor_ThreeTipDisappearWindow. For example, calling with that
    // type and 5 sets its m_RemainTime to 5, while any other type ignores the argument.
    if(mCurrentType == showType.Nor_ThreeTipDisappearWindow) {
      SetRemainTime(time);
    }
  }
  private void SetRemainTime(int time) {
    for (int i = 0;i < m_PayData.Count;++i) {
      // Only the first matching entry is changed, and a type absent from the table changes
      // nothing.
      if (m_PayData[i].m_type == this.mCurrentType) {
        m_PayData[i].m_RemainTime = time;
        return;
      }
    }
  }
	private void SetCommonTipText(string tip) {
    for (int i = 0; i < m_PayData.Count; ++i) {
      if (m_PayData[i].m_type == this.mCurrentType) {
        m_PayData[i].m_tipString = tip;
        return;
      }
    }
  }
  // 常规的提示
  public void ShowSomeTipWindow(showType mst, VideoDetail mCuVedio = null) {
    Debug.LogError("mst = " + mst + " mCuVedio = " + mCuVedio);
    Recenter();//定位
    // A null video keeps the one stored earlier, so BuyConfirm and PayToPlayVedio still act on it.
    if(mCuVedio != null) {
      PayMentVedioDetail = mCuVedio;
    }
    // The tip text is not touched here, so the entry keeps whatever was last stored for mst, which
    // is the InitPayData default if nothing has overwritten it.
    mCurrentType = mst;
    PayMeidaWarningView.ShowTipPanel();
  }

  public void HideWindow() { PayMeidaWarningView.HideTipPanel(); }

  public bool PayMediaOpen {
    get { return PayMediaIsOpen; }
    set { PayMediaIsOpen = value; }
  }

  public void ShowPayCheckUI() {
    Debug.LogError("BuyType = " + BuyType);
    // BuyType is reset to "12" on every call, whatever was set earlier.
    BuyType = "12";
    BuyConfirm(BuyType); 
  }
  public string getVedioType() {
    var type = "live";
    // Live maps to live, Wasu and Lewo map to recorded, and any other source maps to
    // content_packge; mCurrentVd must be set before this is called.
    switch (mCurrentVd.VideoFrom) {
      case VideoFrom.Live:
        type = "live";
        break;
      case VideoFrom.Wasu:
      case VideoFrom.Lewo:
        type = "recorded";
        break;
      default:
        type = "content_packge";
        break;
    }
    return type;
  }
  public void BuyConfirm(string Buytype) {
    // Without a stored video nothing is requested and no callback runs.
    if (mCurrentVd != null) {
      var type = getVedioType();
      // Package content goes through PaymentPackage with only the id and is also logged as a
      // voucher; other sources go through Payment with the id, type and Buytype.
      if (type.Equals("content_packge")) {
        SDKUtil.Instance.PaymentPackage(mCurrentVd.Id, (dataP) => {
          var data = dataP as PaymentData;
          Debug.LogError("payData0 = " + data.Result + " payData1 = " + data.ErrorMsg);
          if (data.Result) {
            // On success, an isPayed message leads to PayToPlayVedio, and any other success shows
            // the purchase-success tip; notification 51 is posted with false in both cases.
            if (data.ErrorMsg.Equals("isPayed")) {
              PayToPlayVedio();
            }
            else {
              ShowSomeTipWindow(showType.Pay_BuySuccessType);
            }
            NotificationCenter.GetInstance().PostNotification(51, false);
          }
          else {
            Debug.LogError("失败" + data.ErrorMsg + "  payData.Code" + data.ErrorCode);
            // On failure in the movie scene, an open see-over prompt, recorded or live, reopens as
            // Pay_SeeOverBuyType for the movie's current video, which also replaces the stored
            // video. Every other case reopens Pay_PageBuyType for the stored video.
            if (UIContext.Instance.ActiveScene == UIDefine.scene_movie) {
              if (PayMediaWarningManager.Instance.mCurrentType == showType.Pay_SeeOverBuyType ||
                  PayMediaWarningManager.Instance.mCurrentType == showType.Pay_LiveSeeOverBuyType) {
                PayMediaWarningManager.Instance.ShowSomeTipWindow(
                    showType.Pay_SeeOverBuyType,
                    MovieMgr.Instance.CurrentUserData.CurrentVideoDetail);
              }
              else {
                PayMediaWarningManager.Instance.ShowSomeTipWindow(showType.Pay_PageBuyType, mCurrentVd);
              }
            }
            else {
              PayMediaWarningManager.Instance.ShowSomeTipWindow(showType.Pay_PageBuyType, mCurrentVd);
            }
          }
        });
        // The voucher is logged right after the request is issued, without waiting for its result.
        VoucherStruct voucher = new VoucherStruct();
        voucher.voucherId = mCurrentVd.Id;
        voucher.voucherName = mCurrentVd.Title;
        voucher.voucherType = type;
        ActivityLogMgr.Instance.OpenPaymentLog(voucher);
      }
      else {
        // Result handling here matches the package branch above.
        SDKUtil.Instance.Payment(mCurrentVd.Id, type, Buytype, (dataP) => {
          var data = dataP as PaymentData;
          Debug.LogError("payData00 = " + data.Result + " paydata11 = " + data.ErrorMsg);
          if (data.Result) {
            if (data.ErrorMsg.Equals("isPayed")) {
              PayToPlayVedio();
            }
            else {
              ShowSomeTipWindow(showType.Pay_BuySuccessType);
            }
            NotificationCenter.GetInstance().PostNotification(51, false);
          }
          else {
            Debug.LogError("失败" + data.ErrorMsg + "  payData.Code" + data.ErrorCode);
            if (UIContext.Instance.ActiveScene == UIDefine.scene_movie) {
              if (PayMediaWarningManager.Instance.mCurrentType == showType.Pay_SeeOverBuyType ||
                  PayMediaWarningManager.Instance.mCurrentType == showType.Pay_LiveSeeOverBuyType) {
                PayMediaWarningManager.Instance.ShowSomeTipWindow(
                    showType.Pay_SeeOverBuyType,
                    MovieMgr.Instance.CurrentUserData.CurrentVideoDetail);
              }
              else {
                PayMediaWarningManager.Instance.ShowSomeTipWindow(showType.Pay_PageBuyType, mCurrentVd);
              }
            }
            else {
              PayMediaWarningManager.Instance.ShowSomeTipWindow(showType.Pay_PageBuyType, mCurrentVd);
            }
          }
        });
      }
    }
  }

  /// <summary>
  /// 支付成功回调之后，开始播放视频。
  /// </summary>
  public void PayToPlayVedio() {
    // In the movie scene, the try-see flag is cleared and notification 71 is posted. Elsewhere a
    // stored video is required: package content posts a panel refresh, while other content starts
    // playing.
    if (UIContext.Instance.ActiveScene == UIDefine.scene_movie) {
      MovieMgr.Instance.SetIsTrySee(false);
      NotificationCenter.GetInstance().PostNotification(71, null);
    }
    else if (PayMediaWarningManager.Instance.PayMentVedioDetail != null) {
      var type = getVedioType();
      if (type.Equals("content_packge")) {//刷新
        NotificationCenter.GetInstance().PostNotification(NotificationDefine.REFRESH_LEVELONEANDTWOPANELS);
      }
      else {
        MovieMgr.Instance.PlayVideo(PayMediaWarningManager.Instance.PayMentVedioDetail);
      }
    }
  }

  public string BuyType {
    get { return mBuyType; }
    set { mBuyType = value; }
  }

  public VideoDetail PayMentVedioDetail {
    get { return mCurrentVd; }
    set { mCurrentVd = value; }
  }
}
