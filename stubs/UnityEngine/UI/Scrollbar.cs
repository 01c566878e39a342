// Stand-in for UnityEngine.UI.Scrollbar (engine stand-in, not Unity): value, size and steps raising onValueChanged, handle anchors, pointer dragging.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Unlike Unity's Scrollbar, this stub overrides neither OnPointerDown nor OnMove. So pressing
    /// the track outside the handle does not page the value toward the pointer, and arrow keys do
    /// not step the value. It also keeps Selectable's navigation lookups along its own axis.
    /// </summary>
    public class Scrollbar : Selectable, IBeginDragHandler, IDragHandler, IInitializePotentialDragHandler, ICanvasElement
    {
        public enum Direction
        {
            LeftToRight,
            RightToLeft,
            BottomToTop,
            TopToBottom
        }

        [Serializable]
        public class ScrollEvent : UnityEvent<float>
        {
        }

        [SerializeField] RectTransform m_HandleRect;
        [SerializeField] Direction m_Direction = Direction.LeftToRight;
        [SerializeField] float m_Value;
        [SerializeField] float m_Size = 0.2f;
        [SerializeField] int m_NumberOfSteps;
        [SerializeField] ScrollEvent m_OnValueChanged = new ScrollEvent();

        protected Scrollbar()
        {
        }

        public RectTransform handleRect
        {
            get { return m_HandleRect; }
            set { m_HandleRect = value; UpdateVisuals(); }
        }

        public Direction direction
        {
            get { return m_Direction; }
            set { m_Direction = value; UpdateVisuals(); }
        }

        public float value
        {
            get
            {
                float val = m_Value;
                if (m_NumberOfSteps > 1) val = Mathf.Round(val * (m_NumberOfSteps - 1)) / (m_NumberOfSteps - 1);
                return val;
            }
            set { Set(value); }
        }

        public float size
        {
            get { return m_Size; }
            set
            {
                m_Size = Mathf.Clamp01(value);
                UpdateVisuals();
            }
        }

        public int numberOfSteps
        {
            get { return m_NumberOfSteps; }
            set
            {
                m_NumberOfSteps = value;
                Set(m_Value);
                UpdateVisuals();
            }
        }

        public ScrollEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        int axis
        {
            get { return m_Direction == Direction.LeftToRight || m_Direction == Direction.RightToLeft ? 0 : 1; }
        }

        bool reverseValue
        {
            get { return m_Direction == Direction.RightToLeft || m_Direction == Direction.TopToBottom; }
        }

        public virtual void SetValueWithoutNotify(float input)
        {
            Set(input, false);
        }

        public virtual void Rebuild(CanvasUpdate executing)
        {
        }

        public virtual void LayoutComplete()
        {
        }

        public virtual void GraphicUpdateComplete()
        {
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            Set(m_Value, false);
            UpdateVisuals();
        }

        void Set(float input, bool sendCallback = true)
        {
            float currentValue = m_Value;
            m_Value = Mathf.Clamp01(input);
            if (currentValue == value) return;
            UpdateVisuals();
            if (sendCallback) m_OnValueChanged.Invoke(value);
        }

        void UpdateVisuals()
        {
            if (m_HandleRect == null) return;
            Vector2 anchorMin = Vector2.zero;
            Vector2 anchorMax = Vector2.one;
            float movement = value * (1f - size);
            float min = reverseValue ? 1f - movement - size : movement;
            float max = reverseValue ? 1f - movement : movement + size;
            if (axis == 0)
            {
                anchorMin.x = min;
                anchorMax.x = max;
            }
            else
            {
                anchorMin.y = min;
                anchorMax.y = max;
            }
            m_HandleRect.anchorMin = anchorMin;
            m_HandleRect.anchorMax = anchorMax;
        }

        bool MayDrag(PointerEventData eventData)
        {
            return IsActive() && IsInteractable() && eventData.button == PointerEventData.InputButton.Left;
        }

        void UpdateDrag(PointerEventData eventData)
        {
            RectTransform container = (m_HandleRect != null ? m_HandleRect.parent : transform) as RectTransform;
            if (container == null) return;
            Vector2 local;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(container, eventData.position, eventData.pressEventCamera, out local)) return;
            Rect r = container.rect;
            float length = (axis == 0 ? r.width : r.height) * (1f - size);
            if (length <= 0f) return;
            // The handle centre is put under the pointer. Unity instead keeps the offset at which
            // the handle was grabbed, so the handle does not jump when the drag starts.
            float handleStart = (axis == 0 ? local.x - r.x : local.y - r.y) - (axis == 0 ? r.width : r.height) * size * 0.5f;
            float val = Mathf.Clamp01(handleStart / length);
            Set(reverseValue ? 1f - val : val);
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (!MayDrag(eventData)) return;
            UpdateDrag(eventData);
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!MayDrag(eventData)) return;
            UpdateDrag(eventData);
        }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
            eventData.useDragThreshold = false;
        }

        /// <summary>
        /// includeRectLayouts is ignored here. Unity, when it is true, also flips the RectTransform
        /// layout if the axis or the reversal changes.
        /// </summary>
        public void SetDirection(Direction direction, bool includeRectLayouts)
        {
            this.direction = direction;
        }
    }
}
