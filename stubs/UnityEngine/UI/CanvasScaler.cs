// Stand-in for UnityEngine.UI.CanvasScaler and GraphicRaycaster (engine stand-in, not Unity): the canvas scale as data, and hits on the graphics whose rects hold the pointer.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    [DisallowMultipleComponent]
    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode
        {
            ConstantPixelSize,
            ScaleWithScreenSize,
            ConstantPhysicalSize
        }

        public enum ScreenMatchMode
        {
            MatchWidthOrHeight = 0,
            Expand = 1,
            Shrink = 2
        }

        [SerializeField] ScaleMode m_UiScaleMode = ScaleMode.ConstantPixelSize;
        [SerializeField] protected float m_ReferencePixelsPerUnit = 100f;
        [SerializeField] protected float m_ScaleFactor = 1f;
        [SerializeField] protected Vector2 m_ReferenceResolution = new Vector2(800f, 600f);
        [SerializeField] protected ScreenMatchMode m_ScreenMatchMode = ScreenMatchMode.MatchWidthOrHeight;
        [SerializeField] protected float m_MatchWidthOrHeight = 0f;
        [SerializeField] protected float m_DynamicPixelsPerUnit = 1f;

        protected CanvasScaler()
        {
        }

        public ScaleMode uiScaleMode { get { return m_UiScaleMode; } set { m_UiScaleMode = value; } }

        public float referencePixelsPerUnit { get { return m_ReferencePixelsPerUnit; } set { m_ReferencePixelsPerUnit = value; } }

        public Vector2 referenceResolution { get { return m_ReferenceResolution; } set { m_ReferenceResolution = value; } }

        public ScreenMatchMode screenMatchMode { get { return m_ScreenMatchMode; } set { m_ScreenMatchMode = value; } }

        public float matchWidthOrHeight { get { return m_MatchWidthOrHeight; } set { m_MatchWidthOrHeight = value; } }

        public float dynamicPixelsPerUnit { get { return m_DynamicPixelsPerUnit; } set { m_DynamicPixelsPerUnit = value; } }

        public float scaleFactor
        {
            get { return m_ScaleFactor; }
            set
            {
                m_ScaleFactor = Mathf.Max(0.01f, value);
                Apply();
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            Apply();
        }

        /// <summary>
        /// Unity's scaler recomputes the scale every frame, from the screen size in
        /// ScaleWithScreenSize and from the screen DPI in ConstantPhysicalSize. This stub sets the
        /// canvas to 1 in both modes. It reapplies only on enable and when scaleFactor is set.
        /// </summary>
        void Apply()
        {
            var canvas = gameObject.GetComponentNoCreate(typeof(Canvas)) as Canvas;
            if (canvas == null) return;
            canvas.scaleFactor = m_UiScaleMode == ScaleMode.ConstantPixelSize ? m_ScaleFactor : 1f;
            canvas.referencePixelsPerUnit = m_ReferencePixelsPerUnit;
        }
    }

    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : BaseRaycaster
    {
        public enum BlockingObjects
        {
            None = 0,
            TwoD = 1,
            ThreeD = 2,
            All = 3
        }

        [SerializeField] bool m_IgnoreReversedGraphics = true;
        [SerializeField] BlockingObjects m_BlockingObjects = BlockingObjects.None;

        protected GraphicRaycaster()
        {
        }

        public bool ignoreReversedGraphics { get { return m_IgnoreReversedGraphics; } set { m_IgnoreReversedGraphics = value; } }

        public BlockingObjects blockingObjects { get { return m_BlockingObjects; } set { m_BlockingObjects = value; } }

        Canvas canvas
        {
            get { return gameObject.GetComponentNoCreate(typeof(Canvas)) as Canvas; }
        }

        public override Camera eventCamera
        {
            get
            {
                Canvas c = canvas;
                if (c == null || c.renderMode == RenderMode.ScreenSpaceOverlay) return null;
                return c.worldCamera != null ? c.worldCamera : Camera.main;
            }
        }

        // Every active raycast target under the canvas whose rect holds the point, the last drawn (deepest in order) first.
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            // Unity also drops reversed graphics and hits behind blocking objects, then sorts by
            // graphic depth. This stub ignores ignoreReversedGraphics and blockingObjects and
            // tests rect containment only.
            Camera cam = eventCamera;
            var hits = new List<Graphic>();
            foreach (Graphic g in GetComponentsInChildren<Graphic>())
            {
                if (!g.raycastTarget || !g.isActiveAndEnabled) continue;
                if (RectTransformUtility.RectangleContainsScreenPoint(g.rectTransform, eventData.position, cam)) hits.Add(g);
            }
            for (int i = hits.Count - 1; i >= 0; i--)
            {
                float distance = cam == null ? 0f : Vector3.Dot(cam.transform.forward, hits[i].transform.position - cam.transform.position);
                resultAppendList.Add(new RaycastResult
                {
                    gameObject = hits[i].gameObject,
                    module = this,
                    distance = distance,
                    index = resultAppendList.Count,
                    depth = i,
                    screenPosition = eventData.position,
                    worldPosition = hits[i].transform.position
                });
            }
        }
    }
}
