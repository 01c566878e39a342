/*
 * On each enable, shows the current pay data's tip string from PayMediaWarningManager in the
 * window text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmAndCancelTipWindow : MonoBehaviour
{

    public Text WidnowText;

    public ConfirmAndCancelTipWindow()
    {
    }

    void OnEnable()
    {
        PayData mPayData = PayMediaWarningManager.Instance.GetCurrentPayDate();
        WidnowText.text = mPayData.m_tipString;

    }

    }
