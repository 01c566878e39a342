using UnityEngine;
using UnityEngine.UI;

namespace VideoPlayer
{
    /// <summary>
    /// A picture-in-picture window in the UGUI tree: the video (or a slice of it) on a RawImage.
    /// </summary>
    [RequireComponent (typeof(RawImage))]
    public class VirtualScreenView : IVideoRenderer
    {
        RawImage View
        {
            get { return GetComponent<RawImage> (); }
        }

        public override void SetSource (Texture txd)
        {
            View.texture = txd;
        }

        /// <summary>
        /// Removes the window.
        /// </summary>
        public override void ReleaseSource ()
        {
            Destroy (gameObject);
        }

        public override void SetSlice (Vector2 from, Vector2 size, Vector2 resolution)
        {
            Rect r = new Rect (from, size);
            VideoUtility.PixelToUV (resolution, ref r);
            View.uvRect = r;
        }

        public override void SetSize (Vector3 scale)
        {
            transform.localScale = scale;
        }

        public override Material GetMaterial ()
        {
            return View.material;
        }
    }
}
