// Stand-in for UnityEngine.UI.Text (engine stand-in, not Unity): holds its text and font settings, sizes itself with TextGenerator, draws nothing.
using System;

namespace UnityEngine.UI
{
    public class Text : MaskableGraphic, ILayoutElement
    {
        [SerializeField] Font m_Font;
        [SerializeField] int m_FontSize = 14;
        [SerializeField] FontStyle m_FontStyle = FontStyle.Normal;
        [SerializeField] bool m_BestFit;
        [SerializeField] int m_MinSize = 10;
        [SerializeField] int m_MaxSize = 40;
        [SerializeField] TextAnchor m_Alignment = TextAnchor.UpperLeft;
        [SerializeField] bool m_AlignByGeometry;
        [SerializeField] bool m_RichText = true;
        [SerializeField] HorizontalWrapMode m_HorizontalOverflow = HorizontalWrapMode.Wrap;
        [SerializeField] VerticalWrapMode m_VerticalOverflow = VerticalWrapMode.Truncate;
        [SerializeField] float m_LineSpacing = 1f;
        [SerializeField] protected string m_Text = String.Empty;

        static Font s_PlaceholderFont;

        [NonSerialized] TextGenerator m_TextCache;
        [NonSerialized] TextGenerator m_TextCacheForLayout;

        protected Text()
        {
        }

        // A Text from a placeholder scene or prefab has the font its asset would have held.
        protected override void Awake()
        {
            base.Awake();
            if (m_Font != null || !gameObject.placeholder) return;
            if (s_PlaceholderFont == null) s_PlaceholderFont = new Font("Arial");
            m_Font = s_PlaceholderFont;
        }

        public TextGenerator cachedTextGenerator
        {
            get { return m_TextCache ?? (m_TextCache = new TextGenerator(m_Text.Length)); }
        }

        public TextGenerator cachedTextGeneratorForLayout
        {
            get { return m_TextCacheForLayout ?? (m_TextCacheForLayout = new TextGenerator()); }
        }

        public virtual string text
        {
            get { return m_Text; }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    if (String.IsNullOrEmpty(m_Text)) return;
                    m_Text = "";
                    SetVerticesDirty();
                }
                else if (m_Text != value)
                {
                    m_Text = value;
                    SetVerticesDirty();
                    SetLayoutDirty();
                }
            }
        }

        public Font font
        {
            get { return m_Font; }
            set
            {
                if (m_Font == value) return;
                m_Font = value;
                SetAllDirty();
            }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { if (Set(ref m_FontSize, value)) SetAllDirty(); }
        }

        public FontStyle fontStyle
        {
            get { return m_FontStyle; }
            set { if (Set(ref m_FontStyle, value)) SetAllDirty(); }
        }

        public bool resizeTextForBestFit
        {
            get { return m_BestFit; }
            set { if (Set(ref m_BestFit, value)) SetAllDirty(); }
        }

        public int resizeTextMinSize
        {
            get { return m_MinSize; }
            set { if (Set(ref m_MinSize, value)) SetAllDirty(); }
        }

        public int resizeTextMaxSize
        {
            get { return m_MaxSize; }
            set { if (Set(ref m_MaxSize, value)) SetAllDirty(); }
        }

        public TextAnchor alignment
        {
            get { return m_Alignment; }
            set { if (Set(ref m_Alignment, value)) SetAllDirty(); }
        }

        public bool alignByGeometry
        {
            get { return m_AlignByGeometry; }
            set { if (Set(ref m_AlignByGeometry, value)) SetVerticesDirty(); }
        }

        public bool supportRichText
        {
            get { return m_RichText; }
            set { if (Set(ref m_RichText, value)) SetAllDirty(); }
        }

        public HorizontalWrapMode horizontalOverflow
        {
            get { return m_HorizontalOverflow; }
            set { if (Set(ref m_HorizontalOverflow, value)) SetAllDirty(); }
        }

        public VerticalWrapMode verticalOverflow
        {
            get { return m_VerticalOverflow; }
            set { if (Set(ref m_VerticalOverflow, value)) SetAllDirty(); }
        }

        public float lineSpacing
        {
            get { return m_LineSpacing; }
            set { if (Set(ref m_LineSpacing, value)) SetAllDirty(); }
        }

        public float pixelsPerUnit
        {
            // Fixed at 1 in this stub. Unity's Text gets it from the canvas scale factor, or for a
            // non-dynamic font from the ratio of the font's size to fontSize, so sizes here never
            // scale with the canvas.
            get { return 1f; }
        }

        static bool Set<T>(ref T field, T value)
        {
            if (Equals(field, value)) return false;
            field = value;
            return true;
        }

        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            return new TextGenerationSettings
            {
                generationExtents = extents,
                font = m_Font,
                fontSize = m_FontSize,
                fontStyle = m_FontStyle,
                lineSpacing = m_LineSpacing,
                richText = m_RichText,
                scaleFactor = pixelsPerUnit,
                textAnchor = m_Alignment,
                alignByGeometry = m_AlignByGeometry,
                resizeTextForBestFit = m_BestFit,
                resizeTextMinSize = m_MinSize,
                resizeTextMaxSize = m_MaxSize,
                horizontalOverflow = m_HorizontalOverflow,
                verticalOverflow = m_VerticalOverflow,
                color = color,
                pivot = rectTransform != null ? rectTransform.pivot : new Vector2(0.5f, 0.5f),
                updateBounds = false,
                generateOutOfBounds = false
            };
        }

        public static Vector2 GetTextAnchorPivot(TextAnchor anchor)
        {
            Vector2 f = TextGenerator.AnchorFraction(anchor);
            return new Vector2(f.x, 1f - f.y);
        }

        public void FontTextureChanged()
        {
            // Unity's version also invalidates cachedTextGenerator and, outside a graphics
            // rebuild, marks the whole graphic dirty. This stub only marks the vertices dirty.
            SetVerticesDirty();
        }

        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            // Unity's Text returns without geometry when no font is set and nudges the quads by a
            // pixel-snapping offset. This stub still lays out glyphs with a null font, since
            // TextGenerator falls back to its shared default Font, and it applies no offset.
            toFill.Clear();
            TextGenerator generator = cachedTextGenerator;
            generator.Populate(text, GetGenerationSettings(rectTransform.rect.size));
            var quad = new UIVertex[4];
            for (int i = 0; i + 3 < generator.verts.Count; i += 4)
            {
                for (int k = 0; k < 4; k++) quad[k] = generator.verts[i + k];
                toFill.AddUIVertexQuad(quad);
            }
        }

        public virtual void CalculateLayoutInputHorizontal()
        {
        }

        public virtual void CalculateLayoutInputVertical()
        {
        }

        public virtual float minWidth
        {
            get { return 0f; }
        }

        public virtual float preferredWidth
        {
            get { return cachedTextGeneratorForLayout.GetPreferredWidth(m_Text, GetGenerationSettings(Vector2.zero)) / pixelsPerUnit; }
        }

        public virtual float flexibleWidth
        {
            get { return -1f; }
        }

        public virtual float minHeight
        {
            get { return 0f; }
        }

        public virtual float preferredHeight
        {
            get { return cachedTextGeneratorForLayout.GetPreferredHeight(m_Text, GetGenerationSettings(new Vector2(GetPixelAdjustedRect().size.x, 0f))) / pixelsPerUnit; }
        }

        public virtual float flexibleHeight
        {
            get { return -1f; }
        }

        public virtual int layoutPriority
        {
            get { return 0; }
        }
    }
}
