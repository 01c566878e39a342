/*
 * A button that shows its "Img_Text" child while highlighted and plays a grow animation from size
 * 1 up to the size recorded at Start. mderation holds the animation's remaining time: 0 before any
 * run, positive while running and -1 once finished. A new highlight starts the animation only when
 * none is running.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class NewButton : UnityEngine.UI.Button
{

    Vector2 m_widHeigth = new Vector2(0, 0);
    float mderation = 0;
    protected override void DoStateTransition(SelectionState state, bool instant)
    {
        base.DoStateTransition(state, instant);
        switch (state)
        {
            case SelectionState.Disabled://为什么进来时处于不可用状态
                if (null != gameObject.transform.FindChild("Img_Text"))
                {
                    gameObject.transform.FindChild("Img_Text").gameObject.SetActive(false);
                }
                break;
            case SelectionState.Highlighted:
                if (null != gameObject.transform.FindChild("Img_Text"))
                {
                    gameObject.transform.FindChild("Img_Text").gameObject.SetActive(true);
                }
                if (mderation == -1 || mderation == 0)
                    StartCoroutine("MoveAnimation", 0.5f);
                break;
            case SelectionState.Normal:
                if (null != gameObject.transform.FindChild("Img_Text"))
                {
                    gameObject.transform.FindChild("Img_Text").gameObject.SetActive(false);
                }
                // The recorded size stays zero until Start runs, so the size is not reset before
                // then.
                if ((m_widHeigth.x != 0) && (m_widHeigth.y != 0))
                    transform.GetComponent<RectTransform>().sizeDelta = m_widHeigth;
                break;
            case SelectionState.Pressed:                
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// colors is a struct property, so the copy is edited and then assigned back for the change to
    /// take effect.
    /// </summary>
    public void ChangeColor(NewButton pBtn, int aphla)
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
		mderation = 0;
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        // Unity stops coroutines when an object is disabled, which can leave mderation positive;
        // resetting it here lets the next highlight animate again.
        mderation = 0;
    }

    IEnumerator MoveAnimation(float deration)
    {
        mderation = deration;
        while (mderation > 0)
        {
          
 // t rises 5 times faster than time, so with a duration of 0.5 the full size is reached after 0.2
 // and held, since Lerp clamps t to 1.
 Vector2 m_tmp = Vector2.Lerp(Vector2.one, m_widHeigth, (deration - mderation) * 5.0f);
            transform.GetComponent<RectTransform>().sizeDelta = m_tmp;
            mderation -= Time.deltaTime;
            yield return new WaitForSeconds(0.003f);
        }
        // -1 marks a finished run so the next highlight may start a new one.
        mderation = -1;
        transform.GetComponent<RectTransform>().sizeDelta = m_widHeigth;
        yield return null;        
    }
}
