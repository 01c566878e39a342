/*
 * Contract for components that set up the offscreen quad, render targets and sample points for
 * reading color-coded frames.
 */
using UnityEngine;
using SoccerVR;
using LitJson;

public abstract class IColorFetchor : MonoBehaviour
{
	public abstract void SetupMesh (Texture SourceTexture, out Renderer TargetRender, out Material TargetMaterial) ;

	public abstract Vector2[] SetPosition (Texture RenderTarget);

	public abstract void CreateRenderTarget (out RenderTexture rt, out Texture2D RenderTarget2D) ;

}
