/*
 * Switches the header between the logo and a text title and moves it between two heights.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewTitle : MonoBehaviour
{
    public Image logoImage;
    public Text titleText;

    /// <summary>
    /// Home shows only the logo and clears the text; any other call hides the logo and shows the
    /// given title.
    /// </summary>
    public void SetTitle(bool isHome = true, string title = "")
    {
        if (isHome)
        {
            logoImage.enabled = true;
            titleText.text = string.Empty;
        }
        else
        {
            logoImage.enabled = false;
            titleText.text = title;
        }
    }

    /// <summary>
    /// Passes the current anchored position with 42 to CalculationMethods.ModifyY and applies the
    /// result; SetHighPos does the same with 102.
    /// </summary>
    public void SetLowPos()
    {
        var r = CalculationMethods.ModifyY(transform.GetComponent<RectTransform>().anchoredPosition3D,42f);
        transform.GetComponent<RectTransform>().anchoredPosition3D = r;
    }

    public void SetHighPos()
    {
        var r = CalculationMethods.ModifyY(transform.GetComponent<RectTransform>().anchoredPosition3D, 102f);
        transform.GetComponent<RectTransform>().anchoredPosition3D = r;
    }



}
