// Stand-in for UnityEngine.UI.Graphic and MaskableGraphic (engine stand-in, not Unity): colour, material and a real mesh built by OnPopulateMesh, drawn nowhere.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour, ICanvasElement
    {
        static Material s_DefaultUI;
        static Texture2D s_WhiteTexture;
        static readonly VertexHelper s_VertexHelper = new VertexHelper();

        [SerializeField] protected Material m_Material;
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;

        [NonSerialized] RectTransform m_RectTransform;
        [NonSerialized] CanvasRenderer m_CanvasRenderer;
        [NonSerialized] bool m_VertsDirty;
        [NonSerialized] bool m_MaterialDirty;

        protected Graphic()
        {
        }

        public static Material defaultGraphicMaterial
        {
            get
            {
                if (s_DefaultUI == null) s_DefaultUI = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" };
                return s_DefaultUI;
            }
        }

        protected static Texture2D s_WhiteTexture2D
        {
            get
            {
                if (s_WhiteTexture == null) s_WhiteTexture = new Texture2D(4, 4) { name = "UnityWhite" };
                return s_WhiteTexture;
            }
        }

        public virtual Color color
        {
            get { return m_Color; }
            set
            {
                if (m_Color == value) return;
                m_Color = value;
                SetVerticesDirty();
            }
        }

        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        public virtual Material defaultMaterial
        {
            get { return defaultGraphicMaterial; }
        }

        public virtual Material material
        {
            get { return m_Material != null ? m_Material : defaultMaterial; }
            set
            {
                if (m_Material == value) return;
                m_Material = value;
                SetMaterialDirty();
            }
        }

        public virtual Material materialForRendering
        {
            // Returns material as it is. Unity first passes it through each IMaterialModifier on
            // the object.
            get { return material; }
        }

        public virtual Texture mainTexture
        {
            get { return s_WhiteTexture2D; }
        }

        public int depth
        {
            // Always -1 here. Unity reports the renderer's absolute depth once the canvas has
            // drawn it.
            get { return -1; }
        }

        public RectTransform rectTransform
        {
            get
            {
                if (m_RectTransform == null) m_RectTransform = transform as RectTransform;
                return m_RectTransform;
            }
        }

        public Canvas canvas
        {
            get { return GetComponentInParent<Canvas>(); }
        }

        public CanvasRenderer canvasRenderer
        {
            get
            {
                if (m_CanvasRenderer == null) m_CanvasRenderer = GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();
                return m_CanvasRenderer;
            }
        }

        public virtual void SetAllDirty()
        {
            SetLayoutDirty();
            SetVerticesDirty();
            SetMaterialDirty();
        }

        public virtual void SetLayoutDirty()
        {
            if (!IsActive()) return;
            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
        }

        public virtual void SetVerticesDirty()
        {
            if (!IsActive()) return;
            m_VertsDirty = true;
            CanvasUpdateRegistry.RegisterCanvasElementForGraphicRebuild(this);
        }

        public virtual void SetMaterialDirty()
        {
            if (!IsActive()) return;
            m_MaterialDirty = true;
            CanvasUpdateRegistry.RegisterCanvasElementForGraphicRebuild(this);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetAllDirty();
        }

        protected override void OnDisable()
        {
            CanvasUpdateRegistry.UnRegisterCanvasElementForRebuild(this);
            if (m_CanvasRenderer != null) m_CanvasRenderer.Clear();
            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
            base.OnDisable();
        }

        protected override void OnRectTransformDimensionsChange()
        {
            if (gameObject.activeInHierarchy) SetVerticesDirty();
        }

        protected override void OnTransformParentChanged()
        {
            base.OnTransformParentChanged();
            SetAllDirty();
        }

        public virtual void Rebuild(CanvasUpdate update)
        {
            if (canvasRenderer.cull || update != CanvasUpdate.PreRender) return;
            if (m_VertsDirty)
            {
                UpdateGeometry();
                m_VertsDirty = false;
            }
            if (m_MaterialDirty)
            {
                UpdateMaterial();
                m_MaterialDirty = false;
            }
        }

        public virtual void LayoutComplete()
        {
        }

        public virtual void GraphicUpdateComplete()
        {
        }

        protected virtual void UpdateMaterial()
        {
            // Only the count is set. Unity also hands the renderer materialForRendering and
            // mainTexture.
            canvasRenderer.materialCount = 1;
        }

        protected virtual void UpdateGeometry()
        {
            Rect r = rectTransform.rect;
            s_VertexHelper.Clear();
            if (r.width >= 0f && r.height >= 0f) OnPopulateMesh(s_VertexHelper);
            foreach (IMeshModifier m in GetComponents<IMeshModifier>())
                if (!(m is Behaviour b) || b.enabled) m.ModifyMesh(s_VertexHelper);
            s_VertexHelper.CopyTo(canvasRenderer.vertices, canvasRenderer.indices);
        }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            Rect r = GetPixelAdjustedRect();
            Color32 c = color;
            vh.Clear();
            vh.AddVert(new Vector3(r.xMin, r.yMin), c, new Vector2(0f, 0f));
            vh.AddVert(new Vector3(r.xMin, r.yMax), c, new Vector2(0f, 1f));
            vh.AddVert(new Vector3(r.xMax, r.yMax), c, new Vector2(1f, 1f));
            vh.AddVert(new Vector3(r.xMax, r.yMin), c, new Vector2(1f, 0f));
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }

        public virtual void SetNativeSize()
        {
        }

        public virtual bool Raycast(Vector2 sp, Camera eventCamera)
        {
            // Ignores the point and the camera. Unity also asks each ICanvasRaycastFilter up the
            // hierarchy, such as a mask, whether the point is accepted.
            return isActiveAndEnabled && raycastTarget;
        }

        public Vector2 PixelAdjustPoint(Vector2 point)
        {
            // Returns the point unchanged. Unity snaps it to pixels when the canvas is pixel
            // perfect.
            return point;
        }

        public Rect GetPixelAdjustedRect()
        {
            // Returns the rect unchanged, where Unity pixel-adjusts it on a pixel-perfect canvas.
            return rectTransform.rect;
        }

        // Fades happen at once: the renderer takes the target colour straight away.
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha, true);
        }

        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
        {
            if (!useRGB && !useAlpha) return;
            Color current = canvasRenderer.GetColor();
            Color target = useRGB ? targetColor : new Color(current.r, current.g, current.b, targetColor.a);
            if (!useAlpha) target.a = current.a;
            canvasRenderer.SetColor(target);
        }

        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            CrossFadeColor(new Color(1f, 1f, 1f, alpha), duration, ignoreTimeScale, true, false);
        }
    }

    public abstract class MaskableGraphic : Graphic, IMaskable
    {
        [Serializable]
        public class CullStateChangedEvent : UnityEvent<bool>
        {
        }

        [SerializeField] bool m_Maskable = true;
        [SerializeField] CullStateChangedEvent m_OnCullStateChanged = new CullStateChangedEvent();

        public CullStateChangedEvent onCullStateChanged
        {
            get { return m_OnCullStateChanged; }
            set { m_OnCullStateChanged = value; }
        }

        public bool maskable
        {
            get { return m_Maskable; }
            set
            {
                if (m_Maskable == value) return;
                m_Maskable = value;
                SetMaterialDirty();
            }
        }

        public virtual void RecalculateMasking()
        {
            SetMaterialDirty();
        }

        public virtual void RecalculateClipping()
        {
        }

        public virtual Material GetModifiedMaterial(Material baseMaterial)
        {
            // Returns the base material unchanged. Unity swaps in a stencil material when the
            // graphic sits under a mask.
            return baseMaterial;
        }
    }

    public interface IMaskable
    {
        void RecalculateMasking();
    }
}
