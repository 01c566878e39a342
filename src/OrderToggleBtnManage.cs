/*
 * Two toggles choose the sort column of the subscribe page. Start wires both toggles and applies
 * the publish-time sort at once. Each handler shows its toggle's graphic to match the state, and
 * only when switched on writes a column name into SubscribePageView.Instance.Sortcol and then
 * calls GetOrderTypeFun to reload with it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 节目排序
/// </summary>
public class OrderToggleBtnManage : MonoBehaviour {

    public Toggle TimeOrderBtn;
    public Toggle PlayOrderBtn;
    public ToggleGroup group;
    string Sortcol;

    void Start()
    {
        TimeOrderBtn.onValueChanged.AddListener(OnClickTimeBtn);
        PlayOrderBtn.onValueChanged.AddListener(OnClickplayBtn);
        // Applies the default sort on startup, so the page first loads ordered by publish time.
        OnClickTimeBtn(true);

    }

    /// <summary>
    /// on click time btn
    /// </summary>
    /// <param name="ison"></param>
    public void OnClickTimeBtn(bool ison)
    {
        TimeOrderBtn.isOn = ison;
        TimeOrderBtn.graphic.gameObject.SetActive(ison);
        // Switching a toggle off only hides its graphic; no new sort request is sent.
        if (!ison) return;
        SubscribePageView.Instance.Sortcol = "publishTime";
        SubscribePageView.Instance.GetOrderTypeFun();


    }

    /// <summary>
    /// on click play btn
    /// </summary>
    /// <param name="ison"></param>
    public void OnClickplayBtn(bool ison)
    {

        PlayOrderBtn.isOn = ison;
        PlayOrderBtn.graphic.gameObject.SetActive(ison);
        if (!ison) return;
        SubscribePageView.Instance.Sortcol = "playCount";
        SubscribePageView.Instance.GetOrderTypeFun();
    }
}
