/*
 * A button that shows its "Tip_Img" child while highlighted, greys "Img_Icon" when disabled, and
 * posts notification 52 on highlight and 53 on returning to Normal. Each highlight also starts a
 * grow animation from size 1 to the size recorded at Start, with no check for a run already in
 * progress. The "Tip_Img" and "Img_Icon" children must exist, because these lookups are not
 * null-checked.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class NewButtonHoverTip : UnityEngine.UI.Button
{   
    Vector2 m_widHeigth;
    protected override void DoStateTransition(SelectionState state, bool instant)
    {
        base.DoStateTransition(state, instant);
        switch (state)
        {
            case SelectionState.Disabled://为什么进来时处于不可用状态
                // 160/255 is about 0.63 on every channel, alpha included, giving a dim, partly
                // transparent icon.
                transform.FindChild("Img_Icon").GetComponent<Image>().color = new Color(160.0f / 255, 160.0f / 255, 160.0f / 255, 160.0f / 255);
                transform.FindChild("Tip_Img").gameObject.SetActive(false);
                break;
            case SelectionState.Highlighted:               
                transform.FindChild("Tip_Img").gameObject.SetActive(true);
                StartCoroutine("MoveAnimation", 0.5f);
                NotificationCenter.GetInstance().PostNotification(52, null);
                break;
            case SelectionState.Normal:   
                transform.FindChild("Tip_Img").gameObject.SetActive(false);
                transform.FindChild("Img_Icon").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                NotificationCenter.GetInstance().PostNotification(53, null);
                break;
            case SelectionState.Pressed:
                transform.FindChild("Tip_Img").gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// colors is a struct property, so the copy is changed and then assigned back.
    /// </summary>
    public void ChangeColor(Button pBtn, int aphla)
    {
        ColorBlock temp = pBtn.colors;
        temp.normalColor = new Color(255f, 255f, 255f, 255f);
        temp.highlightedColor = new Color(255f, 255f, 255f, 255f);
        temp.pressedColor = new Color(255f, 255f, 255f, 0f);
        temp.disabledColor = pBtn.colors.disabledColor;
        pBtn.colors = temp;
    }


    protected override void Start()
    {        
        base.Start();
        m_widHeigth = gameObject.transform.GetComponent<RectTransform>().sizeDelta;
    }   
    IEnumerator MoveAnimation(float deration)
    {
        float mderation = deration;
        while (mderation > 0)
        {
            // t grows 3 times faster than time, so with a duration of 0.5 the full size arrives
            // after about 0.33 and Lerp holds it there.
            Vector2 m_tmp = Vector2.Lerp(Vector2.one, m_widHeigth, (deration - mderation) * 3.0f);
            transform.GetComponent<RectTransform>().sizeDelta = m_tmp;
            mderation -= Time.deltaTime;
            // Any value that is not a yield instruction waits exactly one frame.
            yield return -1;
        }    
       
        transform.GetComponent<RectTransform>().sizeDelta = m_widHeigth;
        yield return null;
        
    }
}
