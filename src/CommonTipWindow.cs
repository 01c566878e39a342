/*
 * Each time the window is enabled, fills its text with the tip string of PayMediaWarningManager's
 * current pay data.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonTipWindow : MonoBehaviour
{

    public Text ContentTip;

    public CommonTipWindow()
    {
    }

    public void ShowWindow()
    {
        PayData mPayData = PayMediaWarningManager.Instance.GetCurrentPayDate();
        ContentTip.text = mPayData.m_tipString;

    }
    void OnEnable()
    {
        ShowWindow();
    }
}
