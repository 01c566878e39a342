using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// One of two page containers that swap by sliding sideways: Show slides this one in from the
/// given side, Hide slides it out to that side. Paging forward hides the visible page to the left
/// and shows the other from the right; paging back does the reverse. The slide covers the width
/// of this object's rect.
/// </summary>
public class UIDoubleRollController : MonoBehaviour
{
    public enum RollDirection
    {
        RollLeft,
        RollRight
    }

    public float duration = 0.3f;

    private bool homeKnown;
    private float homeX;
    private Tweener tween;

    /// <summary>
    /// Activates the container (a cloned page starts inactive), places it off screen on the side
    /// of direction and slides it back to its place; callback runs when it arrives.
    /// </summary>
    public void Show(RollDirection direction, Action callback = null)
    {
        gameObject.SetActive(true);
        StopRoll();
        SetX(homeX + Offset(direction));
        Roll(homeX, () =>
        {
            if (callback != null) callback();
        });
    }

    /// <summary>
    /// Slides the container off screen on the side of direction, then deactivates it and puts it
    /// back in place; callback runs after that.
    /// </summary>
    public void Hide(RollDirection direction, Action callback = null)
    {
        StopRoll();
        Roll(homeX + Offset(direction), () =>
        {
            gameObject.SetActive(false);
            SetX(homeX);
            if (callback != null) callback();
        });
    }

    /// <summary>
    /// Kills a slide still running and, the first time, records where the container rests.
    /// </summary>
    private void StopRoll()
    {
        if (tween != null) tween.Kill();
        if (!homeKnown)
        {
            homeX = transform.localPosition.x;
            homeKnown = true;
        }
    }

    private float Offset(RollDirection direction)
    {
        float width = GetComponent<RectTransform>().rect.width;
        return direction == RollDirection.RollLeft ? -width : width;
    }

    private void Roll(float endX, TweenCallback done)
    {
        tween = DOTween.To(() => transform.localPosition.x, SetX, endX, duration).OnComplete(done);
    }

    private void SetX(float x)
    {
        Vector3 pos = transform.localPosition;
        pos.x = x;
        transform.localPosition = pos;
    }
}
