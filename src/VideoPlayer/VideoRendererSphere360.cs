using UnityEngine;

namespace VideoPlayer
{
    /// <summary>
    /// Shows an equirectangular 360° video on the inside of a sphere of radius 1 around the
    /// object. The mesh is a grid over the texture, each vertex placed where its texture coordinate
    /// looks; subclasses change that placement for other projections.
    /// </summary>
    public class VideoRendererSphere360 : IVideoRenderer
    {
        const int Segments = 32;

        protected Material VideoMaterial;

        /// <summary>
        /// Built here, so the material is there right after AddComponent.
        /// </summary>
        void Awake ()
        {
            Vector3[] vertices = new Vector3[(Segments + 1) * (Segments + 1)];
            Vector2[] uv = new Vector2[vertices.Length];
            int[] triangles = new int[Segments * Segments * 6];
            for (int y = 0, i = 0; y <= Segments; y++) {
                for (int x = 0; x <= Segments; x++, i++) {
                    uv [i] = new Vector2 ((float)x / Segments, (float)y / Segments);
                    vertices [i] = Project (uv [i]);
                }
            }
            // Clockwise as seen from the centre, where the camera is.
            for (int y = 0, t = 0; y < Segments; y++) {
                for (int x = 0; x < Segments; x++, t += 6) {
                    int i = y * (Segments + 1) + x;
                    triangles [t] = i;
                    triangles [t + 1] = i + Segments + 1;
                    triangles [t + 2] = i + 1;
                    triangles [t + 3] = i + 1;
                    triangles [t + 4] = i + Segments + 1;
                    triangles [t + 5] = i + Segments + 2;
                }
            }
            Mesh mesh = new Mesh ();
            mesh.vertices = vertices;
            mesh.uv = uv;
            mesh.triangles = triangles;
            gameObject.AddComponent<MeshFilter> ().mesh = mesh;

            VideoMaterial = new Material (Shader.Find ("Unlit/Texture"));
            gameObject.AddComponent<MeshRenderer> ().material = VideoMaterial;
        }

        /// <summary>
        /// u runs with longitude from -180° to 180° (0.5 straight ahead, +z), v with latitude from
        /// -90° to 90°.
        /// </summary>
        protected virtual Vector3 Project (Vector2 uv)
        {
            float lon = (uv.x - 0.5f) * 2 * Mathf.PI, lat = (uv.y - 0.5f) * Mathf.PI;
            return new Vector3 (Mathf.Cos (lat) * Mathf.Sin (lon), Mathf.Sin (lat), Mathf.Cos (lat) * Mathf.Cos (lon));
        }

        public override void SetSource (Texture txd)
        {
            VideoMaterial.mainTexture = txd;
        }

        /// <summary>
        /// Removes the renderer's object with its mesh, so a renderer of another type can take its
        /// place.
        /// </summary>
        public override void ReleaseSource ()
        {
            VideoMaterial.mainTexture = null;
            Destroy (gameObject);
        }

        /// <summary>
        /// Only that part of the frame is spread over the sphere.
        /// </summary>
        public override void SetSlice (Vector2 from, Vector2 size, Vector2 resolution)
        {
            Rect r = new Rect (from, size);
            VideoUtility.PixelToUV (resolution, ref r);
            VideoMaterial.mainTextureOffset = r.position;
            VideoMaterial.mainTextureScale = r.size;
        }

        public override void SetSize (Vector3 scale)
        {
            transform.localScale = scale;
        }

        public override Material GetMaterial ()
        {
            return VideoMaterial;
        }
    }
}
