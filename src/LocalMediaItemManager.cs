/*
 * One tile in the local video grid. It shows a VideoBrief's title and thumbnail, shows a play
 * button and highlight on hover, and on click asks LocalMediaData for the item's detail and starts
 * playback. The click registers two observers on the shared LocalMedia notifier before calling
 * GetDetail, because GetDetail posts its result before returning. Each handler removes both
 * observers afterwards. The format and space mode come from markers in the title. Thumbnails come
 * from a PNG named after the item id under the persistent data folder, with default_texture as the
 * fallback.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using RallaLia.UI;

public class LocalMediaItemManager : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject selectedBg;
    public RawImage MediaAppImge;
    public MaskScrollText MediaAppName;
    public GameObject playBtn;
    public VideoBrief item;
	public GameObject default_texture;
    private string imgURl = string.Empty;
    public void OnItemClicked()
    {
        // Both observers must be in place before GetDetail runs, since it posts within the call.
        DataManager.Instance.LocalMedia.Notifiter.AddObsever(NotificationDefine.LOCALMEDIA_DETAIL_SUCCESS, OnReceiveLocalMediaDetail);
        DataManager.Instance.LocalMedia.Notifiter.AddObsever(NotificationDefine.LOCALMEDIA_DETAIL_FAILED, GetDetailFailed);

        DataManager.Instance.LocalMedia.GetDetail(item.Id);
    }
    void OnReceiveLocalMediaDetail(object x)
    {
        IVideoDetailContainer detailContainer = (IVideoDetailContainer)x;
        VideoDetail detail = detailContainer.GetDetail();
        // Marks the detail as coming from the local media window before it is handed to the
        // player.
        detail.ContainerStype = ShopWindowType.LocalMedia;

        Debug.Log("localPath==> " +detail.LocalPath);
       
        string name= detail.Title;
        // Titles containing "_F" play as FM_2D with SM_Pano in every branch, and the bundles are
        // not cleared first.
        if (name.Contains("_F"))
        {
            if (name.Contains("3DUD_F"))
            {
                MovieMgr.Instance.PlayMediaVideo(new string[] {"file://" + detail.LocalPath }, detail, SourceMode.SM_OFFLINE, 
                                                          ContextDefine.scene_movie, FormatMode.FM_2D, SpaceMode.SM_Pano, detail.Title);
            }
            else if (name.Contains("3DLR_F"))
            {
                MovieMgr.Instance.PlayMediaVideo(new string[] { "file://" + detail.LocalPath }, detail, SourceMode.SM_OFFLINE,
                                                          ContextDefine.scene_movie, FormatMode.FM_2D, SpaceMode.SM_Pano, detail.Title);
            }
            else
            {
                //否则正常播放
                MovieMgr.Instance.PlayMediaVideo(new string[] { "file://" + detail.LocalPath }, detail, SourceMode.SM_OFFLINE,
                                                          ContextDefine.scene_movie, FormatMode.FM_2D, SpaceMode.SM_Pano, detail.Title);
            }
        }
        else
        {
            // Other titles clear the scene-selection bundles and take their format from the title;
            // 3DUD is checked before 3DLR. Example: a title containing "3DLR" plays as FM_3DLR
            // with SM_DEFAULT.
            ContextDefine.page_MovieSceneSelection.ClearBundles();
            FormatMode formatMode;
            if (detail.Title.Contains("3DUD"))
            {
                formatMode = FormatMode.FM_3DUD;
            }
            else if (detail.Title.Contains("3DLR"))
            {
                formatMode = FormatMode.FM_3DLR;
            }
            else
            {
                formatMode = FormatMode.FM_2D;
            }
            MovieMgr.Instance.PlayMediaVideo(new string[] { "file://" + detail.LocalPath }, detail, SourceMode.SM_OFFLINE,
                                                                  ContextDefine.scene_movie, formatMode, SpaceMode.SM_DEFAULT, detail.Title);
        }
      
        // The brief is passed to the scene-selection page under the key "LocalBrief" before that
        // page is shown.
        ContextDefine.page_MovieSceneSelection.AddBundle("LocalBrief", item);
        ContextManager.Instance.Show(ContextDefine.page_MovieSceneSelection);
        Debug.Log("LocalMediaPath =="+detail.LocalPath);
        // The success post already cleared its observers (clearReceiver true); these removals also
        // drop the failure handler, which would otherwise linger.
        DataManager.Instance.LocalMedia.Notifiter.RemoveObsever(NotificationDefine.LOCALMEDIA_DETAIL_SUCCESS, OnReceiveLocalMediaDetail);
        DataManager.Instance.LocalMedia.Notifiter.RemoveObsever(NotificationDefine.LOCALMEDIA_DETAIL_FAILED, GetDetailFailed);
    }

    void GetDetailFailed(object x)
    {
        // Failure is posted with clearReceiver false, so these removals are what unregister both
        // handlers.
        Warn.UIWarnning.Show("数据加载失败", null, 3f);
        DataManager.Instance.LocalMedia.Notifiter.RemoveObsever(NotificationDefine.LOCALMEDIA_DETAIL_SUCCESS, OnReceiveLocalMediaDetail);
        DataManager.Instance.LocalMedia.Notifiter.RemoveObsever(NotificationDefine.LOCALMEDIA_DETAIL_FAILED, GetDetailFailed);
    }

    public void UpdateLocalVideo(VideoBrief item)
    {
        this.item = item;
        // Sets only the data and title; OnLoadThumbnail reads item.Id, so this must run first.
        MediaAppName.RealText= item.Title;
    }

    protected void LoadTexture(string url, float delay)
    {   
		// Starts an asynchronous load sized to this tile.
		imgURl = url;
        StartCoroutine(LoadImageTexture(url));       
    }

    /// <summary>
    /// 加载视频缩略图
    /// </summary>
    public void OnLoadThumbnail()
    {
        string CoverFolder = Path.Combine(RallaLia.VRApplication.PersistDataPath, "CoverFolder");
        // Example: item.Id "12" gives CoverFolder/LocalMedia12.png under PersistDataPath.
        string filePath = Path.Combine(CoverFolder, "LocalMedia"+item.Id+".png");
        if (File.Exists(filePath))
        {
			Debug.Log("OnLoadThumbnail, Item path"+filePath);
            StartCoroutine(LoadingThumbnail("file://" + filePath));
        }
        else
        {    
			Debug.Log("FilePath is null==>");
            // With no cover file, the texture is cleared and the placeholder object is shown
            // instead.
            MediaAppImge.texture = null;
			default_texture.SetActive(true);
        }
    }

    System.Collections.IEnumerator LoadingThumbnail(string path)
    {
		Debug.Log(path);
        WWW www = new WWW(path);
        yield return www;
        MediaAppImge.texture = www.texture;
		default_texture.SetActive(false);
        yield return new WaitForEndOfFrame();
    }

    protected System.Collections.IEnumerator LoadImageTexture(string url)
    {
		// The texture is requested at the tile's sizeDelta, truncated to integers, and is applied
		// only when the result reports done.
		TexureResult r = TextureManager.LoadAsync (url, (int)GetComponent<RectTransform> ().sizeDelta.x, (int)GetComponent<RectTransform> ().sizeDelta.y);
        yield return r;
        if (r.isDone)
        {   
			MediaAppImge.texture = r.texture;
			default_texture.SetActive(false);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Hover shows the play button and scrolls the title. selectedBg is optional and is checked
        // for null.
        playBtn.SetActive(true);
        MediaAppName.OnScroll();
        if(selectedBg != null)
        {
            selectedBg.SetActive(true);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        playBtn.SetActive(false);
        MediaAppName.OnStopScroll();
        if(selectedBg!= null)
        {
            selectedBg.SetActive(false);
        }
    }
}
