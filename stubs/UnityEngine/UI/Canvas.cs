// Stand-in for UnityEngine.Canvas and RenderMode (engine stand-in, not Unity): holds its settings, draws nothing.
namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2
    }

    public sealed class Canvas : Behaviour
    {
        public delegate void WillRenderCanvases();

        public static event WillRenderCanvases willRenderCanvases;

        float m_ScaleFactor = 1f;

        public RenderMode renderMode { get; set; } = RenderMode.ScreenSpaceOverlay;

        public Camera worldCamera { get; set; }

        public float planeDistance { get; set; } = 100f;

        public bool pixelPerfect { get; set; }

        public bool overridePixelPerfect { get; set; }

        public bool overrideSorting { get; set; }

        public int sortingOrder { get; set; }

        public int sortingLayerID { get; set; }

        public string sortingLayerName { get; set; } = "Default";

        public int targetDisplay { get; set; }

        public float referencePixelsPerUnit { get; set; } = 100f;

        public float scaleFactor
        {
            get { return m_ScaleFactor; }
            set { m_ScaleFactor = value > 0f ? value : 1f; }
        }

        public bool isRootCanvas
        {
            get { return ParentCanvas() == null; }
        }

        public Canvas rootCanvas
        {
            get
            {
                Canvas root = this;
                for (Canvas c = ParentCanvas(); c != null; c = c.ParentCanvas()) root = c;
                return root;
            }
        }

        /// <summary>
        /// Unity reports the order in which the canvas was emitted for rendering. This stub just
        /// returns sortingOrder.
        /// </summary>
        public int renderOrder
        {
            get { return sortingOrder; }
        }

        public Rect pixelRect
        {
            get
            {
                Rect r = ((RectTransform)transform).rect;
                return new Rect(0f, 0f, r.width * m_ScaleFactor, r.height * m_ScaleFactor);
            }
        }

        Canvas ParentCanvas()
        {
            for (Transform t = transform.parent; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponentNoCreate(typeof(Canvas)) as Canvas;
                if (c != null) return c;
            }
            return null;
        }

        public static void ForceUpdateCanvases()
        {
            SendWillRenderCanvases();
        }

        internal static void SendWillRenderCanvases()
        {
            willRenderCanvases?.Invoke();
        }
    }
}
