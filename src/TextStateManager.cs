/*
 * Holds shared colour values, a text state enum and an abstract view base. The base extends
 * UITransitionView_enableRightpart, so derived views also post the right-panel event on every
 * transition. Subclasses must supply a title, button lighting and status text. GetState returns up
 * and WithinTimeLimit returns false unless a subclass overrides them.
 */
using UnityEngine;
using UnityEngine.UI;
using RallaLia.UI;

public class ColorDefine
{
    //backcolor  
    public static Color backColor = new Color(0f, 0f, 0f, 0.3f);
    //blockColor
    public static Color TransparentWhiteColor = new Color(1f, 1f, 1f, 0.3f);
    public static Color TransparentWhiteColor2 = new Color(1f, 1f, 1f, 0.8f);
    //buttonlight
    public static Color blueColor = new Color(0.38039216f, 0.7647059f, 0.91764706f, 1f);
    public static Color warningredColor = new Color(0.98823529411764705882352941176471f, 0.19607843137254901960784313725490f, 0.24313725490196078431372549019608f, 1f);

}

public enum TextState
{
    up,
    down,
    IlegalPhoneNumber,
    IlegalSafeCode


}

public abstract class CurrentView : UITransitionView_enableRightpart
{
    public abstract string GetViewTitle();
    public abstract void LightButtons(ButtonName buttonName, bool light);
    public abstract void SetStateShow(string str, Color color);
    public virtual TextState GetState()
    {
        return TextState.up;
    }

    public virtual bool WithinTimeLimit()
    {
        return false;
    }
}
