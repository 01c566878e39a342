// Stand-in for UnityEngine.TextGenerator, TextGenerationSettings and the text enums (engine stand-in, not Unity): lays text out with the Font's fixed glyph advances.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
    }

    public enum HorizontalWrapMode
    {
        Wrap = 0,
        Overflow = 1
    }

    public enum VerticalWrapMode
    {
        Truncate = 0,
        Overflow = 1
    }

    public struct TextGenerationSettings
    {
        public Font font;
        public Color color;
        public int fontSize;
        public float lineSpacing;
        public bool richText;
        public float scaleFactor;
        public FontStyle fontStyle;
        public TextAnchor textAnchor;
        public bool alignByGeometry;
        public bool resizeTextForBestFit;
        public int resizeTextMinSize;
        public int resizeTextMaxSize;
        public bool updateBounds;
        public VerticalWrapMode verticalOverflow;
        public HorizontalWrapMode horizontalOverflow;
        public Vector2 generationExtents;
        public Vector2 pivot;
        public bool generateOutOfBounds;
    }

    public sealed class TextGenerator : IDisposable
    {
        static readonly Regex s_Tags = new Regex("</?(b|i|color|size|material|quad)(=[^>]*)?>");
        static Font s_DefaultFont;

        readonly List<UIVertex> m_Verts = new List<UIVertex>();

        public TextGenerator()
        {
        }

        public TextGenerator(int initialCapacity)
        {
        }

        public int characterCount { get; private set; }

        public int characterCountVisible { get; private set; }

        public int lineCount { get; private set; }

        public int vertexCount
        {
            get { return m_Verts.Count; }
        }

        public IList<UIVertex> verts
        {
            get { return m_Verts; }
        }

        public Rect rectExtents { get; private set; }

        public int fontSizeUsedForBestFit { get; private set; }

        public void Invalidate()
        {
            m_Verts.Clear();
            characterCount = characterCountVisible = lineCount = 0;
        }

        /// <summary>
        /// Frees nothing here, unlike Unity, which releases the generator's native memory.
        /// </summary>
        public void Dispose()
        {
        }

        public UIVertex[] GetVerticesArray()
        {
            return m_Verts.ToArray();
        }

        public bool PopulateWithErrors(string str, TextGenerationSettings settings, GameObject context)
        {
            // The context argument is ignored and nothing is logged. Unity's version reports
            // generation problems as warnings against that object.
            return Populate(str, settings);
        }

        public bool Populate(string str, TextGenerationSettings settings)
        {
            // Always returns true and lays the text out again on every call. Unity's Populate
            // returns false on a generation error and skips the work when the string and settings
            // match the last call.
            m_Verts.Clear();
            string text = Plain(str, settings);
            List<Line> lines = Layout(text, settings, settings.horizontalOverflow == HorizontalWrapMode.Wrap ? settings.generationExtents.x : 0f);
            float lineHeight = LineHeight(settings);
            int visibleLines = lines.Count;
            if (settings.verticalOverflow == VerticalWrapMode.Truncate && settings.generationExtents.y > 0f)
                visibleLines = Math.Min(lines.Count, (int)Math.Floor(settings.generationExtents.y / lineHeight + 0.0001f));
            else if (settings.verticalOverflow == VerticalWrapMode.Truncate && settings.generationExtents.y <= 0f && settings.generationExtents.x > 0f)
                visibleLines = 0;
            characterCount = text.Length;
            lineCount = lines.Count;
            // resizeTextForBestFit is ignored, so the size reported here is always the requested
            // fontSize. Unity shrinks or grows the text between resizeTextMinSize and
            // resizeTextMaxSize to fit the extents and reports the size it chose.
            fontSizeUsedForBestFit = settings.fontSize;
            characterCountVisible = visibleLines == 0 ? 0 : (visibleLines == lines.Count ? text.Length : lines[visibleLines].start);

            Vector2 extents = settings.generationExtents;
            Vector2 anchor = AnchorFraction(settings.textAnchor);
            float left = -settings.pivot.x * extents.x;
            float top = (1f - settings.pivot.y) * extents.y;
            float height = visibleLines * lineHeight;
            float y0 = top - (extents.y - height) * anchor.y;
            float minX = float.MaxValue, maxX = float.MinValue;
            Color32 color = settings.color;
            for (int l = 0; l < visibleLines; l++)
            {
                Line line = lines[l];
                float x = left + (extents.x - line.width) * anchor.x;
                float yTop = y0 - l * lineHeight;
                minX = Math.Min(minX, x);
                maxX = Math.Max(maxX, x + line.width);
                for (int i = line.start; i < line.start + line.length; i++)
                {
                    float a = Advance(text[i], settings);
                    AddQuad(x, yTop - lineHeight, x + a, yTop, color);
                    x += a;
                }
            }
            rectExtents = visibleLines == 0 ? new Rect(0f, 0f, 0f, 0f) : new Rect(minX, y0 - height, maxX - minX, height);
            return true;
        }

        public float GetPreferredWidth(string str, TextGenerationSettings settings)
        {
            float width = 0f;
            foreach (Line line in Layout(Plain(str, settings), settings, 0f)) width = Math.Max(width, line.width);
            return width;
        }

        public float GetPreferredHeight(string str, TextGenerationSettings settings)
        {
            float wrap = settings.horizontalOverflow == HorizontalWrapMode.Wrap ? settings.generationExtents.x : 0f;
            return Layout(Plain(str, settings), settings, wrap).Count * LineHeight(settings);
        }

        void AddQuad(float x0, float y0, float x1, float y1, Color32 color)
        {
            var v = UIVertex.simpleVert;
            v.color = color;
            v.position = new Vector3(x0, y1); v.uv0 = new Vector2(0f, 1f); m_Verts.Add(v);
            v.position = new Vector3(x1, y1); v.uv0 = new Vector2(1f, 1f); m_Verts.Add(v);
            v.position = new Vector3(x1, y0); v.uv0 = new Vector2(1f, 0f); m_Verts.Add(v);
            v.position = new Vector3(x0, y0); v.uv0 = new Vector2(0f, 0f); m_Verts.Add(v);
        }

        struct Line
        {
            public int start;
            public int length;
            public float width;
        }

        static string Plain(string str, TextGenerationSettings settings)
        {
            if (string.IsNullOrEmpty(str)) return "";
            return settings.richText ? s_Tags.Replace(str, "") : str;
        }

        static float LineHeight(TextGenerationSettings settings)
        {
            float spacing = settings.lineSpacing == 0f ? 1f : settings.lineSpacing;
            return Math.Max(1, settings.fontSize) * spacing;
        }

        static float Advance(char c, TextGenerationSettings settings)
        {
            if (c == '\n' || c == '\r') return 0f;
            if (s_DefaultFont == null) s_DefaultFont = new Font();
            Font font = settings.font != null ? settings.font : s_DefaultFont;
            CharacterInfo info;
            font.GetCharacterInfo(c, out info, settings.fontSize, settings.fontStyle);
            return info.advance;
        }

        internal static Vector2 AnchorFraction(TextAnchor anchor)
        {
            int i = (int)anchor;
            return new Vector2((i % 3) * 0.5f, (i / 3) * 0.5f);
        }

        // Lines of the text; wrapWidth > 0 breaks them at spaces (or inside a word too long for a line).
        static List<Line> Layout(string text, TextGenerationSettings settings, float wrapWidth)
        {
            var lines = new List<Line>();
            if (text.Length == 0) return lines;
            int start = 0;
            float width = 0f;
            int lastSpace = -1;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\n')
                {
                    lines.Add(new Line { start = start, length = i - start, width = width });
                    start = i + 1;
                    width = 0f;
                    lastSpace = -1;
                    continue;
                }
                float a = Advance(c, settings);
                if (wrapWidth > 0f && width + a > wrapWidth && i > start && c != ' ')
                {
                    int end = lastSpace >= start ? lastSpace : i;
                    lines.Add(new Line { start = start, length = end - start, width = Width(text, start, end, settings) });
                    start = lastSpace >= start ? lastSpace + 1 : i;
                    width = Width(text, start, i, settings);
                    lastSpace = -1;
                }
                if (c == ' ') lastSpace = i;
                width += a;
            }
            lines.Add(new Line { start = start, length = text.Length - start, width = width });
            return lines;
        }

        static float Width(string text, int start, int end, TextGenerationSettings settings)
        {
            float w = 0f;
            for (int i = start; i < end; i++) w += Advance(text[i], settings);
            return w;
        }
    }
}
