/// <summary>
/// The kind of prompt PayMediaWarningManager shows: Nor_* are plain prompts, Pay_* belong to
/// payment.
/// </summary>
public enum showType
{
    Nor_ConfirmWindow,
    Nor_ConfirmAndCancleWindow,
    Nor_ThreeTipDisappearWindow,
    Pay_NormalBuyType,
    Pay_SeeOverBuyType,
    Pay_LiveSeeOverBuyType,
    Pay_PageBuyType,
    Pay_PageLiveSeeOverBuyType,
    Pay_BuySuccessType,
    Pay_BuyTipType,
    Pay_CommondTip,
    Pay_ThreeNoPayTip,
    Pay_ThreeSeeOverTip,
    Pay_ThreeLiveSeeOverTip,
    NullTopLayer,
    deleteWarning,
}
