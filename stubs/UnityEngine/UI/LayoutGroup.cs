// Stand-in for UnityEngine.UI.LayoutGroup (engine stand-in, not Unity): collects the active children and places them by simple row, column or grid maths.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [DisallowMultipleComponent]
    public abstract class LayoutGroup : UIBehaviour, ILayoutElement, ILayoutGroup
    {
        static readonly List<LayoutGroup> s_Active = new List<LayoutGroup>();

        [SerializeField] protected RectOffset m_Padding = new RectOffset();
        [SerializeField] protected TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;

        [System.NonSerialized] RectTransform m_Rect;
        [System.NonSerialized] readonly List<RectTransform> m_RectChildren = new List<RectTransform>();
        [System.NonSerialized] string m_LaidOutChildren;
        [System.NonSerialized] Vector2 m_TotalMinSize;
        [System.NonSerialized] Vector2 m_TotalPreferredSize;
        [System.NonSerialized] Vector2 m_TotalFlexibleSize;

        protected LayoutGroup()
        {
        }

        public RectOffset padding
        {
            get { return m_Padding; }
            set { SetProperty(ref m_Padding, value); }
        }

        public TextAnchor childAlignment
        {
            get { return m_ChildAlignment; }
            set { SetProperty(ref m_ChildAlignment, value); }
        }

        protected RectTransform rectTransform
        {
            get
            {
                if (m_Rect == null) m_Rect = transform as RectTransform;
                return m_Rect;
            }
        }

        protected List<RectTransform> rectChildren
        {
            get { return m_RectChildren; }
        }

        public virtual void CalculateLayoutInputHorizontal()
        {
            m_RectChildren.Clear();
            m_RectChildren.AddRange(LayoutChildren());
            m_LaidOutChildren = Key(m_RectChildren);
        }

        public abstract void CalculateLayoutInputVertical();

        public abstract void SetLayoutHorizontal();

        public abstract void SetLayoutVertical();

        public virtual float minWidth { get { return GetTotalMinSize(0); } }

        public virtual float preferredWidth { get { return GetTotalPreferredSize(0); } }

        public virtual float flexibleWidth { get { return GetTotalFlexibleSize(0); } }

        public virtual float minHeight { get { return GetTotalMinSize(1); } }

        public virtual float preferredHeight { get { return GetTotalPreferredSize(1); } }

        public virtual float flexibleHeight { get { return GetTotalFlexibleSize(1); } }

        public virtual int layoutPriority { get { return 0; } }

        List<RectTransform> LayoutChildren()
        {
            var list = new List<RectTransform>();
            foreach (Transform child in rectTransform.children)
            {
                var rect = child as RectTransform;
                if (rect == null || !rect.gameObject.activeInHierarchy) continue;
                bool ignore = rect.GetComponents<Component>().Any(c => c is ILayoutIgnorer li && (!(c is Behaviour b) || b.isActiveAndEnabled) && li.ignoreLayout);
                if (!ignore) list.Add(rect);
            }
            return list;
        }

        static string Key(List<RectTransform> rects)
        {
            return string.Join(",", rects.Select(r => r.GetInstanceID()));
        }

        // Stands in for OnTransformChildrenChanged: a group whose active children changed lays them out again.
        internal static void CheckChildrenChanged()
        {
            foreach (LayoutGroup g in s_Active.ToArray())
                if (g != null && g.IsActive() && g.m_LaidOutChildren != Key(g.LayoutChildren())) g.SetDirty();
        }

        protected static float Along(Vector2 v, int axis)
        {
            return axis == 0 ? v.x : v.y;
        }

        protected float GetTotalMinSize(int axis)
        {
            return Along(m_TotalMinSize, axis);
        }

        protected float GetTotalPreferredSize(int axis)
        {
            return Along(m_TotalPreferredSize, axis);
        }

        protected float GetTotalFlexibleSize(int axis)
        {
            return Along(m_TotalFlexibleSize, axis);
        }

        protected void SetLayoutInputForAxis(float totalMin, float totalPreferred, float totalFlexible, int axis)
        {
            if (axis == 0)
            {
                m_TotalMinSize.x = totalMin;
                m_TotalPreferredSize.x = totalPreferred;
                m_TotalFlexibleSize.x = totalFlexible;
            }
            else
            {
                m_TotalMinSize.y = totalMin;
                m_TotalPreferredSize.y = totalPreferred;
                m_TotalFlexibleSize.y = totalFlexible;
            }
        }

        protected float GetAlignmentOnAxis(int axis)
        {
            return axis == 0 ? ((int)childAlignment % 3) * 0.5f : ((int)childAlignment / 3) * 0.5f;
        }

        protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding)
        {
            float requiredSpace = requiredSpaceWithoutPadding + (axis == 0 ? padding.horizontal : padding.vertical);
            float available = Along(rectTransform.rect.size, axis);
            return (axis == 0 ? padding.left : padding.top) + (available - requiredSpace) * GetAlignmentOnAxis(axis);
        }

        // Anchors the child to the top left of this rect and sets its offset from there (and its size) on one axis.
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos)
        {
            SetChildAlongAxis(rect, axis, pos, Along(rect.sizeDelta, axis));
        }

        /// <summary>
        /// Unlike Unity, nothing records the child's anchors, position or size as driven
        /// properties, so they stay editable in this stub and are overwritten on the next layout
        /// pass.
        /// </summary>
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
        {
            if (rect == null) return;
            rect.anchorMin = Vector2.up;
            rect.anchorMax = Vector2.up;
            Vector2 sizeDelta = rect.sizeDelta;
            Vector2 anchored = rect.anchoredPosition;
            if (axis == 0)
            {
                sizeDelta.x = size;
                anchored.x = pos + size * rect.pivot.x;
            }
            else
            {
                sizeDelta.y = size;
                anchored.y = -pos - size * (1f - rect.pivot.y);
            }
            rect.sizeDelta = sizeDelta;
            rect.anchoredPosition = anchored;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!s_Active.Contains(this)) s_Active.Add(this);
            SetDirty();
        }

        protected override void OnDisable()
        {
            s_Active.Remove(this);
            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
            base.OnDisable();
        }

        /// <summary>
        /// Unity only marks the layout dirty here when this group is the root layout group, whereas
        /// this stub does so for any active group whose rect changes size.
        /// </summary>
        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();
            SetDirty();
        }

        protected virtual void OnTransformChildrenChanged()
        {
            SetDirty();
        }

        protected void SetProperty<T>(ref T currentValue, T newValue)
        {
            if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue))) return;
            currentValue = newValue;
            SetDirty();
        }

        /// <summary>
        /// If a layout rebuild is already running, Unity puts off the mark through a coroutine.
        /// This stub marks at once in every case.
        /// </summary>
        protected void SetDirty()
        {
            if (!IsActive()) return;
            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
        }
    }
}
