/*
 * Shows a top-bottom stereo movie on two eye meshes. Awake caches each renderer's filter and
 * starting mesh, then Init registers the screen with MovieScreenMgr under its space and the 3DUD
 * format, puts each mesh on its own layer, fetches both eye cameras and deactivates the object
 * until ActivateSelf. BindMediaPlayer hands both meshes to the player, splits the texture
 * vertically and starts a task that hides layers after the frame ends. End stops that task and
 * resets both camera masks, so it should follow BindMediaPlayer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RallaLia;
using RallaLia.UI;
/// <summary>
/// Top-bottom 3D screen: the lower half of each frame goes to the left-eye mesh and the upper half
/// to the right-eye mesh, and each eye's camera hides its own mesh's layer, as VRApplication masks
/// the cameras in landscape-left.
/// </summary>
public class Cinema3DScreenUD : MonoBehaviour, IScreenInterface
{
    public MeshRenderer leftScreen;
    public MeshRenderer rightSceen;
    public SpaceMode space;
    protected Camera leftCamera;
    protected Camera rightCamera;
    /// <summary>
    /// Pending masking task from SetCameraState, kept so End can stop it; null until
    /// BindMediaPlayer first gets a player.
    /// </summary>
    private Task newTask_;
    private Mesh LeftMesh;
    private Mesh RightMesh;
    protected MeshFilter leftfilter;
    protected MeshFilter rightfilter;

    void Awake()
    {
        leftfilter = leftScreen.GetComponent<MeshFilter>();
        rightfilter = rightSceen.GetComponent<MeshFilter>();
        LeftMesh = new Mesh();
        RightMesh = new Mesh();
        // The meshes the filters hold at Awake are kept so ResetMesh can restore them outside
        // octahedron mode.
        LeftMesh = leftfilter.mesh;
        RightMesh = rightfilter.mesh;
        Init();
    }

    public virtual void ResetMesh()
    {
        Debug.Log("进入切换");
        // The mode comes from MovieMgr's current play setting; any other mode falls back to the
        // cached meshes.
        if (SynSingleton<MovieMgr>.getSingleton().CurrentPlaySetting.CurrentCBMode == ModelMode.CM_OCTAHEDRON)
        {
            Debug.Log("进入切换八面体");
            Octahedron octahedron = new Octahedron(1, 1);
            if (octahedron != null)
            {
                Debug.Log("ResetMesh otch");
                leftfilter.mesh = octahedron.Build();
                // Build is called once per eye, and the transform's rotation is left unchanged.
                rightfilter.mesh = octahedron.Build();
            }
        }
        else
        {
            Debug.LogWarning("ResetMesh sphere");
            leftfilter.mesh = LeftMesh;
            rightfilter.mesh = RightMesh;
        }
    }

    /// <summary>
    /// 离开时置空纹理
    /// </summary>
    public void SetNone()
    {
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

    public virtual void Init()
    {
        MovieScreenMgr.Regist(space, FormatMode.FM_3DUD, this);
        rightSceen.gameObject.layer = LayerMask.NameToLayer("ScreenRight");
        leftScreen.gameObject.layer = LayerMask.NameToLayer("ScreenLeft");
        leftCamera = VrInterface.GetLeftCamera();
        rightCamera = VrInterface.GetRightCamera();
        // Awake runs once per object, so registration happens once and the screen then waits
        // inactive.
        gameObject.SetActive(false);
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
        Debug.LogWarning("test cinema pano UD");
        gameObject.SetActive(false);
        if (newTask_ != null)
        {
            newTask_.Stop();
        }
        // A mask of -1 sets every bit, so both cameras render all layers again after the hiding
        // done by _SetCameraState.
        leftCamera.cullingMask = -1;
        rightCamera.cullingMask = -1;
    }

    public void BindMediaPlayer(CinemaPlayer moviePlayer)
    {
        // Both notifications go out even when moviePlayer is null; only the setup below needs a
        // player.
        NotificationCenter.GetInstance().PostNotification(NotificationKey.MOVIESTART, leftScreen.gameObject);
        NotificationCenter.GetInstance().PostNotification(NotificationKey.CUTSCENE_ENDED, null);
        if (moviePlayer != null)
        {
            CinemaPlayer ScreenMoviePlayer = moviePlayer;
            if (ScreenMoviePlayer != null)
            {
                ScreenMoviePlayer.AndroidPlugin.m_TargetMaterial = new GameObject[] { leftScreen.gameObject, rightSceen.gameObject };
                leftScreen.gameObject.SetActive(true);
                rightSceen.gameObject.SetActive(true);

                leftScreen.useLightProbes = false;
                leftScreen.receiveShadows = false;

                rightSceen.useLightProbes = false;
                rightSceen.receiveShadows = false;

                leftScreen.material.mainTextureOffset = new Vector2(0f, 0f);
                // Scale 0.5 on v with offset 0 maps mesh v 0..1 to texture 0..0.5; the right eye's
                // offset 0.5 gives 0.5..1, e.g. mesh v 0.5 reads 0.5*0.5+0.5 = 0.75.
                leftScreen.material.SetTextureScale("_MainTex", new Vector2(1f, 0.5f));

                rightSceen.material.mainTextureOffset = new Vector2(0f, 0.5f);
                rightSceen.material.SetTextureScale("_MainTex", new Vector2(1f, 0.5f));


                // Switches each material to its android shader keyword and turns the iphone one
                // off.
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
        // Replaces any earlier reference, so End can stop only the latest task.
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

    public void MovieEnd()
    {

        // Only the tint changes; texture and camera masks stay until SetNone or End.
        leftScreen.material.color = Color.black;
        rightSceen.material.color = Color.black;
    }
}
