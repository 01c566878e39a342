/*
 * Manages the quality buttons: seven quality keys are mapped onto three buttons, and rows are
 * shown only for keys present in the current play setting's URL list. The button of the active
 * quality is made non-interactable as the selected mark. The resolution handlers pick the best
 * listed key for their tier, tell CinemaPlayer to switch, and post SHOWSTARTRESOLUTION with that
 * button's label through InvokeMsg. REFRESHQUALITYVIEW, registered in Start and removed in
 * OnDestroy, reposts the label for the current quality.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class CinemaQualityEx : MonoBehaviour
{
    private Transform controls;

    private string currentQuality;
    private Dictionary<string, Transform> qualityBtn;

    private Transform control;
    private bool activieScript = false;
    void Awake()
    {
        gameObject.SetActive(false);
        control = transform.GetChild(0);
        activieScript = false;
        gameObject.SetActive(true);

        qualityBtn = new Dictionary<string, Transform>();

        // Several keys share a button: ST and SDA use Q2; SD, SDB, TDA and TDB use Q3; HD uses Q4.
        // This is why ST, SD and HD are enough to reach all three buttons.
        qualityBtn["ST"] = control.FindChild("Q2").FindChild("Img_btn");
        qualityBtn["SD"] = control.FindChild("Q3").FindChild("Img_btn");
        qualityBtn["HD"] = control.FindChild("Q4").FindChild("Img_btn");
        qualityBtn["SDA"] = control.FindChild("Q2").FindChild("Img_btn");
        qualityBtn["SDB"] = control.FindChild("Q3").FindChild("Img_btn");
        qualityBtn["TDA"] = control.FindChild("Q3").FindChild("Img_btn");
        qualityBtn["TDB"] = control.FindChild("Q3").FindChild("Img_btn");

    }

    /// <summary>
    /// Every key in URLList must be one of the seven mapped keys, or the dictionary lookup throws.
    /// The HD row is hidden after the loop when 4K is not supported, even if an HD URL is listed.
    /// </summary>
    void Start()
    {
        int urlCount = Mathf.Min(MovieMgr.getSingleton().CurrentPlaySetting.MovieURLCnt, 4);
        qualityBtn["ST"].transform.parent.gameObject.SetActive(false);
        qualityBtn["SD"].transform.parent.gameObject.SetActive(false);
        qualityBtn["HD"].transform.parent.gameObject.SetActive(false);

        foreach (var item in MovieMgr.Instance.CurrentPlaySetting.URLList)
        {
            qualityBtn[item.Key].transform.parent.gameObject.SetActive(true);
        }
        
        ResetQualityView(0);
        NotificationCenter.GetInstance().AddObsever(NotifyEvent.REFRESHQUALITYVIEW, ResetQualityView);
        qualityBtn[MovieMgr.Instance.CurrentPlaySetting.CurrentQuality].GetComponent<UnityEngine.UI.Button>().interactable = false;
        if (! PluginInterface.Is4kSupported())
			qualityBtn["HD"].transform.parent.gameObject.SetActive(false);
    }


    public void OnEnable()
    {
        // Skipped until Awake has built the map; after that, row visibility is rebuilt and the
        // current quality is marked again.
        if (null != qualityBtn
            && qualityBtn.Count > 0
            && null != qualityBtn[MovieMgr.Instance.CurrentPlaySetting.CurrentQuality])
        {
            ResetButtonState();
            qualityBtn[MovieMgr.Instance.CurrentPlaySetting.CurrentQuality].GetComponent<UnityEngine.UI.Button>().interactable = false;
        }
    }

    /// <summary>
    /// Clears the selected mark from all three buttons and rebuilds row visibility from URLList the
    /// same way Start does; callers mark the chosen button afterwards.
    /// </summary>
    public void ResetButtonState()
    {
        qualityBtn["ST"].GetComponent<UnityEngine.UI.Button>().interactable = true;
        qualityBtn["ST"].GetComponent<UnityEngine.UI.Button>().OnDeselect(null);
        qualityBtn["SD"].GetComponent<UnityEngine.UI.Button>().interactable = true;
        qualityBtn["SD"].GetComponent<UnityEngine.UI.Button>().OnDeselect(null);
        qualityBtn["HD"].GetComponent<UnityEngine.UI.Button>().interactable = true;
        qualityBtn["HD"].GetComponent<UnityEngine.UI.Button>().OnDeselect(null);
        qualityBtn["ST"].transform.parent.gameObject.SetActive(false);
        qualityBtn["SD"].transform.parent.gameObject.SetActive(false);
        qualityBtn["HD"].transform.parent.gameObject.SetActive(false);
        foreach (var item in MovieMgr.Instance.CurrentPlaySetting.URLList)
        {
            qualityBtn[item.Key].transform.parent.gameObject.SetActive(true);
        }
        if (!PluginInterface.Is4kSupported())
			qualityBtn["HD"].transform.parent.gameObject.SetActive(false);

    }

    private void ResetQualityView(object msg)
    {
        InvokeMsg(MovieMgr.getSingleton().CurrentPlaySetting.CurrentQuality);
    }

    /// <summary>
    /// Scans URLList and keeps the last SDA, TDA or TDB key it meets, falling back to ST. It only
    /// posts the label, without calling ChooseQuality or moving the selected mark.
    /// </summary>
    public void OnAutoResolution()
    {
        string quality = "ST";
        foreach (var item in MovieMgr.Instance.CurrentPlaySetting.URLList)
        {
            if (item.Key.Equals("SDA"))
            {
                quality = "SDA";
            }else if (item.Key.Equals("TDA"))
            {
                quality = "TDA";
            }
            else if (item.Key.Equals("TDB"))
            {
                quality = "TDB";
            }
        }
        InvokeMsg(quality);
    }

    /// <summary>
    /// Picks SDA when it is listed, else ST; both map to the Q2 button, so the mark lands on the
    /// same row either way.
    /// </summary>
    public void NormalResolution()
    {
        string quality = "ST";
        foreach (var item in MovieMgr.Instance.CurrentPlaySetting.URLList)
        {
            if (item.Key.Equals("SDA"))
            {
                quality = "SDA";
            }
        }
        CinemaPlayer.Instance.ChooseQuality(quality);
        InvokeMsg(quality);
        CurrentBtnHighLight(quality);
    }

    /// <summary>
    /// Picks whichever of TDA, TDB or SDB appears last in URLList, else SD; all four map to the Q3
    /// button.
    /// </summary>
    public void HDResolution()
    {
        string quality = "SD";
        foreach (var item in MovieMgr.Instance.CurrentPlaySetting.URLList)
        {
            if (item.Key.Equals("TDA"))
            {
                quality = "TDA";
            }
            else if (item.Key.Equals("TDB"))
            {
                quality = "TDB";
            }
            else if (item.Key.Equals("SDB"))
            {
                quality = "SDB";
            }
        }
        CinemaPlayer.Instance.ChooseQuality(quality);
        InvokeMsg(quality);
        CurrentBtnHighLight(quality);
    }

    public void UHDResolution()
    {
        CinemaPlayer.Instance.ChooseQuality("HD");
        InvokeMsg("HD");
        CurrentBtnHighLight("HD");
    }

    /// <summary>
    /// Records the quality and posts the text of the button's "Img_Icon" child as the label; the
    /// key must be in the map.
    /// </summary>
    public void InvokeMsg(string qualitMode)
    {
        currentQuality = qualitMode;
        Transform resolutionBtn = qualityBtn[qualitMode];
        if (null != resolutionBtn.GetComponent<RectTransform>()) {
            NotificationCenter.GetInstance().PostNotification(NotifyEvent.SHOWSTARTRESOLUTION, resolutionBtn.transform.FindChild("Img_Icon").GetComponent<Text>().text);
        }
    }

    public void CurrentBtnHighLight(string pQ)
    {
        // Resetting first leaves exactly one of the three buttons non-interactable.
        ResetButtonState();
        qualityBtn[pQ].GetComponent<UnityEngine.UI.Button>().interactable = false;
    }

    public void OnDestroy()
    {
        NotificationCenter.GetInstance().RemoveObsever(NotifyEvent.REFRESHQUALITYVIEW, ResetQualityView);
    }

    public void FreshImage()
    {
        // Reposts the current quality's label, the same as a REFRESHQUALITYVIEW notification
        // would.
        ResetQualityView(0);
    }
}
