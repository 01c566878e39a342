/*
 * Sets a UI element's CanvasGroup opacity, either fully opaque or interpolated from its local z
 * between near and far distances, and fades it out with a DOTween tween; Awake must run first to
 * cache the CanvasGroup.
 */
using DG.Tweening;
using UnityEngine;

namespace RallaLia.Danmaku
{
    public class UINotifyAlpha : MonoBehaviour
    {
        public float nearFadeDistance { get; set; }
        public float farFadeDistance { get; set; }
        public float nearFadeAlpha { get; set; }
        public float farFadeAlpha { get; set; }

        private CanvasGroup canvasGroup;

        void Awake()
        {
            canvasGroup = GetComponent<CanvasGroup>();
        }

        public void ChangeAlpha(bool byDistance)
        {
            float alpha = 1.0f;
            if (byDistance)
            {
                // z is clamped into the near to far range; e.g. near 1, far 5, alphas 1 and 0.2, z
                // 3 gives amount 0.5 and alpha 0.6.
                float distance = Mathf.Min(farFadeDistance, Mathf.Max(nearFadeDistance, transform.localPosition.z));
                float amount = (distance - nearFadeDistance) / (farFadeDistance - nearFadeDistance);
                alpha = Mathf.Lerp(nearFadeAlpha, farFadeAlpha, amount);
            }
            canvasGroup.alpha = alpha;
        }

        public void DOFadeOut(float elapsed, TweenCallback action)
        {
            canvasGroup.DOFade(0.0f, elapsed).OnComplete(() => { action();});
        }
    }
}
