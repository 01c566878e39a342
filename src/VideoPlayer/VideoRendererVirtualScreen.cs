using UnityEngine;

namespace VideoPlayer
{
    /// <summary>
    /// Shows the video (or a slice of it) on one material of a mesh: a picture-in-picture screen in
    /// the scene, or a flat screen. TargetRender and TargetMaterial may be set after AddComponent;
    /// when neither is set, the renderer on this object is used, else a quad of its own.
    /// </summary>
    public class VideoRendererVirtualScreen : IVideoRenderer
    {
        public Renderer TargetRender;
        public Material TargetMaterial;

        Material Target ()
        {
            if (!TargetMaterial) {
                if (!TargetRender) {
                    TargetRender = GetComponent<Renderer> ();
                }
                if (!TargetRender) {
                    GameObject quad = GameObject.CreatePrimitive (PrimitiveType.Quad);
                    quad.transform.SetParent (transform, false);
                    TargetRender = quad.GetComponent<MeshRenderer> ();
                    TargetRender.material = new Material (Shader.Find ("Unlit/Texture"));
                }
                TargetMaterial = TargetRender.material;
            }
            return TargetMaterial;
        }

        public override void SetSource (Texture txd)
        {
            Target ().mainTexture = txd;
        }

        /// <summary>
        /// Takes the video off the material and removes the screen's object.
        /// </summary>
        public override void ReleaseSource ()
        {
            Target ().mainTexture = null;
            Destroy (gameObject);
        }

        public override void SetSlice (Vector2 from, Vector2 size, Vector2 resolution)
        {
            Rect r = new Rect (from, size);
            VideoUtility.PixelToUV (resolution, ref r);
            Target ().mainTextureOffset = r.position;
            Target ().mainTextureScale = r.size;
        }

        public override void SetSize (Vector3 scale)
        {
            transform.localScale = scale;
        }

        public override Material GetMaterial ()
        {
            return Target ();
        }
    }
}
