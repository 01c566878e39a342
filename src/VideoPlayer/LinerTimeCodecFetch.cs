/*
 * Linear layout for the color time code: a row of nine square cells read from a 576 by 64 target,
 * with a quad that exactly fills the camera view.
 */
using UnityEngine;
using SoccerVR;
using LitJson;

namespace VideoPlayer
{
	public class LinerTimeCodecFetch : IColorFetchor
	{
		public LinerTimeCodecFetch () { }

        public override void SetupMesh (Texture SourceTexture, out Renderer TargetRender, out Material TargetMaterial)
		{
			GameObject Mesh = GameObject.CreatePrimitive (PrimitiveType.Quad);
			Mesh.transform.parent = this.transform;
			// 160 × 18/500 = 5.76 wide and 160 × 2/500 = 0.64 tall, the same 9:1 shape as the 5.76
			// by 0.64 camera view.
			Mesh.transform.localScale = new Vector3 (16 * 10 * 18 / 500f, 16 * 10 * 2 / 500f, 1);

			TargetRender = Mesh.GetComponent<MeshRenderer> ();
			TargetMaterial = new Material (AssetManager.Load<Shader> ("SoccerVR/VideoPlane"));
			if (SourceTexture) {
                TargetMaterial.SetTexture("_MainTex", SourceTexture);
            }

			TargetRender.material = TargetMaterial;

            Mesh.transform.localPosition = new Vector3 (0, 0, 1);
			// Only the ColorBlock layer is rendered by the time-code camera.
			Mesh.layer = LayerMask.NameToLayer("ColorBlock");
			// Moves the shared object, camera included, 5000 units below the origin.
			this.transform.localPosition = new Vector3 (0, -5000f, 0);
		}

		//取得每個timecode的中心位置
		public override  Vector2[] SetPosition (Texture RenderTarget)
		{
			Vector2[] Positions = new Vector2[9];
            // Cells are square with a side equal to the target height: for 64 pixels the centres
            // are at x = 32, 96, 160 and so on up to 544, all at y = 32.
            float TimecodeHeight = RenderTarget.height;

			Positions [0] = new Vector2 (TimecodeHeight * 0.5f, TimecodeHeight * 0.5f);
			Positions [1] = new Vector2 (TimecodeHeight * 1.5f, TimecodeHeight * 0.5f);
			Positions [2] = new Vector2 (TimecodeHeight * 2.5f , TimecodeHeight * 0.5f);
			Positions [3] = new Vector2 (TimecodeHeight * 3.5f, TimecodeHeight * 0.5f);
			Positions [4] = new Vector2 (TimecodeHeight * 4.5f, TimecodeHeight * 0.5f);
			Positions [5] = new Vector2 (TimecodeHeight * 5.5f, TimecodeHeight * 0.5f);
			Positions [6] = new Vector2 (TimecodeHeight * 6.5f, TimecodeHeight * 0.5f);
			Positions [7] = new Vector2 (TimecodeHeight * 7.5f, TimecodeHeight * 0.5f);
			Positions [8] = new Vector2 (TimecodeHeight * 8.5f, TimecodeHeight * 0.5f);

			return Positions;
		}

		public override void CreateRenderTarget (out RenderTexture rt, out Texture2D RenderTarget2D)
		{
			// 576 = 9 × 64, one 64-pixel cell per digit.
			rt = new RenderTexture (576, 64, 0);
			RenderTarget2D = new Texture2D (rt.width, rt.height, TextureFormat.RGB24, false);
		}
	}
}
