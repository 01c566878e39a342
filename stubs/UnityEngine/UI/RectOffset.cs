// Stand-in for UnityEngine.RectOffset (engine stand-in, not Unity): left, right, top and bottom insets.
using System;

namespace UnityEngine
{
    [Serializable]
    public class RectOffset
    {
        [SerializeField] int m_Left;
        [SerializeField] int m_Right;
        [SerializeField] int m_Top;
        [SerializeField] int m_Bottom;

        public RectOffset()
        {
        }

        public RectOffset(int left, int right, int top, int bottom)
        {
            m_Left = left;
            m_Right = right;
            m_Top = top;
            m_Bottom = bottom;
        }

        public int left { get { return m_Left; } set { m_Left = value; } }

        public int right { get { return m_Right; } set { m_Right = value; } }

        public int top { get { return m_Top; } set { m_Top = value; } }

        public int bottom { get { return m_Bottom; } set { m_Bottom = value; } }

        public int horizontal { get { return m_Left + m_Right; } }

        public int vertical { get { return m_Top + m_Bottom; } }

        public Rect Add(Rect rect)
        {
            return new Rect(rect.x - m_Left, rect.y - m_Bottom, rect.width + horizontal, rect.height + vertical);
        }

        public Rect Remove(Rect rect)
        {
            return new Rect(rect.x + m_Left, rect.y + m_Bottom, rect.width - horizontal, rect.height - vertical);
        }

        public override string ToString()
        {
            return string.Format("RectOffset (l:{0} r:{1} t:{2} b:{3})", m_Left, m_Right, m_Top, m_Bottom);
        }
    }
}
