/*
 * A button that shows its "Img_Text" child and plays a grow animation from size 1 to its Start
 * size while highlighted, and hides the child and restores the size in Normal. isPress turns true
 * on a press and is reset on Start and OnEnable. mderation holds the animation's remaining time: 0
 * before a run, positive while running and -1 after.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class NewButton_ThreeState : UnityEngine.UI.Button
{
    private bool isPress = false;
    Vector2 m_widHeigth = new Vector2(0, 0);
    float mderation = 0;
    protected override void DoStateTransition(SelectionState state, bool instant)
    {
        base.DoStateTransition(state, instant);
        switch (state)
        {
            case SelectionState.Disabled://为什么进来时处于不可用状态
                break;
            case SelectionState.Highlighted:
                if (null != gameObject.transform.FindChild("Img_Text"))
                {
                    gameObject.transform.FindChild("Img_Text").gameObject.SetActive(true);
                }
                // The animation starts only when no run is in progress.
                if (mderation == 0 || mderation == -1)
                    StartCoroutine("MoveAnimation", 0.5f);
                break;
            case SelectionState.Normal:
                if (null != gameObject.transform.FindChild("Img_Text"))
                {
                    gameObject.transform.FindChild("Img_Text").gameObject.SetActive(false);
                }
                // Skipped until Start has recorded a nonzero size.
                if ((m_widHeigth.x != 0) && (m_widHeigth.y != 0))
                    transform.GetComponent<RectTransform>().sizeDelta = m_widHeigth;
                break;
            case SelectionState.Pressed:
                isPress = true;
                break;
            default:
                break;
        }
    }


    protected override void Start()
    {
        base.Start();
        m_widHeigth = gameObject.transform.GetComponent<RectTransform>().sizeDelta;
        isPress = false;
		mderation = 0;
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        isPress = false;
        // Disabling stops coroutines, so the flags are reset here to let the next highlight
        // animate.
        mderation = 0;
    }
    IEnumerator MoveAnimation(float deration)
    {
        mderation = deration;
        while (mderation > 0)
        {
            // With a duration of 0.5 and a factor of 5, the full size is reached after 0.2, and
            // Lerp clamps it there.
            Vector2 m_tmp = Vector2.Lerp(Vector2.one, m_widHeigth, (deration - mderation) * 5.0f);
            transform.GetComponent<RectTransform>().sizeDelta = m_tmp;
            mderation -= Time.deltaTime;
            yield return new WaitForSeconds(0.003f);
        }
        mderation = -1;
        transform.GetComponent<RectTransform>().sizeDelta = m_widHeigth;
        yield return null;        
    }
}
