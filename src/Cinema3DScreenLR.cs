/*
 * Shows a side-by-side stereo movie on two eye meshes. Awake caches each renderer's filter and
 * starting mesh, then Init registers the screen with MovieScreenMgr under its space and the 3DLR
 * format, puts each mesh on its own layer, fetches both eye cameras and deactivates the object
 * until ActivateSelf. BindMediaPlayer hands both meshes to the player, splits the texture and
 * starts a task that hides layers after the frame ends. End stops that task and restores both
 * camera masks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RallaLia;
using RallaLia.UI;
/// <summary>
/// Side-by-side 3D screen: the left half of each frame goes to the left-eye mesh and the right half
/// to the right-eye mesh, and each eye's camera later hides its own mesh's layer, as VRApplication
/// masks the cameras in landscape-left.
/// </summary>
public class Cinema3DScreenLR : MonoBehaviour,IScreenInterface
{
	public MeshRenderer leftScreen;
	public MeshRenderer rightSceen;
	public SpaceMode space;
	protected Camera leftCamera;
	protected Camera rightCamera;
    /// <summary>
    /// Meshes the filters hold at Awake, which ResetMesh puts back whenever the play setting is not
    /// octahedron.
    /// </summary>
    protected Mesh LeftMesh;
    protected Mesh RightMesh;
	protected MeshFilter leftfilter;
	protected MeshFilter rightfilter;
    /// <summary>
    /// Pending masking task from SetCameraState, kept so End can stop it; null until
    /// BindMediaPlayer first gets a player.
    /// </summary>
    private Task newTask_;
    void Awake(){
		leftfilter = leftScreen.GetComponent<MeshFilter> ();
		rightfilter = rightSceen.GetComponent<MeshFilter> ();
        LeftMesh = leftfilter.mesh;
        RightMesh = rightfilter.mesh;
        Init ();
	}

	public virtual void Init()
	{
		MovieScreenMgr.Regist(space, FormatMode.FM_3DLR, this);
		rightSceen.gameObject.layer = LayerMask.NameToLayer("ScreenRight");
		leftScreen.gameObject.layer = LayerMask.NameToLayer("ScreenLeft");
        leftCamera = VrInterface.GetLeftCamera();
        rightCamera = VrInterface.GetRightCamera();
        // Awake runs once per object, so registration happens once and the screen then waits
        // inactive.
        gameObject.SetActive(false);
    }
    public virtual void ResetMesh()
    {
        Debug.Log("进入切换");
        if (SynSingleton<MovieMgr>.getSingleton().CurrentPlaySetting.CurrentCBMode == ModelMode.CM_OCTAHEDRON)
        {
            Debug.Log("进入切换八面体");
            Octahedron octahedron = new Octahedron(1,1);
            if (octahedron != null)
            {
                Debug.Log("ResetMesh otch");
                // Build is called once per eye, and the -90° X rotation is set only in this
                // branch.
                leftfilter.mesh = octahedron.Build();
                rightfilter.mesh = octahedron.Build();
                transform.eulerAngles = new Vector3(-90f,0f, 0f);
            }
        }
        else {
            Debug.LogWarning("ResetMesh sphere");
            leftfilter.mesh = LeftMesh;
            rightfilter.mesh = RightMesh;
        }
    }

    /// <summary>
    /// 离开时置空纹理
    /// </summary>
    public void SetNone() {
        // Without an argument this skips inactive objects, so only renderers active now lose their
        // _MainTex.
        Renderer[] renderers = this.GetComponentsInChildren<Renderer>();
        Debug.Log("====> renders = " + (renderers != null ? renderers.Length.ToString() : "null "));
        if (renderers != null && renderers.Length > 0)
        {
            for (int i = 0; i < renderers.Length; i++)
            {
                renderers[i].material.SetTexture("_MainTex", null);
            }
        }
    }

    public void ActivateSelf()
	{
		gameObject.SetActive(true);
    }
    public void ModifyShader(MeshRenderer mr)
    {
        mr.material.EnableKeyword("android");
        mr.material.DisableKeyword("iphone");
    }
    public void SetVRMode(bool mode)
	{

	}
		
	public void End()
	{

		if (this.gameObject != null) {
			this.gameObject.SetActive(false);
		}
		if (newTask_ != null) {
			newTask_.Stop ();
		}
        // A mask of -1 sets every bit, so both cameras render all layers again.
        leftCamera.cullingMask = -1;
        rightCamera.cullingMask = -1;
    }

	public virtual void BindMediaPlayer(CinemaPlayer moviePlayer)
	{
		// Both notifications go out even when moviePlayer is null.
		NotificationCenter.GetInstance().PostNotification(NotificationKey.MOVIESTART, leftScreen.gameObject);
		NotificationCenter.GetInstance().PostNotification(NotificationKey.CUTSCENE_ENDED, null);
		if (moviePlayer != null)
		{
			CinemaPlayer ScreenMoviePlayer = moviePlayer;
			if (ScreenMoviePlayer != null)
			{
				ScreenMoviePlayer.AndroidPlugin.m_TargetMaterial = new GameObject[]{ leftScreen.gameObject, rightSceen.gameObject };
				leftScreen.gameObject.SetActive (true);
				rightSceen.gameObject.SetActive (true);
				leftScreen.useLightProbes = false;
				leftScreen.receiveShadows = false;

				rightSceen.useLightProbes = false;
				rightSceen.receiveShadows = false;

				leftScreen.material.mainTextureOffset = new Vector2(0f, 0f);
				// Scale 0.5 on u with offset 0 maps mesh u 0..1 to texture 0..0.5; the right eye's
				// offset 0.5 gives 0.5..1, e.g. mesh u 1 reads 0.5*1+0.5 = 1.
				leftScreen.material.SetTextureScale("_MainTex",  new Vector2(0.5f, 1.0f));

				rightSceen.material.mainTextureOffset = new Vector2(0.5f, 0f);
				rightSceen.material.SetTextureScale("_MainTex", new Vector2(0.5f, 1.0f));

				ModifyShader(leftScreen);
                ModifyShader(rightSceen);

                ScreenMoviePlayer.AndroidPlugin.m_bSupportRockchip = true;
                ScreenMoviePlayer.AndroidPlugin.m_bAutoPlay = true;

            }
            SetCameraState();
        }
	}
    #region 开启第一人称摄像机
    public void SetCameraState()
    {
        newTask_ = newTask();
    }
    public Task newTask()
    {
        return new Task(_SetCameraState(), false, true);
    }
    IEnumerator _SetCameraState()
    {
        // The layer hiding runs only after the current frame has rendered, not inside
        // BindMediaPlayer.
        yield return new WaitForEndOfFrame();
        leftCamera.LayerCullingHide("ScreenLeft");
        rightCamera.LayerCullingHide("ScreenRight");
    }
    #endregion

    public void MovieEnd(){

        // Only the tint changes; texture and camera masks stay until SetNone or End.
        leftScreen.material.color = Color.black;
        rightSceen.material.color = Color.black;
    }
}
