// Stand-in for UnityEngine.UI.LayoutRebuilder, LayoutUtility and the layout interfaces (engine stand-in, not Unity): sizes first, then placement, children before parents.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public interface ILayoutElement
    {
        void CalculateLayoutInputHorizontal();

        void CalculateLayoutInputVertical();

        float minWidth { get; }

        float preferredWidth { get; }

        float flexibleWidth { get; }

        float minHeight { get; }

        float preferredHeight { get; }

        float flexibleHeight { get; }

        int layoutPriority { get; }
    }

    public interface ILayoutController
    {
        void SetLayoutHorizontal();

        void SetLayoutVertical();
    }

    public interface ILayoutGroup : ILayoutController
    {
    }

    public interface ILayoutSelfController : ILayoutController
    {
    }

    public interface ILayoutIgnorer
    {
        bool ignoreLayout { get; }
    }

    public class LayoutRebuilder : ICanvasElement
    {
        RectTransform m_ToRebuild;

        LayoutRebuilder(RectTransform controller)
        {
            m_ToRebuild = controller;
        }

        public Transform transform
        {
            get { return m_ToRebuild; }
        }

        public bool IsDestroyed()
        {
            return m_ToRebuild == null;
        }

        public override bool Equals(object obj)
        {
            return obj is LayoutRebuilder other && ReferenceEquals(other.m_ToRebuild, m_ToRebuild);
        }

        public override int GetHashCode()
        {
            return m_ToRebuild == null ? 0 : m_ToRebuild.GetHashCode();
        }

        public override string ToString()
        {
            return "(Layout Rebuilder for) " + m_ToRebuild;
        }

        static bool Enabled(Component c)
        {
            return !(c is Behaviour b) || b.isActiveAndEnabled;
        }

        static T[] Active<T>(RectTransform rect)
        {
            return rect.GetComponents<Component>().Where(c => c is T && Enabled(c)).Cast<T>().ToArray();
        }

        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            if (layoutRoot == null) return;
            new LayoutRebuilder(layoutRoot).Rebuild(CanvasUpdate.Layout);
        }

        public void Rebuild(CanvasUpdate executing)
        {
            if (executing != CanvasUpdate.Layout || m_ToRebuild == null) return;
            Calculate(m_ToRebuild, e => e.CalculateLayoutInputHorizontal());
            Control(m_ToRebuild, c => c.SetLayoutHorizontal());
            Calculate(m_ToRebuild, e => e.CalculateLayoutInputVertical());
            Control(m_ToRebuild, c => c.SetLayoutVertical());
        }

        static void Calculate(RectTransform rect, Action<ILayoutElement> action)
        {
            if (rect == null || !rect.gameObject.activeInHierarchy) return;
            ILayoutElement[] elements = Active<ILayoutElement>(rect);
            if (elements.Any(e => e is ILayoutGroup))
                foreach (Transform child in rect.children.ToArray()) Calculate(child as RectTransform, action);
            foreach (ILayoutElement e in elements) action(e);
        }

        static void Control(RectTransform rect, Action<ILayoutController> action)
        {
            if (rect == null || !rect.gameObject.activeInHierarchy) return;
            ILayoutController[] controllers = Active<ILayoutController>(rect);
            if (controllers.Length == 0) return;
            foreach (ILayoutController c in controllers) if (c is ILayoutSelfController) action(c);
            foreach (ILayoutController c in controllers) if (!(c is ILayoutSelfController)) action(c);
            foreach (Transform child in rect.children.ToArray()) Control(child as RectTransform, action);
        }

        public static void MarkLayoutForRebuild(RectTransform rect)
        {
            if (rect == null || rect.gameObject == null) return;
            RectTransform layoutRoot = rect;
            for (RectTransform parent = rect.parent as RectTransform; parent != null && Active<ILayoutGroup>(parent).Length > 0; parent = parent.parent as RectTransform)
                layoutRoot = parent;
            if (layoutRoot == rect && Active<ILayoutController>(rect).Length == 0) return;
            CanvasUpdateRegistry.TryRegisterCanvasElementForLayoutRebuild(new LayoutRebuilder(layoutRoot));
        }

        /// <summary>
        /// Empty in this stub; Unity's returns the rebuilder to its pool.
        /// </summary>
        public void LayoutComplete()
        {
        }

        public void GraphicUpdateComplete()
        {
        }
    }

    public static class LayoutUtility
    {
        public static float GetMinSize(RectTransform rect, int axis)
        {
            return axis == 0 ? GetMinWidth(rect) : GetMinHeight(rect);
        }

        public static float GetPreferredSize(RectTransform rect, int axis)
        {
            return axis == 0 ? GetPreferredWidth(rect) : GetPreferredHeight(rect);
        }

        public static float GetFlexibleSize(RectTransform rect, int axis)
        {
            return axis == 0 ? GetFlexibleWidth(rect) : GetFlexibleHeight(rect);
        }

        public static float GetMinWidth(RectTransform rect)
        {
            return GetLayoutProperty(rect, e => e.minWidth, 0f);
        }

        public static float GetPreferredWidth(RectTransform rect)
        {
            return Mathf.Max(GetLayoutProperty(rect, e => e.minWidth, 0f), GetLayoutProperty(rect, e => e.preferredWidth, 0f));
        }

        public static float GetFlexibleWidth(RectTransform rect)
        {
            return GetLayoutProperty(rect, e => e.flexibleWidth, 0f);
        }

        public static float GetMinHeight(RectTransform rect)
        {
            return GetLayoutProperty(rect, e => e.minHeight, 0f);
        }

        public static float GetPreferredHeight(RectTransform rect)
        {
            return Mathf.Max(GetLayoutProperty(rect, e => e.minHeight, 0f), GetLayoutProperty(rect, e => e.preferredHeight, 0f));
        }

        public static float GetFlexibleHeight(RectTransform rect)
        {
            return GetLayoutProperty(rect, e => e.flexibleHeight, 0f);
        }

        public static float GetLayoutProperty(RectTransform rect, Func<ILayoutElement, float> property, float defaultValue)
        {
            ILayoutElement source;
            return GetLayoutProperty(rect, property, defaultValue, out source);
        }

        // The element of highest priority that sets the property (0 or more) wins; among equals the largest value.
        public static float GetLayoutProperty(RectTransform rect, Func<ILayoutElement, float> property, float defaultValue, out ILayoutElement source)
        {
            source = null;
            if (rect == null) return 0f;
            float min = defaultValue;
            int maxPriority = int.MinValue;
            foreach (Component c in rect.GetComponents<Component>())
            {
                if (!(c is ILayoutElement e) || !Enabled(c)) continue;
                float value = property(e);
                if (value < 0f) continue;
                if (e.layoutPriority > maxPriority)
                {
                    min = value;
                    maxPriority = e.layoutPriority;
                    source = e;
                }
                else if (e.layoutPriority == maxPriority && value > min)
                {
                    min = value;
                    source = e;
                }
            }
            return min;
        }

        static bool Enabled(Component c)
        {
            return !(c is Behaviour b) || b.isActiveAndEnabled;
        }
    }
}
