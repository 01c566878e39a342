// Stand-in for UnityEngine.Font and CharacterInfo (engine stand-in, not Unity): fixed glyph metrics, no glyphs drawn.

namespace UnityEngine
{
    public struct CharacterInfo
    {
        public int index;
        public int size;
        public FontStyle style;
        public int advance;
        public int glyphWidth;
        public int glyphHeight;
        public int bearing;
        public int minY;
        public int maxY;
    }

    public sealed class Font : Object
    {
        public Font() : this("Arial") { }

        public Font(string name) { this.name = name; }

        public int fontSize { get { return 16; } }

        public void RequestCharactersInTexture(string characters) { }

        public void RequestCharactersInTexture(string characters, int size) { }

        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }

        public bool GetCharacterInfo(char ch, out CharacterInfo info) { return GetCharacterInfo(ch, out info, 0, FontStyle.Normal); }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size) { return GetCharacterInfo(ch, out info, size, FontStyle.Normal); }

        // Every glyph is half the font size wide, and a full size wide for wide (CJK and fullwidth) characters.
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            int s = size > 0 ? size : fontSize;
            bool wide = ch >= '\u1100' && (ch <= '\u115F' || (ch >= '\u2E80' && ch <= '\uA4CF') || (ch >= '\uAC00' && ch <= '\uD7A3') || (ch >= '\uF900' && ch <= '\uFAFF') || (ch >= '\uFF00' && ch <= '\uFF60') || (ch >= '\uFFE0' && ch <= '\uFFE6'));
            int advance = wide ? s : (s + 1) / 2;
            info = new CharacterInfo { index = ch, size = s, style = style, advance = advance, glyphWidth = advance, glyphHeight = s, maxY = s * 4 / 5, minY = s * 4 / 5 - s };
            // Always true here, unlike Unity, which gives false for a character not first added to
            // the font texture by RequestCharactersInTexture, a call this stub leaves empty.
            return true;
        }    }
}
