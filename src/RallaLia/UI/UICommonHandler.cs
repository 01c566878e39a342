/*
 * Slides a UI element between its starting anchored position and a position pushed back along its
 * forward axis when the pointer enters or leaves. The movement is a DOTween tween, and a single
 * tween reference is shared, so only one move runs at a time.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace RallaLia.UI
{
    public class UICommonHandler : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public float fDuration = 0.5f;
        public float fMoveDistance = 50;

        private Vector3 posNormal;
        private Vector3 posHightlight;
        private Tweener curTweener;

        private RectTransform trans;
        private void Awake()
        {
            trans = GetComponent<RectTransform>();
            posNormal = trans.anchoredPosition3D;
            // Both positions are fixed in Awake. With forward (0,0,1) and distance 50, z drops by
            // 50, and later edits to fMoveDistance or to the rotation have no effect.
            posHightlight = trans.anchoredPosition3D - transform.forward * fMoveDistance;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            Hightlight();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            Normal();
        }

        public void Hightlight()
        {
            // While any tween is still playing, the request is dropped rather than queued, so an
            // exit during the enter animation leaves the element at the highlighted end.
            if (curTweener!=null && curTweener.IsPlaying())
            {
                return;
            }
            curTweener = DOTween.To(() => trans.anchoredPosition3D, x => trans.anchoredPosition3D = x, posHightlight, fDuration);
        }

        public void Normal()
        {
            if (curTweener!=null && curTweener.IsPlaying())
            {
                return;
            }
            curTweener = DOTween.To(() => trans.anchoredPosition3D, x => trans.anchoredPosition3D = x, posNormal, fDuration);
        }

    }
}
