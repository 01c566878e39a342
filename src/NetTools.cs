using System;
using UnityEngine;
using RallaLia;
using RallaLia.UI;

/// <summary>
/// 网络相关的工具: runs an action only while the device is online, and shows the net error dialog
/// (AutoResourceDefine.NetError, a NetErrorDialog) whose button tries again.
/// </summary>
public static class NetTools
{
    private static BaseContext netErrorContext;

    /// <summary>
    /// Offline, the action is not run; the net error dialog's retry checks the network again.
    /// </summary>
    public static void DoWithDetecteNetStatus(Action action)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            NetErrorWithTryAgain(() => DoWithDetecteNetStatus(action));
            return;
        }
        action();
    }

    /// <summary>
    /// Shows the net error dialog; its button closes the dialog and calls retry.
    /// </summary>
    public static void NetErrorWithTryAgain(Action retry)
    {
        if (netErrorContext == null)
        {
            netErrorContext = new BaseContext(AutoResourceDefine.NetError);
        }
        ContextManager.Instance.Show(netErrorContext);
        // ContextManager puts the new view last under the view root.
        Transform root = ContextManager.Instance.ViewRoot();
        NetErrorDialog dialog = root.GetChild(root.childCount - 1).GetComponent<NetErrorDialog>();
        dialog.SetRetryEvent(() =>
        {
            ContextManager.Instance.HideDialog();
            retry();
        });
    }
}
