// Stand-in for UnityEngine.UI.CanvasUpdateRegistry and ICanvasElement (engine stand-in, not Unity): layout, then graphic rebuilds once a frame, after Update.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public enum CanvasUpdate
    {
        Prelayout = 0,
        Layout = 1,
        PostLayout = 2,
        PreRender = 3,
        LatePreRender = 4,
        MaxUpdateValue = 5
    }

    public interface ICanvasElement
    {
        void Rebuild(CanvasUpdate executing);

        Transform transform { get; }

        void LayoutComplete();

        void GraphicUpdateComplete();

        bool IsDestroyed();
    }

    public class CanvasUpdateRegistry
    {
        static CanvasUpdateRegistry s_Instance;

        readonly List<ICanvasElement> m_LayoutRebuildQueue = new List<ICanvasElement>();
        readonly List<ICanvasElement> m_GraphicRebuildQueue = new List<ICanvasElement>();
        bool m_PerformingLayoutUpdate;
        bool m_PerformingGraphicUpdate;

        protected CanvasUpdateRegistry()
        {
            Canvas.willRenderCanvases += PerformUpdate;
        }

        public static CanvasUpdateRegistry instance
        {
            get
            {
                if (s_Instance == null) s_Instance = new CanvasUpdateRegistry();
                return s_Instance;
            }
        }

        // The loop tells the canvases to render after each frame's Update; hooked again after an EngineLoop.Reset.
        static void Hook()
        {
            EngineLoop.FrameUpdate -= Canvas.SendWillRenderCanvases;
            EngineLoop.FrameUpdate += Canvas.SendWillRenderCanvases;
        }

        static bool Valid(ICanvasElement element)
        {
            return element != null && !element.IsDestroyed();
        }

        void PerformUpdate()
        {
            LayoutGroup.CheckChildrenChanged();
            m_PerformingLayoutUpdate = true;
            ICanvasElement[] layout = m_LayoutRebuildQueue.ToArray();
            m_LayoutRebuildQueue.Clear();
            Array.Sort(layout, (a, b) => ParentCount(a.transform) - ParentCount(b.transform));
            for (int i = 0; i <= (int)CanvasUpdate.PostLayout; i++)
                foreach (ICanvasElement e in layout)
                    if (Valid(e)) Run(() => e.Rebuild((CanvasUpdate)i));
            foreach (ICanvasElement e in layout)
                if (Valid(e)) Run(e.LayoutComplete);
            m_PerformingLayoutUpdate = false;

            // Unity culls its registered clippers (ClipperRegistry) between the layout pass and
            // the graphic pass. This stub goes straight on to the graphic pass.
            m_PerformingGraphicUpdate = true;
            ICanvasElement[] graphics = m_GraphicRebuildQueue.ToArray();
            m_GraphicRebuildQueue.Clear();
            for (int i = (int)CanvasUpdate.PreRender; i < (int)CanvasUpdate.MaxUpdateValue; i++)
                foreach (ICanvasElement e in graphics)
                    if (Valid(e)) Run(() => e.Rebuild((CanvasUpdate)i));
            foreach (ICanvasElement e in graphics)
                if (Valid(e)) Run(e.GraphicUpdateComplete);
            m_PerformingGraphicUpdate = false;
        }

        static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        static int ParentCount(Transform t)
        {
            int n = 0;
            for (Transform p = t == null ? null : t.parent; p != null; p = p.parent) n++;
            return n;
        }

        public static void RegisterCanvasElementForLayoutRebuild(ICanvasElement element)
        {
            TryRegisterCanvasElementForLayoutRebuild(element);
        }

        public static bool TryRegisterCanvasElementForLayoutRebuild(ICanvasElement element)
        {
            Hook();
            List<ICanvasElement> queue = instance.m_LayoutRebuildQueue;
            if (element == null || queue.Contains(element)) return false;
            queue.Add(element);
            return true;
        }

        public static void RegisterCanvasElementForGraphicRebuild(ICanvasElement element)
        {
            TryRegisterCanvasElementForGraphicRebuild(element);
        }

        public static bool TryRegisterCanvasElementForGraphicRebuild(ICanvasElement element)
        {
            // m_PerformingGraphicUpdate is not checked here, so an element registered during a
            // graphic rebuild waits for the next frame. Unity logs an error and returns false
            // instead.
            Hook();
            List<ICanvasElement> queue = instance.m_GraphicRebuildQueue;
            if (element == null || queue.Contains(element)) return false;
            queue.Add(element);
            return true;
        }

        public static void UnRegisterCanvasElementForRebuild(ICanvasElement element)
        {
            instance.m_LayoutRebuildQueue.Remove(element);
            instance.m_GraphicRebuildQueue.Remove(element);
        }

        public static bool IsRebuildingLayout()
        {
            return instance.m_PerformingLayoutUpdate;
        }

        public static bool IsRebuildingGraphics()
        {
            return instance.m_PerformingGraphicUpdate;
        }
    }
}
