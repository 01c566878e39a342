/*
 * Shows the background object while the pointer is over this element, but only when isUseHover is
 * set, and hides it on exit. SetBackgroundEnable sets it directly whatever the hover flag is.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BackgroundTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField]
    private GameObject background;

    public bool isUseHover;


    public void OnPointerEnter(PointerEventData eventData)
    {
        if (isUseHover && background)
            background.SetActive(true);
    }


    public void OnPointerExit(PointerEventData eventData)
    {
        if (isUseHover && background)
            background.SetActive(false);
    }

    public void SetBackgroundEnable(bool enable)
    {
        if (background)
            background.SetActive(enable);

    }
}
