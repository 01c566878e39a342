/*
 * A button that keeps the hovered item looking selected after the pointer leaves. Entering
 * deselects every button in its HierarchyProperty group and sets flag, leaving selects it again
 * while flag is set, and a click deselects it and clears flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections.Generic;

[RequireComponent(typeof(HierarchyProperty))]
public class HightedButton : UnityEngine.UI.Button
{
    bool flag = false;

    public override void OnPointerClick(PointerEventData eventData)
    {        
        OnDeselect(eventData);
        flag = false;
        base.OnPointerClick(eventData);        
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {        
        List<HierarchyProperty> lst = GetComponent<HierarchyProperty>().listData;
        for (var i = 0; i < lst.Count; i++)
        {
            // Every group member needs a HightedButton, or GetComponent yields null and this call
            // throws.
            lst[i].GetComponent<HightedButton>().OnDeselect(null);
        }			
        flag = true;
        base.OnPointerEnter(eventData);
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
        if (flag)
        {
            OnSelect(eventData);
        }
    }
}
