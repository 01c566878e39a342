// Stand-in for UnityEngine.Mesh and MeshFilter (engine stand-in, not Unity): keeps the geometry arrays, draws nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        Vector3[] vertexArray = new Vector3[0];
        Vector3[] normalArray = new Vector3[0];
        Vector2[] uvArray = new Vector2[0];
        Vector2[] uv2Array = new Vector2[0];
        Color[] colorArray = new Color[0];
        List<int[]> subMeshes = new List<int[]> { new int[0] };

        public Mesh() { }

        internal override void AfterClone() { subMeshes = new List<int[]>(subMeshes); }

        public Vector3[] vertices { get { return (Vector3[])vertexArray.Clone(); } set { vertexArray = (Vector3[])(value ?? new Vector3[0]).Clone(); } }

        public Vector3[] normals { get { return (Vector3[])normalArray.Clone(); } set { normalArray = (Vector3[])(value ?? new Vector3[0]).Clone(); } }

        public Vector2[] uv { get { return (Vector2[])uvArray.Clone(); } set { uvArray = (Vector2[])(value ?? new Vector2[0]).Clone(); } }

        public Vector2[] uv2 { get { return (Vector2[])uv2Array.Clone(); } set { uv2Array = (Vector2[])(value ?? new Vector2[0]).Clone(); } }

        public Color[] colors { get { return (Color[])colorArray.Clone(); } set { colorArray = (Color[])(value ?? new Color[0]).Clone(); } }

        public int[] triangles
        {
            get
            {
                var all = new List<int>();
                foreach (int[] s in subMeshes) all.AddRange(s);
                return all.ToArray();
            }
            set
            {
                // No index is checked against the vertex count here, unlike Unity, which rejects
                // triangles that refer to vertices out of range.
                subMeshes = new List<int[]> { (int[])(value ?? new int[0]).Clone() };
                RecalculateBounds();
            }
        }

        public int vertexCount { get { return vertexArray.Length; } }

        public int subMeshCount
        {
            get { return subMeshes.Count; }
            set
            {
                while (subMeshes.Count < value) subMeshes.Add(new int[0]);
                if (subMeshes.Count > value) subMeshes.RemoveRange(value, subMeshes.Count - value);
            }
        }

        public Bounds bounds { get; set; }

        public void Clear() { Clear(true); }

        public void Clear(bool keepVertexLayout)
        {
            vertexArray = new Vector3[0];
            normalArray = new Vector3[0];
            uvArray = new Vector2[0];
            uv2Array = new Vector2[0];
            colorArray = new Color[0];
            subMeshes = new List<int[]> { new int[0] };
            bounds = new Bounds();
        }

        public void SetVertices(List<Vector3> inVertices) { vertices = inVertices.ToArray(); }

        public void SetUVs(int channel, List<Vector2> uvs)
        {
            // Only channels 0 and 1 are stored and any other channel is dropped silently, while
            // Unity keeps UVs in channels 0 to 7.
            if (channel == 0) uv = uvs.ToArray();
            else if (channel == 1) uv2 = uvs.ToArray();
        }

        public void SetTriangles(int[] triangles, int submesh)
        {
            subMeshCount = Math.Max(subMeshCount, submesh + 1);
            subMeshes[submesh] = (int[])triangles.Clone();
            RecalculateBounds();
        }

        public void SetTriangles(List<int> triangles, int submesh) { SetTriangles(triangles.ToArray(), submesh); }

        public void MarkDynamic() { }

        public void RecalculateBounds()
        {
            if (vertexArray.Length == 0) { bounds = new Bounds(); return; }
            var b = new Bounds(vertexArray[0], Vector3.zero);
            foreach (Vector3 v in vertexArray) b.Encapsulate(v);
            bounds = b;
        }

        // Each vertex gets the normalized sum of the normals of the triangles that use it.
        public void RecalculateNormals()
        {
            var sum = new Vector3[vertexArray.Length];
            foreach (int[] tris in subMeshes)
                for (int i = 0; i + 2 < tris.Length; i += 3)
                {
                    Vector3 a = vertexArray[tris[i]], b = vertexArray[tris[i + 1]], c = vertexArray[tris[i + 2]];
                    Vector3 n = Vector3.Cross(b - a, c - a);
                    sum[tris[i]] += n;
                    sum[tris[i + 1]] += n;
                    sum[tris[i + 2]] += n;
                }
            for (int i = 0; i < sum.Length; i++) sum[i] = sum[i].normalized;
            normalArray = sum;
        }
    }

    public sealed class MeshFilter : Component
    {
        Mesh shared;
        [NonSerialized] Mesh own;

        public Mesh sharedMesh { get { return shared; } set { shared = value; own = null; } }

        // The filter's own copy of its mesh, made on first use as the engine does.
        public Mesh mesh
        {
            get
            {
                if (own != null && own == shared) return own;
                own = shared != null ? Instantiate(shared) : new Mesh();
                if (shared != null) own.name = shared.name + " Instance";
                shared = own;
                return own;
            }
            set { shared = value; own = value; }
        }
    }
}
