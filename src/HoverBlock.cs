/*
 * Forwards pointer click, hover and exit events received on this object, unchanged, to the
 * ArchLineHoverHandler in Handler. Handler must be assigned before any event arrives. Start and
 * Update do nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;

public class HoverBlock : MonoBehaviour, IPointerClickHandler, SoccerVR.IPointerHoverHandler, IPointerExitHandler
{
    public SoccerVR.ArchLineHoverHandler Handler;

    public void OnHover(PointerEventData eventData)
    {
        Handler.OnHover(eventData);
    }


    public void OnPointerClick(PointerEventData eventData)
    {
        Handler.OnPointerClick(eventData);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Handler.OnPointerExit(eventData);
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
