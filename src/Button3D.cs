/*
 * Sets the Animator's "isEnter" bool to true on pointer enter and to false on exit, and on exit
 * also restarts the "Entry" state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;

public class Button3D : MonoBehaviour {

    public string animEnter;
    public string animExit;

    public Animator anim;

    public void OnPointerEnter() {
        Debug.Log("OnPointerEnter");
        anim.SetBool("isEnter", true);
    }

    public void OnPointerExit(PointerEventData eventData) {
        anim.SetBool("isEnter", false);
        anim.Play("Entry");
    }
}
