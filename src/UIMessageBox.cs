using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using RallaLia;
using RallaLia.UI;

/// <summary>
/// Two-button message box (prefab Prefabs/Items/MessageBox). The left button cancels and the right
/// button commits; either closes the box. Only one box exists at a time: a new Show reuses it.
/// </summary>
public class UIMessageBox : MonoBehaviour
{
    public Text content;
    public Button leftButton;
    public Button rightButton;

    private static UIMessageBox current;
    private Action commitAction;
    private Action cancelAction;
    private bool followHead;

    /// <param name="autoCloseTime">seconds until the box closes unanswered; 0 keeps it open</param>
    /// <param name="followHead">the box turns with the head every frame, not only when shown</param>
    public static void Show(string message, Action commit, Action cancel, float autoCloseTime, bool followHead)
    {
        if (current == null)
        {
            GameObject panel = UITools.AddChildFromRes(null, ResourceDefine.UI_MESSAGE_BOX);
            current = panel.GetComponent<UIMessageBox>();
            current.leftButton.onClick.AddListener(current.OnLeftButtonClicked);
            current.rightButton.onClick.AddListener(current.OnRightButtonClicked);
        }
        current.StopAllCoroutines();
        current.content.text = message;
        current.commitAction = commit;
        current.cancelAction = cancel;
        current.followHead = followHead;
        current.transform.rotation = VrInterface.GetHeadRotation();
        current.gameObject.SetActive(true);
        if (autoCloseTime > 0f)
        {
            current.StartCoroutine(current.CloseLater(autoCloseTime));
        }
    }

    void Update()
    {
        if (followHead)
        {
            transform.rotation = VrInterface.GetHeadRotation();
        }
    }

    IEnumerator CloseLater(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        Close();
    }

    void Close()
    {
        current = null;
        Destroy(gameObject);
    }

    /// <summary>
    /// The cancel callback is called without a check, so callers must always pass one.
    /// </summary>
    public void OnLeftButtonClicked()
    {
        Action cancel = cancelAction;
        Close();
        cancel();
    }

    public void OnRightButtonClicked()
    {
        Action commit = commitAction;
        Close();
        if (commit != null)
        {
            commit();
        }
    }
}
