/*
 * Grid layout for the color time code: a 64 by 64 target with nine sample points arranged three by
 * three around the middle of the frame.
 */
using UnityEngine;
using SoccerVR;
using LitJson;

namespace VideoPlayer
{
    /// <summary>
    /// Unity adds a Camera when this component is added and none is present yet.
    /// </summary>
    [RequireComponent (typeof(Camera))]
	public class GridFetcher : IColorFetchor
	{

        public GridFetcher () {
        }
        public override void SetupMesh (Texture SourceTexture, out Renderer TargetRender, out Material TargetMaterial)
		{
			GameObject Mesh = GameObject.CreatePrimitive (PrimitiveType.Quad);
			Mesh.transform.parent = this.transform;
			// The negative Y scale flips the quad vertically.
			Mesh.transform.localScale = new Vector3 (6, -6, 6);

			TargetRender = Mesh.GetComponent<MeshRenderer> ();
            TargetMaterial = new Material(AssetManager.Load<Shader>("SoccerVR/VideoPlane"));
            if (SourceTexture)
            {
                TargetMaterial.SetTexture("_MainTex", SourceTexture);
            }

            TargetRender.material = TargetMaterial;

			// One unit in front of the object, where the camera on the same object looks along +Z.
			Mesh.transform.localPosition = new Vector3 (0, 0, 1);
			Mesh.layer = LayerMask.NameToLayer("ColorBlock");

			// Moves the shared time-code object, camera included, 5000 units down.
			this.transform.localPosition = new Vector3 (0, -5000f, 0);
		}
		public override  Vector2[] SetPosition (Texture RenderTarget)
		{
			// Texture sizes are ints, so the thirds use integer division: for 64 pixels the
			// columns and rows are 21, 32 and 42, filled row by row.
			Vector2[] Positions = new Vector2[9];
			Positions [0] = new Vector2 (RenderTarget.width / 3, RenderTarget.height / 3);
			Positions [1] = new Vector2 (RenderTarget.width / 2, RenderTarget.height / 3);
			Positions [2] = new Vector2 (2 * RenderTarget.width / 3, RenderTarget.height / 3);
			Positions [3] = new Vector2 (RenderTarget.width / 3, RenderTarget.height / 2);
			Positions [4] = new Vector2 (RenderTarget.width / 2, RenderTarget.height / 2);
			Positions [5] = new Vector2 (2 * RenderTarget.width / 3, RenderTarget.height / 2);
			Positions [6] = new Vector2 (RenderTarget.width / 3, 2 * RenderTarget.height / 3);
			Positions [7] = new Vector2 (RenderTarget.width / 2, 2 * RenderTarget.height / 3);
			Positions [8] = new Vector2 (2 * RenderTarget.width / 3, 2 * RenderTarget.height / 3);

			return Positions;
		}

		public override void CreateRenderTarget (out RenderTexture rt, out Texture2D RenderTarget2D)
		{
			rt = new RenderTexture (64, 64, 0);
			// Same-size CPU-side copy, RGB24 without mipmaps, used with SetPixel and GetPixel.
			RenderTarget2D = new Texture2D (rt.width, rt.height, TextureFormat.RGB24, false);
		}

	}
}
