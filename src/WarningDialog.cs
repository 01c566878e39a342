/*
 * Dialog that shows a warning message and closes itself through GlobalUI when its button is
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using RallaLia.UI;

public class WarningDialog : UITransitionDialog
{
    public Text warringText;
    public void SetWarringText(string warring)
    {
        warringText.text = warring;
    }

    public void OnClickOverBtn()
    {
        GlobalUI.HideWarningDialog();
    }
}
