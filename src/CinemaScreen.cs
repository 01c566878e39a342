/*
 * Shows 2D video on a flat cinema screen whose mesh never changes. Start calls Init, which
 * registers the screen with MovieScreenMgr for its space and FM_2D and then hides it.
 * BindMediaPlayer announces the movie start and the end of the cutscene before handing this object
 * to the Android plugin.
 */
using UnityEngine;

public class CinemaScreen : MonoBehaviour, IScreenInterface
{
    public MeshRenderer cinemaScreen;

    public SpaceMode space;

	// Use this for initialization
	void Start () {
        // This runs at Start rather than Awake, so for objects loaded together it registers after
        // the screens that register in Awake.
        Init();
	}

    /// <summary>
    /// Does nothing, so a change of projection mode leaves this flat screen's mesh as it is.
    /// </summary>
    public void ResetMesh()
    {

    }


    public void SetNone()
    {
        Renderer[] renders = GetComponentsInChildren<Renderer>();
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

    public void Init()
    {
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
        // Both notifications are posted before the null check, so they go out even when no player
        // is given.
        NotificationCenter.GetInstance().PostNotification(NotificationKey.MOVIESTART, this.gameObject);

        NotificationCenter.GetInstance().PostNotification(NotificationKey.CUTSCENE_ENDED, null);

        if(moviePlayer!=null)
        {
            CinemaPlayer myMoviePlayer = moviePlayer;
            if (myMoviePlayer != null)
            {
                myMoviePlayer.AndroidPlugin.m_TargetMaterial = new GameObject[] { this.gameObject };
                myMoviePlayer.AndroidPlugin.m_bSupportRockchip = true;
                myMoviePlayer.AndroidPlugin.m_bAutoPlay = true;
            }
            
        }

    }
    
    public void End()
    {
        this.gameObject.SetActive(false);
    }
    public void SetCameraState()
    {

    }

    public void MovieEnd()
    {
        // Darkens the assigned cinemaScreen renderer, which need not be this object's own
        // MeshRenderer.
        cinemaScreen.material.color = Color.black;
    }
}
