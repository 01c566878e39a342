/*
 * When it starts, fades the attached CanvasGroup in, holds it visible, fades it out, and then
 * invokes OnComplete.
 */
using UnityEngine;
using System.Collections;
using System;
using DG.Tweening;

[RequireComponent(typeof(CanvasGroup))]
public class ShowDuration : MonoBehaviour
{
    public float fInDuration = 0.5f;
    public float fStayDuration = 1;
    public float fOutDuration = 0.5f;
    public Action OnComplete;
    private CanvasGroup canvasGroup;

    public void Start()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        StartCoroutine(StartEffect());
    }

    IEnumerator StartEffect()
    {
        canvasGroup.alpha = 0;
        // WaitForCompletion makes the coroutine wait for each tween, so the phases run in order.
        // The defaults give 0.5 + 1 + 0.5, which is 2 seconds in total.
        yield return DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 1, fInDuration).WaitForCompletion();
        yield return new WaitForSeconds(fStayDuration);
        yield return DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 0, fOutDuration).WaitForCompletion();
        OnComplete();
    }
}
