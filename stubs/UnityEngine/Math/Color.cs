// Stand-in for UnityEngine.Color (engine stand-in, not Unity).
using System;
using System.Globalization;

namespace UnityEngine
{
    // Components are floats nominally in 0..1; values outside are kept as given.
    [Serializable]
    public struct Color : IEquatable<Color>
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = 1f;
        }

        public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }

        public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }

        public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }

        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

        public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }

        public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f, 1f); } }

        public static Color cyan { get { return new Color(0f, 1f, 1f, 1f); } }

        public static Color magenta { get { return new Color(1f, 0f, 1f, 1f); } }

        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }

        public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }

        public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }

        public static Color Lerp(Color a, Color b, float t)
        {
            return LerpUnclamped(a, b, Mathf.Clamp01(t));
        }

        public static Color LerpUnclamped(Color a, Color b, float t)
        {
            return new Color(
                a.r + (b.r - a.r) * t,
                a.g + (b.g - a.g) * t,
                a.b + (b.b - a.b) * t,
                a.a + (b.a - a.a) * t);
        }

        public static Color operator +(Color a, Color b)
        {
            return new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);
        }

        public static Color operator -(Color a, Color b)
        {
            return new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a);
        }

        public static Color operator *(Color a, Color b)
        {
            return new Color(a.r * b.r, a.g * b.g, a.b * b.b, a.a * b.a);
        }

        public static Color operator *(Color a, float f)
        {
            return new Color(a.r * f, a.g * f, a.b * f, a.a * f);
        }

        public static Color operator *(float f, Color a)
        {
            return new Color(a.r * f, a.g * f, a.b * f, a.a * f);
        }

        public static Color operator /(Color a, float f)
        {
            return new Color(a.r / f, a.g / f, a.b / f, a.a / f);
        }

        // Approximate, as in the engine (compared like a Vector4).
        public static bool operator ==(Color lhs, Color rhs)
        {
            float dr = lhs.r - rhs.r;
            float dg = lhs.g - rhs.g;
            float db = lhs.b - rhs.b;
            float da = lhs.a - rhs.a;
            return dr * dr + dg * dg + db * db + da * da < Vector4.kEpsilon * Vector4.kEpsilon;
        }

        public static bool operator !=(Color lhs, Color rhs)
        {
            return !(lhs == rhs);
        }

        public bool Equals(Color other)
        {
            return r.Equals(other.r) && g.Equals(other.g) && b.Equals(other.b) && a.Equals(other.a);
        }

        public override bool Equals(object other)
        {
            return other is Color c && Equals(c);
        }

        public override int GetHashCode()
        {
            return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1);
        }

        public override string ToString()
        {
            return ToString("F3");
        }

        public string ToString(string format)
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})",
                r.ToString(format, CultureInfo.InvariantCulture),
                g.ToString(format, CultureInfo.InvariantCulture),
                b.ToString(format, CultureInfo.InvariantCulture),
                a.ToString(format, CultureInfo.InvariantCulture));
        }
    }
}
