/*
 * Slides a UI panel in and out along its own forward axis with DOTween as the UI stack enters,
 * exits, pauses and resumes it. Init takes the current anchored position as the shown point and a
 * point fMoveDistance along trans.forward as the hidden one. The other methods tween between these
 * points, fade a CanvasGroup when one is present, and end in overridable callbacks.
 */
using UnityEngine;
using DG.Tweening;
using RallaLia.UI;

namespace RallaLia.UI
{
	public class UITransitionView : UIView
	{
		public float fInDuration = 3;
		public float fOutDuration = 0.1f;
		public float fMoveDistance = 10;

		// in out
		private Vector3 posShow;
		private Vector3 posHide;

		private RectTransform trans;

        /// <summary>
        /// Recomputes both points each call; it runs in Start and again in OnEnter. For example,
        /// shown at (0,0,0) with forward (0,0,1) and distance 10, the hidden point is (0,0,10).
        /// </summary>
        public virtual void Init()
		{
			trans = GetComponent<RectTransform>();
			posShow = trans.anchoredPosition3D;
			posHide = trans.anchoredPosition3D + trans.forward * fMoveDistance;
		}

		public virtual void Start()
		{
            Init();
        }

        public override void OnEnter(BaseContext context)
		{
			base.OnEnter(context);
			Init();

			// From() makes the tween start at posHide and move back to the current position over
			// fInDuration.
			DOTween.To(()=>{
				return trans.anchoredPosition3D;
			},x=>{
				trans.anchoredPosition3D = x;
			},posHide,fInDuration).From().OnComplete(OnEnterDone);
		}
		public virtual void OnEnterDone()
		{
		}

		public override void OnExit(BaseContext context)
		{
            // A view in the background skips the slide and is destroyed at once through
            // OnExitDone.
            if (!InBackground)
            {
                DOTween.To(() => {
                    return trans.anchoredPosition3D;
                }, x => {
                    trans.anchoredPosition3D = x;
                }, posHide, fOutDuration).OnComplete(OnExitDone);
            }
            else
            {
                OnExitDone();
            }
			base.OnExit(context);
		}
		public virtual void OnExitDone()
		{
			Destroy(gameObject);
		}

		public override void OnPause(BaseContext context)
		{
			Tweener tween = DOTween.To(()=>{
				return trans.anchoredPosition3D;
			},x=>{
				trans.anchoredPosition3D = x;
			},posHide,fOutDuration);
			
			CanvasGroup canvasGroup;

			// With a CanvasGroup, the panel fades out and stops taking input but stays active,
			// because OnPauseDone is not attached. Without one, it is deactivated when the slide
			// ends.
			if(canvasGroup = GetComponent<CanvasGroup>())
			{	
				canvasGroup.DOFade(0,fOutDuration);
				canvasGroup.blocksRaycasts = false;
			}else{
				tween.OnComplete(OnPauseDone);
			}
            base.OnPause(context);
		}
		public virtual void OnPauseDone()
		{
			this.gameObject.SetActive(false);
		}
		public override void OnResume(BaseContext context)
        {
            base.OnResume(context);

			gameObject.SetActive(true);
			Tweener tween = DOTween.To(()=>{
				return trans.anchoredPosition3D;
			},x=>{
				trans.anchoredPosition3D = x;
			},posShow,fInDuration);
			
			CanvasGroup canvasGroup;
			// With a CanvasGroup, the panel fades back in and accepts input again. Otherwise
			// OnResumeDone runs when the slide finishes.
			if(canvasGroup = GetComponent<CanvasGroup>())
			{	
				canvasGroup.DOFade(1,fOutDuration);
				canvasGroup.blocksRaycasts = true;
			}else{
				tween.OnComplete(OnResumeDone);	
			}
		}
		public virtual void OnResumeDone()
		{
		}
	}

}
