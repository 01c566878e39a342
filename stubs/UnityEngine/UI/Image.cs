// Stand-in for UnityEngine.UI.Image (engine stand-in, not Unity): holds its sprite and fill settings, draws nothing.
using System;

namespace UnityEngine.UI
{
    public class Image : MaskableGraphic, ILayoutElement
    {
        public enum Type
        {
            Simple = 0,
            Sliced = 1,
            Tiled = 2,
            Filled = 3
        }

        public enum FillMethod
        {
            Horizontal = 0,
            Vertical = 1,
            Radial90 = 2,
            Radial180 = 3,
            Radial360 = 4
        }

        public enum OriginHorizontal
        {
            Left = 0,
            Right = 1
        }

        public enum OriginVertical
        {
            Bottom = 0,
            Top = 1
        }

        public enum Origin90
        {
            BottomLeft = 0,
            TopLeft = 1,
            TopRight = 2,
            BottomRight = 3
        }

        public enum Origin180
        {
            Bottom = 0,
            Left = 1,
            Top = 2,
            Right = 3
        }

        public enum Origin360
        {
            Bottom = 0,
            Right = 1,
            Top = 2,
            Left = 3
        }

        [SerializeField] Sprite m_Sprite;
        [NonSerialized] Sprite m_OverrideSprite;
        [SerializeField] Type m_Type = Type.Simple;
        [SerializeField] bool m_PreserveAspect;
        [SerializeField] bool m_FillCenter = true;
        [SerializeField] FillMethod m_FillMethod = FillMethod.Radial360;
        [SerializeField] float m_FillAmount = 1f;
        [SerializeField] bool m_FillClockwise = true;
        [SerializeField] int m_FillOrigin;
        [SerializeField] float m_AlphaHitTestMinimumThreshold;

        protected Image()
        {
        }

        public Sprite sprite
        {
            get { return m_Sprite; }
            set
            {
                if (m_Sprite == value) return;
                m_Sprite = value;
                SetAllDirty();
            }
        }

        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; }
            set
            {
                if (m_OverrideSprite == value) return;
                m_OverrideSprite = value;
                SetAllDirty();
            }
        }

        public Type type
        {
            get { return m_Type; }
            set { if (m_Type != value) { m_Type = value; SetVerticesDirty(); } }
        }

        public bool preserveAspect
        {
            get { return m_PreserveAspect; }
            set { if (m_PreserveAspect != value) { m_PreserveAspect = value; SetVerticesDirty(); } }
        }

        public bool fillCenter
        {
            get { return m_FillCenter; }
            set { if (m_FillCenter != value) { m_FillCenter = value; SetVerticesDirty(); } }
        }

        public FillMethod fillMethod
        {
            get { return m_FillMethod; }
            set
            {
                if (m_FillMethod == value) return;
                m_FillMethod = value;
                m_FillOrigin = 0;
                SetVerticesDirty();
            }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set
            {
                float v = Mathf.Clamp01(value);
                if (m_FillAmount == v) return;
                m_FillAmount = v;
                SetVerticesDirty();
            }
        }

        public bool fillClockwise
        {
            get { return m_FillClockwise; }
            set { if (m_FillClockwise != value) { m_FillClockwise = value; SetVerticesDirty(); } }
        }

        public int fillOrigin
        {
            get { return m_FillOrigin; }
            set { if (m_FillOrigin != value) { m_FillOrigin = value; SetVerticesDirty(); } }
        }

        public float alphaHitTestMinimumThreshold
        {
            get { return m_AlphaHitTestMinimumThreshold; }
            // The threshold is only stored. Nothing here tests sprite alpha, whereas Unity's Image
            // rejects raycasts that land on pixels below this threshold.
            set { m_AlphaHitTestMinimumThreshold = value; }
        }

        public float pixelsPerUnit
        {
            // Divides by a fixed 100, whereas Unity divides by the canvas's reference pixels per
            // unit (100 only by default). A sprite at 200 pixels per unit gives 2 here, so
            // SetNativeSize and the preferred sizes show it at half its pixel size.
            get { return overrideSprite != null ? overrideSprite.pixelsPerUnit / 100f : 1f; }
        }

        public override Texture mainTexture
        {
            get
            {
                Sprite s = overrideSprite;
                if (s != null && s.texture != null) return s.texture;
                return s_WhiteTexture2D;
            }
        }

        public override void SetNativeSize()
        {
            Sprite s = overrideSprite;
            if (s == null) return;
            rectTransform.anchorMax = rectTransform.anchorMin;
            rectTransform.sizeDelta = new Vector2(s.rect.width / pixelsPerUnit, s.rect.height / pixelsPerUnit);
            SetAllDirty();
        }

        public virtual void CalculateLayoutInputHorizontal()
        {
        }

        public virtual void CalculateLayoutInputVertical()
        {
        }

        public virtual float minWidth { get { return 0f; } }

        /// <summary>
        /// Every image type uses the whole sprite rectangle here, whereas Unity gives Sliced and
        /// Tiled images the sprite's border minimum size as their preferred size.
        /// </summary>
        public virtual float preferredWidth { get { return overrideSprite == null ? 0f : overrideSprite.rect.width / pixelsPerUnit; } }

        public virtual float flexibleWidth { get { return -1f; } }

        public virtual float minHeight { get { return 0f; } }

        public virtual float preferredHeight { get { return overrideSprite == null ? 0f : overrideSprite.rect.height / pixelsPerUnit; } }

        public virtual float flexibleHeight { get { return -1f; } }

        public virtual int layoutPriority { get { return 0; } }
    }
}
