using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Hover effect for an item placed by a layout group: the pointer entering scales the item up,
/// leaving scales it back. Only the scale changes, so the layout keeps its places. Items call
/// OnPointerExit(null) themselves to drop the effect before playback.
/// </summary>
public class ScaleEffectAsLayoutItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public float hoverScale = 1.1f;
    public float duration = 0.2f;

    private Vector3 normalScale;

    void Awake()
    {
        normalScale = transform.localScale;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        transform.DOScale(normalScale * hoverScale, duration);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        transform.DOScale(normalScale, duration);
    }
}
