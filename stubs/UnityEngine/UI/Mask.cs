// Stand-in for UnityEngine.UI.Mask and RectMask2D (engine stand-in, not Unity): masking settings as data; nothing is clipped since nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public class Mask : UIBehaviour
    {
        [SerializeField] bool m_ShowMaskGraphic = true;

        protected Mask()
        {
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        /// <summary>
        /// The setter here only stores the flag; Unity's also marks the mask graphic's material
        /// dirty when the value changes.
        /// </summary>
        public bool showMaskGraphic
        {
            get { return m_ShowMaskGraphic; }
            set { m_ShowMaskGraphic = value; }
        }

        public Graphic graphic
        {
            get { return gameObject.GetComponentNoCreate(typeof(Graphic)) as Graphic; }
        }

        public virtual bool MaskEnabled()
        {
            return IsActive() && graphic != null;
        }

        public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            return !isActiveAndEnabled || RectTransformUtility.RectangleContainsScreenPoint(rectTransform, sp, eventCamera);
        }
    }

    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public class RectMask2D : UIBehaviour
    {
        protected RectMask2D()
        {
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        /// <summary>
        /// Gives the rect in its own local space; Unity's converts it to the canvas's space.
        /// </summary>
        public Rect canvasRect
        {
            get { return rectTransform.rect; }
        }

        public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            return !isActiveAndEnabled || RectTransformUtility.RectangleContainsScreenPoint(rectTransform, sp, eventCamera);
        }

        /// <summary>
        /// Empty in this stub, so nothing is clipped; Unity's computes the clip rect and applies it
        /// to the child graphics.
        /// </summary>
        public virtual void PerformClipping()
        {
        }
    }
}
