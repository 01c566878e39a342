/*
 * Drives one cinema space object: it loads the material for its space mode onto child renderers,
 * places the screen when it is locked to or unlocked from the camera, and rotates the space on
 * request. Awake registers notification handlers and fills a table that maps each space mode to a
 * loader. A loader stores renderers under a resource key in mHt, and the DownLoad coroutine later
 * gives them the loaded material. The fields mpos and mrot carry position and rotation from the
 * handlers to the delayed coroutines that apply them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RallaLia;
using ResourceManage = RallaLia.ResourceManage;

public class BaseSpace : MonoBehaviour
{
    [SerializeField]
    private GameObject uiroot_;
    public GameObject UIRoot
    {
        set
        {
        }
        get
        {
            return uiroot_;
        }
    }

    /// <summary>
    /// 场景模式,主要用来给具体业务跳到具体场景使用.
    /// </summary>
    public SpaceMode spaceMode = SpaceMode.SM_NULL;

    private MeshRenderer theFirstMesh;
    /// <summary>
    /// Maps a resource key to a List&lt;Object&gt; of renderers that receive that resource's
    /// material. AddhashTable fills it and DownLoad reads it.
    /// </summary>
    private Hashtable mHt = new Hashtable();
    private UIRecenter UICenterGame;
    private CinemaSpaceTrackUIEx UICinemaTrack;

    /// <summary>
    /// Local offset and Euler rotation applied after re-parenting. The lock handler chooses mpos.y
    /// per space and the unlock handler sets it to zero; RotateScreen sets mrot.
    /// </summary>
    private Vector3 mpos = Vector3.zero;
    private Vector3 mrot = Vector3.zero;   
    private void Awake()
    {
        mpos = Vector3.zero;
        mrot = Vector3.zero;
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.LOCKSCRRE, new System.Action<object>(HandleLockScreen));
        NotificationCenter.GetInstance().AddObsever(NotificationDefine.UNLOCKSCRRE, new System.Action<object>(HandleUnLockScreen));

        NotificationCenter.GetInstance().AddObsever(NotificationDefine.ROTATESCREEN, new System.Action<object>(RotateScreen));
        // Needs at least one child. The first child's MeshRenderer is the one whose _Alpha is
        // faded on lock and unlock.
        theFirstMesh = transform.GetChild(0).GetComponent<MeshRenderer>();
        // Fills mSpaceObject with Dictionary.Add, which throws on a duplicate key, so this must
        // run only once per instance.
        InitSpaceScene();
    }

    public void DownLoadScene()
    {
        // A mode without a loader, such as the default SM_NULL, does nothing.
        if (mSpaceObject.ContainsKey(spaceMode))
        {
            mSpaceObject[spaceMode]();
        }
    }

    Dictionary<SpaceMode, CallFreshBtn> mSpaceObject = new Dictionary<SpaceMode, CallFreshBtn>();
    #region 各种影厅加载资源控制方面
    public delegate void CallFreshBtn();

    private MeshRenderer m_HomeCinema;
    private MeshRenderer m_HomeReflect;

    private MeshRenderer m_OutdoorCinema;
    private MeshRenderer m_OutdoorReflect;
    private void InitSpaceScene()
    {
        mSpaceObject.Add(SpaceMode.SM_HOME, new CallFreshBtn(DownLoadSceenHome));    
        mSpaceObject.Add(SpaceMode.SM_OUTDOOR, new CallFreshBtn(DownLoadSceenOutdoor));    
        mSpaceObject.Add(SpaceMode.SM_SWIMMINGPOOL, new CallFreshBtn(DownLoadSceenSwimming)); 
        mSpaceObject.Add(SpaceMode.SM_SUBWAY, new CallFreshBtn(DownLoadSceenSubway)); 
        mSpaceObject.Add(SpaceMode.SM_GALLEY, new CallFreshBtn(DownLoadSceenGallery)); 
        mSpaceObject.Add(SpaceMode.SM_CHURCH, new CallFreshBtn(DownLoadSceenChurch)); 
    }
    //加载泳池影院
    public void DownLoadSceenSwimming()
    {
        // Each loader acts only on a space whose name contains the expected word: HomeTheater for
        // the indoor loaders, Outdoor for the outdoor one. It registers the SpaceLow and
        // ReflectLight renderers under its resource key, then starts DownLoad by name with that
        // key.
        if (gameObject.name.Contains("HomeTheater"))
        {
            m_HomeCinema = transform.FindChild("SpaceLow").GetComponent<MeshRenderer>();
            AddhashTable(AutoResourceDefine.SwimmingPoolCinema, m_HomeCinema);
            m_HomeReflect = transform.FindChild("ReflectLight").GetComponent<MeshRenderer>();
            AddhashTable(AutoResourceDefine.SwimmingPoolCinema, m_HomeReflect);

            StartCoroutine("DownLoad", AutoResourceDefine.SwimmingPoolCinema);
        }
    }
    //加载画廊影院
    public void DownLoadSceenGallery()
    {
        if (gameObject.name.Contains("HomeTheater"))
        {
            m_HomeCinema = transform.FindChild("SpaceLow").GetComponent<MeshRenderer>();
            AddhashTable(AutoResourceDefine.GalleryCinema, m_HomeCinema);
            m_HomeReflect = transform.FindChild("ReflectLight").GetComponent<MeshRenderer>();
            AddhashTable(AutoResourceDefine.GalleryCinema, m_HomeReflect);

            StartCoroutine("DownLoad", AutoResourceDefine.GalleryCinema);
        }
    }

    //加载电影院
    public void DownLoadSceenChurch()
    {
        if (gameObject.name.Contains("HomeTheater"))
        {
            m_HomeCinema = transform.FindChild("SpaceLow").GetComponent<MeshRenderer>();
            AddhashTable(AutoResourceDefine.ChurchCinema, m_HomeCinema);
            m_HomeReflect = transform.FindChild("ReflectLight").GetComponent<MeshRenderer>();
            AddhashTable(AutoResourceDefine.ChurchCinema, m_HomeReflect);

            StartCoroutine("DownLoad", AutoResourceDefine.ChurchCinema);
        }
    }

    //加载地铁影院
    public void DownLoadSceenSubway()
    {
        if (gameObject.name.Contains("HomeTheater"))
        {
            m_HomeCinema = transform.FindChild("SpaceLow").GetComponent<MeshRenderer>();
            AddhashTable(AutoResourceDefine.SubWeyCinema, m_HomeCinema);
            m_HomeReflect = transform.FindChild("ReflectLight").GetComponent<MeshRenderer>();
            AddhashTable(AutoResourceDefine.SubWeyCinema, m_HomeReflect);

            StartCoroutine("DownLoad", AutoResourceDefine.SubWeyCinema);
        }
    }

    public void DownLoadSceenHome()
    {
        if (gameObject.name.Contains("HomeTheater"))
        {
            m_HomeCinema = transform.FindChild("SpaceLow").GetComponent<MeshRenderer>();
            AddhashTable(AutoResourceDefine.HomeTheaterScene, m_HomeCinema);
            m_HomeReflect = transform.FindChild("ReflectLight").GetComponent<MeshRenderer>();
            AddhashTable(AutoResourceDefine.HomeTheaterScene, m_HomeReflect);

            StartCoroutine("DownLoad", AutoResourceDefine.HomeTheaterScene);
        }
    }

    public void DownLoadSceenOutdoor()
    {
        if (gameObject.name.Contains("Outdoor"))
        {
            m_OutdoorCinema = transform.FindChild("SpaceLow").GetComponent<MeshRenderer>();
            AddhashTable(AutoResourceDefine.CarTheaterScene, m_OutdoorCinema);
            m_OutdoorReflect = transform.FindChild("ReflectLight").GetComponent<MeshRenderer>();
            AddhashTable(AutoResourceDefine.CarTheaterScene, m_OutdoorReflect);

            StartCoroutine("DownLoad", AutoResourceDefine.CarTheaterScene);
        }
    }



    /// <summary>
    /// 反射存储预留接口
    /// </summary>
    public void AddhashTable(ResourceManage.NormalResource mNr, Object mComponent)
    {
        if (mHt != null)
        {
            // The first renderer for a key creates its list; later renderers are added to the
            // existing list.
            if (!mHt.ContainsKey(mNr))
            {
                List<Object> objectVec_ = new List<Object>();
                objectVec_.Add(mComponent);
                mHt.Add(mNr, objectVec_);
            }
            else
            {
                List<Object> objectVec = (List<Object>)mHt[mNr];
                if (objectVec != null)
                {
                    objectVec.Add(mComponent);
                }
            }
        }
    }

    //协程调用
    private IEnumerator DownLoad(ResourceManage.NormalResource mr)
    {
        // Runs the resource manager's load enumerator inside this coroutine and reads its final
        // Current as the LoadResult.
        IEnumerator loadRequest = Singleton<VRResourceManager>.Instance.LoadAsync(mr);
        yield return loadRequest;
        ResourceManage.LoadResult result = loadRequest.Current as ResourceManage.LoadResult;
        // Only renderers registered under this exact key get the material. Null entries are
        // skipped, and through UnityEngine.Object's equality that includes destroyed objects.
        if (mHt.ContainsKey(mr))
        {
            Material loadermaterial = result.result as Material;
            List<Object> spdVec = (List<Object>)mHt[mr];
            for (int i = 0; i < spdVec.Count; i++)
            {
                if (null != spdVec[i])
                {
                    (spdVec[i] as MeshRenderer).material = loadermaterial;
                }
            }
        }
    }
    #endregion

    #region UI相关

    public void SetUI(GameObject ui)
    {

    }
    #endregion
    public void ResetUI()
    {
    }

    //设置正确的场景旋转适应当前屏幕状态.
    public void RetSetScreen()
    {
        // Acts only while the screen is locked. After one second it applies the rotation that
        // RotateScreen last stored.
        if (Singleton_Des<CinemaPlayer>.Instance.IsLockScreen)
        {
            StartCoroutine(RotateStateUI());
        }


    }

    private IEnumerator RotateStateUI()
    {
        yield return new WaitForSeconds(1f);
        transform.localRotation = Quaternion.Euler(mrot);
    }

    /// <summary>
    /// 加载后初始化配置场景.
    /// </summary>
    public void SetupScreen()
    {
        // Records this object as the player's space UI and activates the screens for spaceMode
        // before ActiveScreen picks the screen.
        Singleton_Des<CinemaPlayer>.Instance.SpaceUI = gameObject;
        MovieScreenMgr.SetActiveSpace(spaceMode);
        StartCoroutine(ActiveScreen());
    }

    private IEnumerator ActiveScreen()
    {
        // Waits until the end of the current frame, then chooses the screen for the current format
        // mode and rebinds the player to it.
        yield return new WaitForEndOfFrame();
        MovieScreenMgr.SetActiveScreen(SynSingleton<MovieMgr>.getSingleton().CurrentPlaySetting.CurrentFormatMode);
        Singleton_Des<CinemaPlayer>.Instance.RebindScreen();
    }

    private void OnDestroy()
    {
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.LOCKSCRRE, new System.Action<object>(HandleLockScreen));
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.UNLOCKSCRRE, new System.Action<object>(HandleUnLockScreen));
        NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.ROTATESCREEN, new System.Action<object>(RotateScreen));
    }


    private void RotateScreen(object msg)
    {
        // Only spaces whose name contains Default rotate. Example: msg 90 gives this object Z 90
        // and its Skybox child local Z -90, so the two Z rotations cancel for the skybox.
        if (transform.name.Contains("Default"))
        {
            // msg must be a boxed int; unboxing any other type throws InvalidCastException.
            int num = (int)msg;
            mrot = new Vector3(0, 0, num);
            transform.eulerAngles = mrot;
            if (transform.FindChild("Skybox"))
            {
                transform.FindChild("Skybox").localRotation = Quaternion.Euler(new Vector3(0, 0, -num));
            }
        }
    }

    public void HandleLockScreen(object msg)
    {
        // Inactive spaces ignore the notification, since Unity cannot start coroutines on an
        // inactive object.
        if (!gameObject.activeSelf)
        {
            return;
        }
        if (theFirstMesh != null)
        {
            // Sets alpha to 0, then SliderAlpha with "10" moves it from 1 toward 0 over two
            // seconds.
            theFirstMesh.material.SetFloat("_Alpha", 0f);
            StartCoroutine("SliderAlpha", "10");
            // These checks run in order and each one sets mpos.y, so a name that matches several
            // keeps the last match. Example: a name with both IMAX and HomeTheater ends at -0.75.
            // A name that matches none keeps the previous mpos.y.
            if (transform.name.Contains("IMAX"))
            {
                transform.localPosition = new Vector3(0, -3, 0);
                mpos.y = -3.13f;
            }
            if (transform.name.Contains("Outdoor"))
            {
                transform.localPosition = new Vector3(-0.4f, -1.3f, 0f);
                mpos.y = -1.3f;
            }
            if (transform.name.Contains("HomeTheater"))
            {
                mpos.y = -0.75f;
            }

            // Parenting to the main camera makes the space move with the camera; mpos becomes its
            // local offset. RotateState sets rotation and scale 0.03 s later.
            transform.parent = VrInterface.GetMainCamera().transform ;
            transform.localPosition = mpos;
            StartCoroutine(RotateState());
            Singleton_Des<CinemaPlayer>.Instance.IsLockScreen = true;

        }
    }

    private IEnumerator RotateState()
    {
        yield return new WaitForSeconds(0.03f);
        transform.localRotation = Quaternion.Euler(mrot);
        transform.localScale = Vector3.one;
    }
    private IEnumerator SliderAlpha(string ab)
    {
        // The two characters of ab are the start and target alpha digits: "10" fades from 1 to 0
        // and "01" from 0 to 1. Each step moves deltaTime*5 of the remaining distance, about every
        // 0.01 s for two seconds. The target is then set exactly, because Lerp only approaches it.
        float alphaTmp = float.Parse(ab.Substring(0,1));
        float balphaTmp = float.Parse(ab.Substring(1, 1));
        float TimeDeltf = Time.time;
        while (Time.time - TimeDeltf < 2)
        {
            alphaTmp = Mathf.Lerp(alphaTmp, balphaTmp, Time.deltaTime * 5);
            theFirstMesh.material.SetFloat("_Alpha", alphaTmp);
            yield return new WaitForSeconds(0.01f);
        }
        theFirstMesh.material.SetFloat("_Alpha", balphaTmp);
        yield return null;
    }
    public void HandleUnLockScreen(object msg)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        if (theFirstMesh != null)
        {
            // Reverses the lock: alpha fades from 0 to 1, and the space leaves the camera and goes
            // back under the player's space with y offset 0.
            StartCoroutine("SliderAlpha", "01");
            if (transform.name.Contains("IMAX") || transform.name.Contains("Outdoor"))
            {
                transform.localPosition = Vector3.zero;
            }

            if (null != UICenterGame)
            {
                UICenterGame.enabled = false;
            }
            if (null != UICinemaTrack)
            {
                UICinemaTrack.SetIsAllowTrack(false);
                UICinemaTrack.enabled = false;
            }
            transform.parent = Singleton_Des<CinemaPlayer>.Instance.space.transform;
            mpos.y = 0f;
            transform.localPosition = mpos;
            StartCoroutine(RotateState());
            Singleton_Des<CinemaPlayer>.Instance.IsLockScreen = false;
        }
    }
}
