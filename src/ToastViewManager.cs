/// <summary>
/// Dialogs and toasts shown through the common prompt (PayMediaWarningManager): a one-button
/// notice, a confirm/cancel question and a tip that closes itself. The prompt's buttons carry
/// their own labels, so the title and button texts passed here are not shown.
/// </summary>
public class ToastViewManager
{
    private static ToastViewManager instance;

    public static ToastViewManager GetInstence()
    {
        if (instance == null)
        {
            instance = new ToastViewManager();
        }
        return instance;
    }

    /// <summary>
    /// Notice with one button; onConfirm (may be null) runs when it is pressed.
    /// </summary>
    public void ShowSingleBtnDialog(string title, string msg, string btnText, FunCanleAndConfirm onConfirm)
    {
        PayMediaWarningManager.Instance.ConfirmWindow(showType.Nor_ConfirmWindow, msg, onConfirm);
    }

    /// <summary>
    /// Question with confirm and cancel; onConfirm runs on confirm, cancel only closes it.
    /// </summary>
    public void ShowTwoBtnDialog(string title, string msg, string confirmText, string cancelText, FunCanleAndConfirm onConfirm)
    {
        PayMediaWarningManager.Instance.ConfirmAndCancleShow(showType.Nor_ConfirmAndCancleWindow, msg, onConfirm);
    }

    /// <summary>
    /// Tip that closes itself after seconds.
    /// </summary>
    public void ShowAutoDisappearDialog(string msg, int seconds)
    {
        PayMediaWarningManager.Instance.CheckPaycallBack(showType.Nor_ThreeTipDisappearWindow, msg, seconds);
    }
}
