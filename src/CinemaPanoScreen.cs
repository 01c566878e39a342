/*
 * Shows 2D video on a panoramic screen whose mesh switches between the mesh it started with and a
 * built octahedron. Awake keeps the starting mesh and calls Init. Init shapes the mesh, registers
 * the screen with MovieScreenMgr for its space and FM_2D, then hides it until the manager
 * activates it.
 */
using UnityEngine;
using RallaLia.UI;

public class CinemaPanoScreen : MonoBehaviour, IScreenInterface
{
    /// <summary>
    /// Starting MeshFilter mesh, kept so ResetMesh can restore it after an octahedron mesh has
    /// replaced it.
    /// </summary>
    Mesh SphereMesh;
    public SpaceMode space;
    public MeshRenderer cinemaScreen;

    // Use this for initialization
    public void Awake()
    {
        
        // This must run before Init, because ResetMesh's sphere branch assigns SphereMesh back to
        // the filter.
        MeshFilter filter = GetComponent<MeshFilter>();
        SphereMesh = new Mesh();
        SphereMesh = filter.mesh;
        Init();

    }

    public void SetNone()
    {
        // GetComponentsInChildren also returns this object's own renderers, so clearing _MainTex
        // leaves no earlier video frame on any of them.
        Renderer[] renders =  GetComponentsInChildren<Renderer>();
        Debug.Log("====> renders = " + (renders != null ? renders.Length.ToString() : "null "));
        if (renders != null)
        {
            if (renders.Length > 0)
            {
                for (int i = 0; i < renders.Length; i++)
                {
                    renders[i].material.SetTexture("_MainTex", null);
                }
            }
        }
    }

    public void ResetMesh()
    {
        Debug.Log("进来了");
        MeshFilter filter = GetComponent<MeshFilter>();
        // The mode comes from MovieMgr's current play setting rather than a parameter, so that
        // setting must be updated before this is called.
        if (MovieMgr.getSingleton().CurrentPlaySetting.CurrentCBMode == ModelMode.CM_OCTAHEDRON)
        {
            Octahedron otch = new Octahedron(1.0f, 1.0f);
            if (otch != null)
            {
                Debug.Log("ResetMesh otch");
                filter.mesh = otch.Build();
                // The octahedron branch sets the world rotation, while the sphere branch below
                // sets a local rotation of -90 degrees on X.
                transform.rotation = Quaternion.Euler(0,180,180);
            }
        }
        else
        {
            Debug.LogWarning("ResetMesh sphere");
            filter.mesh = SphereMesh;
            transform.localRotation = Quaternion.Euler(-90, 0, 0);
        }
    }

    public void Init()
    {
        ResetMesh();
        // Registering makes this the manager's current screen and ends the previous one. The
        // object is then hidden, so ActivateSelf must show it later.
        MovieScreenMgr.Regist(space, FormatMode.FM_2D, this);
        this.gameObject.SetActive(false);
    }

    public void ActivateSelf()
    {
       
        this.gameObject.SetActive(true);
        MeshRenderer tempRenderer = this.gameObject.GetComponent<MeshRenderer>();
        tempRenderer.material.EnableKeyword("android");
        tempRenderer.material.DisableKeyword("iphone");
    }

    public void SetVRMode(bool flag)
    {
        SetCameraState();
    }
    public void BindMediaPlayer(CinemaPlayer moviePlayer)
    {
        if (moviePlayer != null)
        {
            CinemaPlayer myMoviePlayer = moviePlayer;
            if(myMoviePlayer!=null)
            {
                // Points the Android plugin's output at this object and turns on its Rockchip
                // support and autoplay.
                myMoviePlayer.AndroidPlugin.m_TargetMaterial = new GameObject[] { this.gameObject };
                myMoviePlayer.AndroidPlugin.m_bSupportRockchip = true;
                myMoviePlayer.AndroidPlugin.m_bAutoPlay = true;
            }
            
        }
    }
    
    public void End()
    {
        if (this.gameObject != null)
        {
            this.gameObject.SetActive(false);
        }
        else {
            Debug.Log("game object is null!");
        }

    }

    public void SetCameraState()
    {

    }

    public void MovieEnd()
    {
        cinemaScreen.material.color = Color.black;
    }
}
