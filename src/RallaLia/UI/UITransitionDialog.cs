using UnityEngine;
using DG.Tweening;

namespace RallaLia.UI
{
    /// <summary>
    /// Dialog that fades in over the view below, which stays as it is: ContextManager does not
    /// pause a view for a dialog. It fades out and destroys itself on exit.
    /// </summary>
    public class UITransitionDialog : UIView
    {
        public float fInDuration = 0.3f;
        public float fOutDuration = 0.1f;

        private CanvasGroup canvasGroup;

        private CanvasGroup Group
        {
            get
            {
                if (canvasGroup == null)
                {
                    canvasGroup = GetComponent<CanvasGroup>();
                    if (canvasGroup == null)
                    {
                        canvasGroup = gameObject.AddComponent<CanvasGroup>();
                    }
                }
                return canvasGroup;
            }
        }

        public override void OnEnter(BaseContext context)
        {
            base.OnEnter(context);
            Group.alpha = 0;
            Group.blocksRaycasts = true;
            Group.DOFade(1, fInDuration);
        }

        public override void OnExit(BaseContext context)
        {
            base.OnExit(context);
            Group.blocksRaycasts = false;
            // Already hidden in the background, so there is nothing to fade.
            if (InBackground)
            {
                Destroy(gameObject);
            }
            else
            {
                Group.DOFade(0, fOutDuration).OnComplete(() => Destroy(gameObject));
            }
        }

        public override void OnPause(BaseContext context)
        {
            base.OnPause(context);
            Group.blocksRaycasts = false;
            Group.DOFade(0, fOutDuration);
        }

        public override void OnResume(BaseContext context)
        {
            base.OnResume(context);
            Group.blocksRaycasts = true;
            Group.DOFade(1, fInDuration);
        }
    }
}
