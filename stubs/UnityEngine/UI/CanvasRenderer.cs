// Stand-in for UnityEngine.CanvasRenderer (engine stand-in, not Unity): keeps the colour, alpha and vertices a Graphic hands it, draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class CanvasRenderer : Component
    {
        Color m_Color = Color.white;
        [System.NonSerialized] internal List<UIVertex> vertices = new List<UIVertex>();
        [System.NonSerialized] internal List<int> indices = new List<int>();

        public bool cull { get; set; }

        public bool hasMoved { get { return false; } }

        public int absoluteDepth { get { return 0; } }

        public int materialCount { get; set; }

        public void SetColor(Color color)
        {
            m_Color = color;
        }

        public Color GetColor()
        {
            return m_Color;
        }

        public void SetAlpha(float alpha)
        {
            m_Color.a = alpha;
        }

        public float GetAlpha()
        {
            return m_Color.a;
        }

        public void Clear()
        {
            vertices.Clear();
            indices.Clear();
        }

        /// <summary>
        /// Both SetMaterial overloads and SetTexture discard their arguments. Unity keeps them for
        /// drawing the mesh.
        /// </summary>
        public void SetMaterial(Material material, Texture texture)
        {
        }

        public void SetMaterial(Material material, int index)
        {
        }

        public void SetTexture(Texture texture)
        {
        }
    }
}
