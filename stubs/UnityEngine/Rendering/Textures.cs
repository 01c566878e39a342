// Stand-in for UnityEngine textures and sprites (engine stand-in, not Unity): real pixel arrays, PNG decoding, nothing drawn.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, R16 = 9, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14, RHalf = 15, RGHalf = 16, RGBAHalf = 17, RFloat = 18, RGFloat = 19, RGBAFloat = 20, YUY2 = 21, ETC_RGB4 = 34, ETC2_RGB = 45, ETC2_RGBA8 = 47, ASTC_4x4 = 48 }

    public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }

    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Shadowmap = 3, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7, ARGBFloat = 11, RGFloat = 12, RHalf = 15, R8 = 16, BGRA32 = 20 }

    public class Texture : Object
    {
        internal int w, h;

        protected Texture() { }

        public virtual int width { get { return w; } set { w = value; } }

        public virtual int height { get { return h; } set { h = value; } }

        public TextureWrapMode wrapMode { get; set; }

        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;

        // The texture's pixels row by row from the bottom, or null where it keeps none.
        internal virtual Color[] Pixels { get { return null; } }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        internal Texture2D() : this(2, 2) { }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false) { }

        /// <summary>
        /// Unity builds mip levels when mipChain is true and reads pixels in linear colour space
        /// when linear is true; this stub ignores both flags and keeps a single level of pixels.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            format = textureFormat;
            Allocate(width, height);
        }

        public TextureFormat format { get; private set; }

        public override int width { get { return w; } set { throw new InvalidOperationException("Texture2D.width cannot be set; use Resize."); } }

        public override int height { get { return h; } set { throw new InvalidOperationException("Texture2D.height cannot be set; use Resize."); } }

        internal override Color[] Pixels { get { return pixels; } }

        void Allocate(int width, int height)
        {
            w = Math.Max(0, width);
            h = Math.Max(0, height);
            pixels = new Color[w * h];
        }

        internal override void AfterClone() { pixels = (Color[])pixels.Clone(); }

        int Wrap(int v, int size)
        {
            if (wrapMode == TextureWrapMode.Repeat) return ((v % size) + size) % size;
            return Mathf.Clamp(v, 0, size - 1);
        }

        public Color GetPixel(int x, int y)
        {
            if (w == 0 || h == 0) return Color.clear;
            return pixels[Wrap(y, h) * w + Wrap(x, w)];
        }

        public Color[] GetPixels() { return (Color[])pixels.Clone(); }

        /// <summary>
        /// The mip level is ignored, so every level returns the full-size pixels. In Unity, a
        /// higher level returns that smaller mip's pixels.
        /// </summary>
        public Color[] GetPixels(int miplevel) { return GetPixels(); }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                Array.Copy(pixels, (y + j) * w + x, block, j * blockWidth, blockWidth);
            return block;
        }

        public Color32[] GetPixels32()
        {
            var result = new Color32[pixels.Length];
            for (int i = 0; i < pixels.Length; i++) result[i] = pixels[i];
            return result;
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = color;
        }

        public void SetPixels(Color[] colors) { SetPixels(0, 0, w, h, colors); }

        /// <summary>
        /// The mip level is ignored here too, so the colours always go into the full-size pixels.
        /// </summary>
        public void SetPixels(Color[] colors, int miplevel) { SetPixels(colors); }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            if (colors.Length < blockWidth * blockHeight) throw new ArgumentException("Array size must be at least width*height");
            for (int j = 0; j < blockHeight; j++)
                Array.Copy(colors, j * blockWidth, pixels, (y + j) * w + x, blockWidth);
        }

        public void SetPixels32(Color32[] colors)
        {
            if (colors.Length < pixels.Length) throw new ArgumentException("Array size must be at least width*height");
            for (int i = 0; i < pixels.Length; i++) pixels[i] = colors[i];
        }

        /// <summary>
        /// Unity uploads the changed pixels to the GPU here. The stub keeps its pixels only in the
        /// array, so all three Apply overloads do nothing.
        /// </summary>
        public void Apply() { }

        public void Apply(bool updateMipmaps) { }

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

        public bool Resize(int width, int height)
        {
            Allocate(width, height);
            return true;
        }

        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap)
        {
            this.format = format;
            return Resize(width, height);
        }

        // Reads from the active RenderTexture's pixels; blank (black) where there is none.
        public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, true); }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            RenderTexture rt = RenderTexture.active;
            Color[] from = rt != null ? rt.Pixels : null;
            for (int j = 0; j < (int)source.height; j++)
                for (int i = 0; i < (int)source.width; i++)
                {
                    int sx = (int)source.x + i, sy = (int)source.y + j;
                    Color c = from != null && sx >= 0 && sy >= 0 && sx < rt.width && sy < rt.height ? from[sy * rt.width + sx] : Color.black;
                    SetPixel(destX + i, destY + j, c);
                }
        }

        public bool LoadImage(byte[] data) { return LoadImage(data, false); }

        /// <summary>
        /// Unity fully decodes PNG and JPEG files, and markNonReadable drops its CPU copy of the
        /// pixels. Here only 8-bit, non-interlaced PNGs get real pixels. A JPEG, or any other PNG,
        /// reports success but keeps blank pixels at its size. markNonReadable is ignored.
        /// </summary>
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            if (!ImageCodec.Decode(data, out int width, out int height, out Color[] decoded))
            {
                // Unity shows an unreadable image as its 8x8 "missing" texture.
                Allocate(8, 8);
                for (int i = 0; i < pixels.Length; i++) pixels[i] = new Color(1f, 0f, 1f, 1f);
                return false;
            }
            w = width;
            h = height;
            pixels = decoded ?? new Color[width * height];
            format = TextureFormat.RGBA32;
            return true;
        }
    }

    public class RenderTexture : Texture
    {
        Color[] pixels;

        public static RenderTexture active { get; set; }

        internal RenderTexture() : this(256, 256, 24) { }

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            w = width;
            h = height;
            this.depth = depth;
            this.format = format;
        }

        public int depth { get; set; }

        public RenderTextureFormat format { get; set; }

        public bool useMipMap { get; set; }

        public bool isCubemap { get; set; }

        public bool isPowerOfTwo { get; set; }

        internal override Color[] Pixels
        {
            get
            {
                if (pixels == null || pixels.Length != w * h) pixels = new Color[Math.Max(0, w * h)];
                return pixels;
            }
        }

        internal override void AfterClone() { pixels = null; }

        /// <summary>
        /// In Unity, Create allocates the texture on the GPU. Here it only sets the flag that
        /// IsCreated reports and Release clears.
        /// </summary>
        public bool Create() { created = true; return true; }

        bool created;

        public bool IsCreated() { return created; }

        public void Release() { created = false; pixels = null; }

    }

    public sealed class Sprite : Object
    {
        internal Sprite() { }

        public Texture2D texture { get; private set; }

        public Rect rect { get; private set; }

        public Vector2 pivot { get; private set; }

        public float pixelsPerUnit { get; private set; } = 100f;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }

        // The pivot is given as a fraction of the rect and kept in pixels, as the engine does.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
        }
    }

    // PNG decoding for LoadImage; JPEG gives its size only.
    internal static class ImageCodec
    {
        internal static bool Decode(byte[] data, out int width, out int height, out Color[] pixels)
        {
            width = height = 0;
            pixels = null;
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G') return DecodePng(data, out width, out height, out pixels);
            if (data[0] == 0xFF && data[1] == 0xD8) return JpegSize(data, out width, out height);
            return false;
        }

        static int BigEndian(byte[] d, int i) { return (d[i] << 24) | (d[i + 1] << 16) | (d[i + 2] << 8) | d[i + 3]; }

        static bool DecodePng(byte[] data, out int width, out int height, out Color[] pixels)
        {
            width = BigEndian(data, 16);
            height = BigEndian(data, 20);
            pixels = null;
            int bitDepth = data[24], colorType = data[25], interlace = data[28];
            var idat = new MemoryStream();
            byte[] palette = null, alpha = null;
            for (int pos = 8; pos + 8 <= data.Length;)
            {
                int len = BigEndian(data, pos);
                string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
                if (type == "IDAT") idat.Write(data, pos + 8, len);
                else if (type == "PLTE") palette = Slice(data, pos + 8, len);
                else if (type == "tRNS") alpha = Slice(data, pos + 8, len);
                else if (type == "IEND") break;
                pos += 12 + len;
            }
            // Only 8-bit, non-interlaced images are decoded; others keep their size with blank pixels.
            if (bitDepth != 8 || interlace != 0) return true;
            int channels = colorType == 0 ? 1 : colorType == 2 ? 3 : colorType == 3 ? 1 : colorType == 4 ? 2 : 4;
            int stride = width * channels;
            byte[] raw;
            idat.Position = 0;
            using (var z = new ZLibStream(idat, CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                z.CopyTo(output);
                raw = output.ToArray();
            }
            if (raw.Length < (stride + 1) * height) return true;
            var prev = new byte[stride];
            var line = new byte[stride];
            pixels = new Color[width * height];
            for (int y = 0; y < height; y++)
            {
                int filter = raw[y * (stride + 1)];
                Array.Copy(raw, y * (stride + 1) + 1, line, 0, stride);
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= channels ? line[i - channels] : 0, b = prev[i], c = i >= channels ? prev[i - channels] : 0;
                    int add = filter == 1 ? a : filter == 2 ? b : filter == 3 ? (a + b) / 2 : filter == 4 ? Paeth(a, b, c) : 0;
                    line[i] = (byte)(line[i] + add);
                }
                // PNG rows run from the top; texture rows run from the bottom.
                int row = (height - 1 - y) * width;
                for (int x = 0; x < width; x++)
                {
                    int p = x * channels;
                    byte r, g, bl, al = 255;
                    switch (colorType)
                    {
                        case 0: r = g = bl = line[p]; break;
                        case 2: r = line[p]; g = line[p + 1]; bl = line[p + 2]; break;
                        case 3:
                            int idx = line[p];
                            r = palette[idx * 3]; g = palette[idx * 3 + 1]; bl = palette[idx * 3 + 2];
                            if (alpha != null && idx < alpha.Length) al = alpha[idx];
                            break;
                        case 4: r = g = bl = line[p]; al = line[p + 1]; break;
                        default: r = line[p]; g = line[p + 1]; bl = line[p + 2]; al = line[p + 3]; break;
                    }
                    pixels[row + x] = new Color32(r, g, bl, al);
                }
                (prev, line) = (line, prev);
            }
            return true;
        }

        static byte[] Slice(byte[] d, int start, int len) { var s = new byte[len]; Array.Copy(d, start, s, 0, len); return s; }

        static int Paeth(int a, int b, int c)
        {
            int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
            return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
        }

        static bool JpegSize(byte[] d, out int width, out int height)
        {
            width = height = 0;
            for (int i = 2; i + 9 < d.Length;)
            {
                if (d[i] != 0xFF) { i++; continue; }
                int marker = d[i + 1];
                int len = (d[i + 2] << 8) | d[i + 3];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    height = (d[i + 5] << 8) | d[i + 6];
                    width = (d[i + 7] << 8) | d[i + 8];
                    return true;
                }
                i += 2 + len;
            }
            return false;
        }
    }
}
