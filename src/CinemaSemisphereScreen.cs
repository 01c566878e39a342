/*
 * Shows 2D video on a semisphere screen whose mesh switches between the mesh it started with and a
 * built octahedron. It follows the same lifecycle as the panoramic 2D screen. Awake stores the
 * starting mesh, and Init shapes, registers and hides the screen. After that, MovieScreenMgr
 * drives it through IScreenInterface.
 */
using UnityEngine;
using RallaLia.UI;

public class CinemaSemisphereScreen : MonoBehaviour, IScreenInterface
{
    public MeshRenderer cinemaScreen;
    public SpaceMode space;
    /// <summary>
    /// Starting mesh from the MeshFilter, restored by ResetMesh whenever octahedron mode is off.
    /// </summary>
    Mesh SphereMesh;

    // Use this for initialization 
    public void Awake()
    {
        MeshFilter filter = GetComponent<MeshFilter>();
        SphereMesh = new Mesh();
        SphereMesh = filter.mesh;
        // SphereMesh must be set before this call, because Init calls ResetMesh.
        Init();
    }

    public void SetNone()
    {
        Renderer[] renders = GetComponentsInChildren<Renderer>();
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
        MeshFilter filter = GetComponent<MeshFilter>();
        Debug.Log("进入切换");
        // Unlike the panoramic screen, neither branch changes the rotation, so the transform keeps
        // whatever orientation it was given.
        if (MovieMgr.getSingleton().CurrentPlaySetting.CurrentCBMode == ModelMode.CM_OCTAHEDRON)
        {
            Debug.Log("进入切换八面体");
            Octahedron otch = new Octahedron(1.0f, 1.0f);
            if (otch != null)
            {
                Debug.Log("ResetMesh otch");
                filter.mesh = otch.Build();
            }
        }
        else
        {
            Debug.LogWarning("ResetMesh sphere");
            filter.mesh = SphereMesh;
        }
    }

    public void Init()
    {
        ResetMesh();
        // Registering ends the previously current screen and makes this one current. The next line
        // then hides this one as well.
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
            if (myMoviePlayer != null)
            {
                // Routes the Android plugin's video output to this object.
                myMoviePlayer.AndroidPlugin.m_TargetMaterial = new GameObject[] { this.gameObject };
                myMoviePlayer.AndroidPlugin.m_bSupportRockchip = true;
                myMoviePlayer.AndroidPlugin.m_bAutoPlay = true;
            }

        }

    }

    public void End()
    {
        if (null != this.gameObject)
        {
            this.gameObject.SetActive(false);
        }
       
    }
    public void SetCameraState()
    {

    }

    public void MovieEnd()
    {
        // Turns the assigned screen renderer black when the movie finishes.
        cinemaScreen.material.color = Color.black;
    }
}
