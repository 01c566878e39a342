/*
 * Recolors a row's texts for one of three highlight states. It reports pointer entry to whoever
 * set enterAction and passes itself, so the listener knows which row was entered.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayerInfoHandler : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler {

    public enum HandlerState
    {
        None,
        Select,
        unSelect,
    }

    public List<Text> tweenTexts = new List<Text>();
    public Color normalColor;
    public Color demitint;
    public Color selectColor;

    public System.Action<PlayerInfoHandler> enterAction;
	
    /// <summary>
    /// None uses normalColor, unSelect uses demitint, and Select or any other value uses
    /// selectColor. Every text in tweenTexts gets the same color.
    /// </summary>
    public void SetState(HandlerState state) {
        for (int i = 0; i < tweenTexts.Count; i++)
        {
            if (state == HandlerState.None)
            {
                tweenTexts[i].color = normalColor;
            }
            else if (state == HandlerState.unSelect)
            {
                tweenTexts[i].color = demitint;
            }
            else 
            {
                tweenTexts[i].color = selectColor;
            }
        }
    }
	
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (enterAction != null)
        {
            enterAction(this);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
    }


}
