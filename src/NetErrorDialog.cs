/*
 * Wires the retry button: earlier click listeners are removed first, so only the given retry
 * action runs.
 */
using UnityEngine;
using UnityEngine.UI;
using RallaLia.UI;
using UnityEngine.Events;

/// <summary>
/// 网络出错时的dialog
/// </summary>
public class NetErrorDialog:UITransitionDialog
{
    public void SetRetryEvent(UnityAction retryEvent)
    {
        GetComponentInChildren<Button>().onClick.RemoveAllListeners();
        GetComponentInChildren<Button>().onClick.AddListener(retryEvent);
    }
}
