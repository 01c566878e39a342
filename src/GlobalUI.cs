using Http;
using RallaLia.UI;

/// <summary>
/// App-wide indicators: the wait spinner (Http.HttpWaitting) and the warning dialog.
/// </summary>
public static class GlobalUI
{
    private static int stamp;
    private static int initLoadingStamp = -1;

    /// <summary>
    /// Shows the spinner and returns a new stamp. A later call takes the spinner over.
    /// </summary>
    public static int ShowWaiting()
    {
        HttpWaitting.Show();
        return ++stamp;
    }

    /// <summary>
    /// Hides the spinner only for the latest stamp, so an older request cannot hide the spinner of a
    /// newer one.
    /// </summary>
    public static void HideWaiting(int waitingStamp)
    {
        if (waitingStamp == stamp)
        {
            HttpWaitting.Hide();
        }
    }

    /// <summary>
    /// The spinner shown while the home scene loads its first page.
    /// </summary>
    public static void ShowInitLoading()
    {
        initLoadingStamp = ShowWaiting();
    }

    public static void HideInitLoading()
    {
        HideWaiting(initLoadingStamp);
    }

    public static void HideWarningDialog()
    {
        ContextManager.Instance.HideDialog();
    }
}
