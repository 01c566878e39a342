using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 遮罩内的滚动文字: a Text inside this masked rect. While OnScroll runs, text wider than the rect
/// scrolls left until its end shows, waits, and starts again; OnStopScroll puts it back.
/// </summary>
public class MaskScrollText : MonoBehaviour
{
    public Text text;
    public float speed = 40f;           //每秒滚动的像素
    public float waitTime = 1f;         //两端停顿的秒数

    private Coroutine scrolling;

    public string RealText
    {
        get
        {
            return text.text;
        }
        set
        {
            OnStopScroll();
            text.text = value;
        }
    }

    public int FontSize
    {
        get
        {
            return text.fontSize;
        }
        set
        {
            text.fontSize = value;
        }
    }

    public Color TextColor
    {
        set
        {
            text.color = value;
        }
    }

    public void OnScroll()
    {
        OnStopScroll();
        // Text that fits is left still.
        float overflow = text.preferredWidth - GetComponent<RectTransform>().rect.width;
        if (overflow > 0 && isActiveAndEnabled)
        {
            scrolling = StartCoroutine(Scroll(overflow));
        }
    }

    public void OnStopScroll()
    {
        if (scrolling != null)
        {
            StopCoroutine(scrolling);
            scrolling = null;
        }
        SetOffset(0);
    }

    private IEnumerator Scroll(float overflow)
    {
        while (true)
        {
            yield return new WaitForSeconds(waitTime);
            for (float x = 0; x < overflow; x += speed * Time.deltaTime)
            {
                SetOffset(-x);
                yield return null;
            }
            SetOffset(-overflow);
            yield return new WaitForSeconds(waitTime);
            SetOffset(0);
        }
    }

    private void SetOffset(float x)
    {
        Vector2 pos = text.rectTransform.anchoredPosition;
        pos.x = x;
        text.rectTransform.anchoredPosition = pos;
    }
}
