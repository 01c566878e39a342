/*
 * Drives one tile in a grid of cinema scenes. InitData fills the tile from a SceneData: it picks
 * the SpaceMode from the displayed name and uses resourceCode to find the asset bundle the scene
 * needs. UpdateTag checks whether that bundle is cached to set the download state, and
 * HandleDownLoadState shows the matching prompt, progress or finished look. A click either enters
 * the scene, which stores the mode and refreshes the other tiles, or starts a DownLoad coroutine
 * whose progress arrives through UpdatePercent. Hover raises and enlarges the tile, and exit puts
 * it back in its grid slot.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Mivetix;
using RallaLia;
using RallaLia.AssetBundles;
using RallaLia.ResourceManage;

public class MovieSceneButtonEvent : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
{
    public SpaceMode space;
    public string resourceName;
    private string text;
    private HierarchyProperty script;
    private DownState mDownState;
    public Text TxtSceneName;
    private ulong DownLoadSize = 0;
    private bool mIsDownLoading = false;


    public string UrlPic;

    private GameObject ItemRoot;
    public GameObject CurrentUse;

    private SceneData mSceneData;

    //加载控制
    public GameObject LoadImageRoot;
    public Image LoadImagePercent;
    public Image LoadImageStop;
    public GameObject LoadTextRoot;
    public Text TxtLoadSize;
    public Text TxtLoadPercent;
    public Text TxtLoadState;

    public WebImage mPicImage;

    public RawImage mRawImage;
    /// <summary>
    /// Maps resourceCode values to bundle resources. A code missing from this map is treated as
    /// needing no download: UpdateTag leaves it finished and a click enters the scene directly.
    /// </summary>
    private Dictionary<string, NormalResource> DicNameScene = new Dictionary<string, NormalResource>();

    #region UI相关
    public GameObject shadowGame;


    /// <summary>
    /// Keys are displayed scene names from SceneData.name. InitData falls back to SM_HOME for any
    /// other name.
    /// </summary>
    private Dictionary<string, SpaceMode> mScenemap = new Dictionary<string, SpaceMode>();
    #endregion

    /// <summary>
    /// Holds the sibling index saved on pointer enter, so the tile can return to its grid slot. -1
    /// means the tile has not been hovered yet.
    /// </summary>
    private int primitiveIndex = -1;

    private void InitNameScene()
    {
        DicNameScene.Add("Home", AutoResourceDefine.HomeTheaterScene);
        DicNameScene.Add("Outside", AutoResourceDefine.CarTheaterScene);
        DicNameScene.Add("SwimmingPool", AutoResourceDefine.SwimmingPoolCinema);
        DicNameScene.Add("Gallery", AutoResourceDefine.GalleryCinema);
        DicNameScene.Add("SubWay", AutoResourceDefine.SubWeyCinema);
        DicNameScene.Add("Church", AutoResourceDefine.ChurchCinema);
    }

    private void InitSpaceModeScene()
    {
        mScenemap.Add("IMax影院", SpaceMode.SM_IMAX);
        mScenemap.Add("户外影院", SpaceMode.SM_OUTDOOR);
        mScenemap.Add("家庭影院", SpaceMode.SM_HOME);
        mScenemap.Add("教堂影院", SpaceMode.SM_CHURCH);
        mScenemap.Add("泳池影院", SpaceMode.SM_SWIMMINGPOOL);
        mScenemap.Add("画廊影院", SpaceMode.SM_GALLEY);
        mScenemap.Add("地铁影院", SpaceMode.SM_SUBWAY);
    }


    /// <summary>
    /// 填充当前场景的信息
    /// </summary>
    public void InitData(SceneData sceneData)
    {
        mSceneData = sceneData;
        TxtSceneName.text = sceneData.name;
        TxtLoadSize.text = sceneData.resourceSize + "M";

        if (mScenemap.ContainsKey(sceneData.name))
        {
            space = mScenemap[sceneData.name];
        }
        else
        {
            space = SpaceMode.SM_HOME;
        }
        LoadImageRoot.SetActive(true);
        LoadTextRoot.SetActive(true);
        mPicImage.ImageUrl = sceneData.sceneIconUrl;
        UrlPic = sceneData.sceneIconUrl;
        resourceName = sceneData.resourceCode;
        DownLoadSize = 0;
        // These two calls come after space and resourceName are assigned, because both of them
        // read those fields.
        UpdateText();
        UpdateTag();
    }

    private void UpdateTag()
    {
        if (mSceneData != null)
        {
            // The state defaults to finished. Only a known resource whose bundle is not cached,
            // outside IMAX, is marked for download, and its title then shows the size, e.g.
            // name(120M).
            mDownState = DownState.DownFinished;
            if (DicNameScene.ContainsKey(resourceName))
            {
                NormalResource mr = DicNameScene[resourceName];
                if (!AssetBundleManager.IsCached(mr.Path) && space != SpaceMode.SM_IMAX)
                {
                    mDownState = DownState.DownStart;
                    TxtSceneName.text = mSceneData.name + "(" + mSceneData.resourceSize + "M)";
                }
                else
                {
                    TxtSceneName.text = mSceneData.name;
                    mDownState = DownState.DownFinished;
                }
            }
            HandleDownLoadState();
        }
    }


    private void Awake()
    {
        // Awake fills both lookup maps, so InitData relies on Awake having run first. The item
        // panel starts hidden.
        ItemRoot = transform.FindChild("ItemRoot").gameObject;
        InitSpaceModeScene();
        mRawImage = gameObject.GetComponent<RawImage>();
        script = GetComponent<HierarchyProperty>();
        InitNameScene();
        ItemRoot.SetActive(false);
    }

    private void OnEnable()
    {
        // When the tile is re-enabled mid-download, it keeps its panel and redraws the download
        // display without calling UpdateTag. UpdateTag would reset the state to DownStart while
        // the bundle is still uncached.
        if (mDownState != DownState.Downing)//处于非正在下载
        {
            ItemRoot.SetActive(false);
        }
        else//正在下载这里是通过趁shield的生命周期正在下载 （如做了从全景看下载的视频重新推回到下载页.此时恢复下载状态）
        {
            ItemRoot.SetActive(true);
            HandleDownLoadState();
            return;
        }

        if (space != SpaceMode.SM_IMAX)
        {
            if (!string.IsNullOrEmpty(UrlPic))
            {
                mPicImage.ImageUrl = UrlPic;
            }
        }
        UpdateText();
        UpdateTag();

        // After a hover, the tile goes back to its saved slot and the grid layout is turned on
        // again.
        if (primitiveIndex != -1)
        {
            this.transform.SetSiblingIndex(primitiveIndex);
            SetParentLayoutGroup(true);
        }
    }

    #region UI相关
    public void UpdateText()
    {
        if (!string.IsNullOrEmpty(TxtSceneName.text))
        {
            // CurrentUse marks the tile whose space matches the mode now playing. The scale reset
            // undoes any hover or press enlargement. Nothing happens while the name text is empty.
            if (MovieMgr.getSingleton().CurrentPlaySetting.CurrentSpaceMode == space)
            {
                CurrentUse.SetActive(true);
            }
            else
            {
                CurrentUse.SetActive(false);
            }
            transform.localScale = Vector3.one;
        }
    }
    //加载的完成；加载更新、加载停止
    public void LoadFinished()
    {
        if (null != LoadImageRoot)
        {
            LoadImageRoot.SetActive(false);
            LoadTextRoot.SetActive(false);
            shadowGame.SetActive(false);

        }
    }

    /// <summary>
    /// 加载开始
    /// </summary>
    public void LoadStart()
    {
        if (null != LoadImageRoot)
        {
            LoadImageRoot.SetActive(true);
            LoadTextRoot.SetActive(true);
            // Shows the idle download prompt: a white stop icon with progress hidden. The size is
            // cleared so the next download estimates it again.
            LoadImageStop.color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
            LoadImagePercent.gameObject.SetActive(false);
            TxtLoadPercent.gameObject.SetActive(false);
            shadowGame.SetActive(true);
            TxtLoadState.text = "下载";
            DownLoadSize = 0;
            LoadTextRoot.SetActive(false);
        }
    }

    public void Loading()
    {
        if (null != LoadImageRoot)
        {
            LoadImageRoot.SetActive(true);
            LoadTextRoot.SetActive(true);
            // A tinted stop icon and visible progress mark an active download.
            LoadImageStop.color = new Color(110.0f / 255.0f, 210.0f / 255.0f, 226.0f / 255.0f, 255.0f / 255.0f);
            LoadImagePercent.gameObject.SetActive(true);
            TxtLoadPercent.gameObject.SetActive(true);
            shadowGame.SetActive(true);
            TxtLoadState.text = "下载中...";
            // Starts the download coroutine. Calling Loading again while that download runs only
            // refreshes the display.
            if (!mIsDownLoading)
            {
                mIsDownLoading = true;
                new Task(DownLoad(), false, true);
            }
            Debug.LogWarning("xiazai");
            LoadTextRoot.SetActive(false);
        }
    }

    public void FreshDowLoadPer(float per)
    {
        // Rounding to two places keeps the label short, e.g. 0.504 becomes 0.5 and shows as 50%.
        per = (float)Math.Round((double)per, 2);
        TxtLoadPercent.text = per * 100 + "%";
        LoadImagePercent.fillAmount = per;
    }
    #endregion

    /// <summary>
    /// 对当前情景的的下载状态进行处理
    /// </summary>
    public void HandleDownLoadState()
    {
        Debug.Log("mDownState==" + mDownState);
        // Downing is reached only from a click on an uncached tile in DownStart. DownFinished also
        // hides the shadow overlay.
        switch (mDownState)
        {
            case DownState.DownStart://资源缓存暂停
                LoadStart();
                break;
            case DownState.Downing://资源缓存开始
                Loading();
                break;
            case DownState.DownFinished://资源下载完成
                LoadFinished();
                break;
        }
    }

    public void ClickEnter()
    {
        //space枚举控制进入的影院类型
        MovieSceneSelectionPage._instance.SelectScene(space);
        // The chosen mode is saved as its integer value under the SpaceMode key. Then every tile
        // in the shared HierarchyProperty list refreshes its CurrentUse marker, so each listed
        // object must carry this component.
        PlayerPrefs.SetInt("SpaceMode", (int)space);
        List<HierarchyProperty> list = script.listData;
        for (int i = 0; i < list.Count; i++)
        {
            list[i].GetComponent<MovieSceneButtonEvent>().UpdateText();
        }
        mDownState = DownState.DownFinished;//赋值为完成状态
    }
    /// <summary>
    /// 点击事件响应
    /// </summary>
    /// <param name="data"></param>
    public void OnPointerClick(PointerEventData data)
    {
        // IMAX never downloads. Other spaces enter when their bundle is cached or is not in
        // DicNameScene. Otherwise a click in DownStart begins the download, and later clicks while
        // it runs do nothing.
        if (space == SpaceMode.SM_IMAX)
        {
            ClickEnter();
        }
        else
        {
            NormalResource mr = null;
            if (DicNameScene.ContainsKey(resourceName))
            {
                mr = DicNameScene[resourceName];
            }
            if (mr != null && !AssetBundleManager.IsCached(mr.Path))
            {
                if (mDownState == DownState.DownStart)
                {
                    mDownState = DownState.Downing;
                    HandleDownLoadState();
                }
            }
            else
            {
                ClickEnter();
            }
        }
    }

    /// <summary>
    /// 按下的状态
    /// </summary>
    /// <param name="data"></param>
    public void OnPointerDown(PointerEventData data)
    {
        mRawImage.color = new Color(150.0f / 255.0f, 150.0f / 255.0f, 150.0f / 255.0f);
        transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
    }

    /// <summary>
    /// 进入的状态
    /// </summary>
    /// <param name="data"></param>
    public void OnPointerEnter(PointerEventData data)
    {
        // The tile becomes the last sibling so it draws above its neighbours. The grid layout is
        // switched off so that this reordering does not move it out of its slot.
        primitiveIndex = this.transform.GetSiblingIndex();
        Debug.LogError("ddd  "+ primitiveIndex.ToString());
        this.transform.SetAsLastSibling();
        SetParentLayoutGroup(false);
        this.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        mRawImage.color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
        ItemRoot.SetActive(true);
    }

    private void SetParentLayoutGroup(bool isEnable)
    {
        // Only a GridLayoutGroup on the direct parent is toggled. Without one, the call does
        // nothing.
        LayoutGroup LayoutGroup = (LayoutGroup)transform.parent.GetComponent<GridLayoutGroup>();
        if (LayoutGroup != null)
        {
            LayoutGroup.enabled = isEnable;
        }
    }

    /// <summary>
    /// 离开的状态
    /// </summary>
    /// <param name="data"></param>
    public void OnPointerExit(PointerEventData data)
    {
        // Restores the slot saved in OnPointerEnter. The item panel stays open while a download
        // runs, so its progress stays visible.
        this.transform.SetSiblingIndex(primitiveIndex);
        SetParentLayoutGroup(true);
        mRawImage.color = new Color(150.0f / 255.0f, 150.0f / 255.0f, 150.0f / 255.0f);
        transform.localScale = Vector3.one;

        if (mDownState != DownState.Downing)
        {
            ItemRoot.SetActive(false);
        }
    }

    /// <summary>
    /// 处于下载状态之中
    /// </summary>
    /// <returns></returns>
    IEnumerator DownLoad()
    {
        NormalResource mr = null;
        if (DicNameScene.ContainsKey(resourceName))
        {
            mr = DicNameScene[resourceName];
        }
        if (mr != null)
        {
            // LoadAsync reports progress through UpdatePercent. When it completes, the flag is
            // cleared so a later Loading call can start a new download, and the tile switches to
            // its finished look.
            IEnumerator loadRequest = Singleton<VRResourceManager>.Instance.LoadAsync(mr, UpdatePercent);
            yield return loadRequest;
            mIsDownLoading = false;
            mDownState = DownState.DownFinished;
            HandleDownLoadState();
            DownLoadSize = 0;
        }
    }

    /// <summary>
    /// 下载资源时候的更新进度值操作
    /// </summary>
    /// <param name="per"></param>
    /// <param name="size"></param>
    public float UpdatePercent(float per, ulong size)
    {
        float closeDis = 0f;//时间最长的关闭对话框
        FreshDowLoadPer(per);//直接更新进度值ui

        // The total size is estimated once, from the first non-zero progress, e.g. size 30 at per
        // 0.25 gives 120. LoadStart and the end of a download reset it to zero.
        if (per != 0 && DownLoadSize == 0)
        {
            DownLoadSize = (ulong)(size / per);
            Debug.LogError("per = " + per + " size=" + size);
        }

        return closeDis;
    }
}
