/*
 * Lets a hovering pointer scrub a slider. The pointer's horizontal position inside a background
 * rect becomes the slider value. During a trial view, positions past the trial limit are ignored.
 */
using UnityEngine;
using CustomEvent;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using RallaLia;

public class TestPos : UnityEngine.MonoBehaviour, IHoverHandler
{
    Camera mainCamera_;
    public Transform bgTransform;
    public Slider movSlider;
    // Use this for initialization
    void Start()
    {
        mainCamera_ = VrInterface.GetMainCamera();

        SynSingleton<RecticleManager>.Instance.AddGameObject(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void OnHover(PointerEventData eventData)
    {
        RectTransform rt = bgTransform as RectTransform;
        // The camera for the rect tests comes from the dragged pointer object. It replaces the one
        // fetched in Start.
        mainCamera_ = eventData.pointerDrag.GetComponent<Camera>();
        if (!RectTransformUtility.RectangleContainsScreenPoint(rt, eventData.position, mainCamera_))
        {
            return;
        }
        Vector2 local;
        if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, eventData.position, mainCamera_, out local))
        {
            return;
        }
        Rect rect = rt.rect;
        // In trial mode, a hover at or beyond the trial fraction leaves the slider unchanged.
        if(SynSingleton<MovieMgr>.Instance.GetIsTrySee() && ( local.x - rect.x) / rect.width>= SynSingleton<MovieMgr>.Instance.GetTrySeeTime())
        {
            return;
        }
        // This is the fraction across the rect from its left edge. A point at the horizontal
        // midpoint gives 0.5.
        float relative = (local.x - rect.x)/ rect.width;
        movSlider.value = relative;

    }
}
