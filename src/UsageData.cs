/*
 * Playback-session model for the movie player. It holds per-episode log metrics, the neighbouring
 * episode details, a reticle controller that hides the reticle while an error is active, and
 * MovieHelper's static routines. MovieHelper decodes a format specifier into stereo and space
 * modes and picks a quality key. It builds the episode playlist from the container's list or from
 * completed downloads, then resolves the next and previous entries into VideoDetail objects on the
 * current PlaySetting. Most state lives on MovieMgr's singleton, and results arrive through
 * callbacks rather than return values.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Raw metrics for one episode. UsageData wraps a fresh instance on each ResetEposideInfo and
/// exposes every field through a property.
/// </summary>
public class MovieLogData
{
	public long bufferTrafferData;
	public long bufferTime;
	public float decodeFrameRate;
	public double totalStuckTime;
	public System.DateTime	startTime;
	public int errorCode;
	public double startPlayTime;
	public bool 	bMovieEnd;
}

/// <summary>
/// Next and previous playlist entries, filled asynchronously by GetAdjacentVideoDetail. A field
/// keeps its old value when no neighbour is found.
/// </summary>
public class AdajcentVideodetails
{
public VideoDetail nextVideodetail;
public VideoDetail prevVideodetail;
}

public class MovieResource
{
	/// <summary>
	/// Local test clip path under the project data folder.
	/// </summary>
	public static string EditorMovieURL = "file://" + Application.dataPath + "/Test/ed_1024_512kb.mp4";

	/// <summary>
	/// Loads the scene prefab for a space mode through VRResourceManager and casts it to
	/// GameObject. Modes not listed fall back to the same asset as SM_HOME.
	/// </summary>
	public static GameObject LoadSpace(SpaceMode spaceMode)
	{
		switch (spaceMode)
		{
		case SpaceMode.SM_HOME:
			return (GameObject)Singleton<VRResourceManager>.Instance.Load(RallaLia.AutoResourceDefine.HomeTheater);
		case SpaceMode.SM_OUTDOOR:
			return (GameObject)Singleton<VRResourceManager>.Instance.Load(RallaLia.AutoResourceDefine.Outdoor);
		case SpaceMode.SM_Pano:
			return (GameObject)Singleton<VRResourceManager>.Instance.Load(RallaLia.AutoResourceDefine.Pano);
		case SpaceMode.SM_SEMISPHERE:
			return (GameObject)Singleton<VRResourceManager>.Instance.Load(RallaLia.AutoResourceDefine.SemiPano);
		case SpaceMode.SM_DEFAULT:
			return (GameObject)Singleton<VRResourceManager>.Instance.Load(RallaLia.AutoResourceDefine.DefaultCinema);
			case SpaceMode.SM_IMAX:
			return (GameObject)Singleton<VRResourceManager>.Instance.Load(RallaLia.AutoResourceDefine.IMAX);
		default:
			return (GameObject)Singleton<VRResourceManager>.Instance.Load(RallaLia.AutoResourceDefine.HomeTheater);
		}
	}
}

/// <summary>
/// Registers itself with MovieException's handler list on construction. It hides the VR reticle
/// while an error is reported and shows it again on ERROR_NONE. End must be called to unregister,
/// as UsageData.Resetting does before replacing it.
/// </summary>
public class RecticleController : IExceptionHandler
{
	int referenceCnt = 0;

	bool exceptionMode_ = false;
	public bool exceptionMode
	{
		get
		{
			return exceptionMode_;
		}
		set
		{
			exceptionMode_ = value;
		}
	}

	IExceptionHandler node = null;
	GameObject recticle = null;

	public RecticleController()
	{
		referenceCnt = 0;

		node = this;

		Init();
	}

	/// <summary>
	/// Stores the mode and shows the reticle only outside exception mode. A failure from the VR
	/// utility is logged and swallowed, so the stored mode still changes.
	/// </summary>
	void SetMode(bool exception)
	{

		exceptionMode = exception;
		try 
		{
			RallaLia.VRUtil.DisplayOrHideReticle(!exception);
		}
		catch(System.Exception e) {
			Debug.Log ("SetMode" + e);
		}
	}

	public void CloseRecticle()
	{
		RallaLia.VRUtil.DisplayOrHideReticle (false);
	}

	public void OpenRecticle()
	{
		RallaLia.VRUtil.DisplayOrHideReticle (true);
	}

	/// <summary>
	/// Reads the VR utility's live reticle state. This can differ from exceptionMode after a direct
	/// CloseRecticle or OpenRecticle call.
	/// </summary>
	public bool GetRecticleShow
	{
		get{
			return RallaLia.VRUtil.ReticleDisplayable ();
		}
	}

	/// <summary>
	/// Unregisters from MovieException and clears MovieHelper's static refresh callback, so later
	/// detail lookups stop invoking it.
	/// </summary>
	public void End()
	{
		SynSingleton<MovieException>.Instance.exceptionHandlers.Remove(this);
		MovieHelper.mCallFresh = null;
	}



	public void Init()
	{
		SynSingleton<MovieException>.Instance.exceptionHandlers.Add(this);
	}

	/// <summary>
	/// Any error other than ERROR_NONE enters exception mode and hides the reticle. ERROR_NONE
	/// leaves that mode and shows it.
	/// </summary>
	public void SetExceptionMode(global::ErrorInfo error)
	{
		if(error == ErrorInfo.ERROR_NONE)
		{
			exceptionMode = false;

			SetMode(exceptionMode);
		}
		else
		{
			exceptionMode = true;

			SetMode(exceptionMode);
		}
	}
}

/// <summary>
/// Static helpers shared across the player. The callback fields cache each method-group delegate on
/// first use, so repeated requests for a container type reuse one instance.
/// </summary>
public class MovieHelper
{

	public delegate void CallFreshBtn ();
	/// <summary>
	/// Fired whenever a neighbour or cache detail is filled. HasPreviousVideo and HasNextVideo set
	/// it, and RecticleController.End clears it.
	/// </summary>
	public static CallFreshBtn mCallFresh;
	/// <summary>
	/// Only the parameterless GetCacheMedia loads this list. GetCacheMedia(string) reads it, so the
	/// list must be loaded first.
	/// </summary>
	static List<WData> DownLoadList;

	static VideoDetail TmpVideo;

	static DownloadData	TmpDownLoad;

	static System.Action<WData> arrangeDetailCallback ;
	static System.Action<WData> filmDetailCallback ;
	static System.Action<WData> liveDetailCallback ;
	static System.Action<WData> teleplayDetailCallback ;
	static System.Action<WData> recommendDetailCallback ;
	static System.Action<WData> localListCallback ;
	static System.Action<ContentPage> contentPackageCallback ;

	/// <summary>
	/// Decodes a format specifier such as "360_3D_UD" into a stereo format and a space mode.
	/// Matching is a case-insensitive substring search in a fixed order, and the first hit wins.
	/// For example, "PLANE_3D_LR" gives FM_3DLR plus the saved plane space mode.
	/// </summary>
	public static void GetFormatMode(string specifier,VideoFrom videoFrom,out FormatMode fm,out SpaceMode sm)
	{
		// With no specifier the result defaults to a 2D panorama. Wasu and Tv sources use the
		// saved space mode instead, and other sources keep the defaults.
		if (string.IsNullOrEmpty(specifier))
		{
			fm = FormatMode.FM_2D;
			sm = SpaceMode.SM_Pano;
			if (videoFrom == VideoFrom.Lewo || videoFrom == VideoFrom.Live)
			{
				fm = FormatMode.FM_2D;
				sm = SpaceMode.SM_Pano;

			}
			else if (videoFrom == VideoFrom.Wasu || videoFrom == VideoFrom.Tv)
			{
				fm = FormatMode.FM_2D;
				int spaceMode = 3;
				if(PlayerPrefs.HasKey("SpaceMode")){
					spaceMode = PlayerPrefs.GetInt("SpaceMode",3);
				}
				// Saved values 3 to 9 are cast directly to SpaceMode, and any other value, such as
				// 12, becomes SM_IMAX. With no saved key the value 3 is used.
				if(spaceMode >= 3 && spaceMode <= 9 ){
					sm = (SpaceMode)spaceMode;
				}else{
					sm = SpaceMode.SM_IMAX;
				}
			}
			return;
		}
		
		specifier = specifier.ToUpper ();
		// 3D_LF is accepted as a side-by-side marker; GetFormatDescription emits it for non-plane
		// spaces.
		if (specifier.Contains ("3D_LR") || specifier.Contains ("3D_LF"))
		{
			fm = FormatMode.FM_3DLR;
		}
		else if (specifier.Contains ("3D_UD"))
		{
			fm = FormatMode.FM_3DUD;
		}
		else if (specifier.Contains ("_2D"))
		{
			fm = FormatMode.FM_2D;
		}
		else if(specifier.Contains ("OCT_3D")){
			fm = FormatMode.FM_3DLR;
			 Debug.LogError("fm 3dLR");
		}else{
			fm = FormatMode.FM_2D;
		}
		
		// A PLANE_ specifier returns early with the saved space mode, ignoring any 360_ or 180_
		// marker elsewhere in the string.
		if (specifier.Contains ("PLANE_"))
		{
			int spaceMode = 3;
			if(PlayerPrefs.HasKey("SpaceMode")){
				spaceMode = PlayerPrefs.GetInt("SpaceMode",3);
			}
			if(spaceMode >= 3 && spaceMode <= 9 ){
				sm = (SpaceMode)spaceMode;
			}else{
				sm = SpaceMode.SM_IMAX;
			}
			return;
		}
		else if (specifier.Contains ("360_"))
		{
			sm = SpaceMode.SM_Pano;
		}
		else if (specifier.Contains ("180_"))
		{
			sm = SpaceMode.SM_SEMISPHERE;
		}else if(specifier.Contains ("OTC_3D") || specifier.Contains ("OCT_3D"))
		{
			sm = SpaceMode.SM_Pano;
		}
		else 
		{
			sm = SpaceMode.SM_DEFAULT;
		}
	}

	/// <summary>
	/// Builds a specifier from the two modes: a space prefix plus the format. For example, SM_IMAX
	/// with FM_3DLR gives "PLANE_3D_LR", and SM_Pano with FM_3DLR gives "360_3D_LF". Space modes
	/// not listed add no prefix.
	/// </summary>
	public static string GetFormatDescription(FormatMode formatMode,SpaceMode spaceMode)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		switch (spaceMode)
		{
		case SpaceMode.SM_DEFAULT:
		case SpaceMode.SM_IMAX:
		case SpaceMode.SM_HOME:
		case SpaceMode.SM_OUTDOOR:
			sb.Append("PLANE_");
			break;
		case SpaceMode.SM_SEMISPHERE:
			sb.Append("180_");
			break;
		case SpaceMode.SM_Pano:
			sb.Append("360_");
			break;
		}
		switch (formatMode)
		{
		case FormatMode.FM_2D:
			sb.Append("2D");
			break;
		case FormatMode.FM_3DLR:
			// The whole builder text is compared with "PLANE_". A missing prefix therefore also
			// takes the 3D_LF branch.
			if (sb.ToString () == "PLANE_") 
			{
				sb.Append ("3D_LR");
			} 
			else 
			{
				sb.Append ("3D_LF");
			}
			break;
		case FormatMode.FM_3DUD:
			sb.Append("3D_UD");
			break;
		}
		return sb.ToString ();
	}

	/// <summary>
	/// Records, per quality key, whether the video uses an octahedron mesh. It does a
	/// case-sensitive search for "oct" in the description and otherwise sets a sphere mesh.
	/// </summary>
	public static void FillOtcFlag(string qualityMode, string videoDesc)
	{
		if (!string.IsNullOrEmpty (videoDesc) && videoDesc.IndexOf ("oct") > -1) 
		{
			SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.VideoMeshMode [qualityMode] = ModelMode.CM_OCTAHEDRON;
		} else 
		{
			SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.VideoMeshMode [qualityMode] = ModelMode.CM_SPHERE;
		}
	}

	/// <summary>
	/// Reads the mesh mode that FillOtcFlag recorded. A quality key that was never filled logs an
	/// error and returns false.
	/// </summary>
	public static bool ShouldUseOtc(string qualityMode)
	{
		Debug.Log ("qualityMode0 =" + qualityMode);
		if(SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.VideoMeshMode.ContainsKey(qualityMode))
		{
			Debug.Log ("qualityMode =" + qualityMode);
			Debug.Log ("qualityMode2 =" +SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.VideoMeshMode[qualityMode]);
			return SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.VideoMeshMode [qualityMode] == ModelMode.CM_OCTAHEDRON?true:false;
		}else{
			Debug.LogError("ShouldUseOtcerror occur");
			return false;
		}
	}

	/// <summary>
	/// Prefers the keys ST, SDA, TDA and TDB, in that order. Otherwise it returns the last
	/// non-empty key in enumeration order, or "ST" when there is none.
	/// </summary>
	public static string GetUsableQuality()
	{
		if(SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.URLList.ContainsKey("ST"))
			return "ST";
		if(SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.URLList.ContainsKey("SDA"))
			return "SDA";
		if(SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.URLList.ContainsKey("TDA"))
			return "TDA";
		if(SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.URLList.ContainsKey("TDB"))
			return "TDB";
		
		List<string> list = new List<string>(SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.URLList.Keys);
		for(int i = list.Count - 1; i >= 0; i--)
		{
			if(!string.IsNullOrEmpty(list[i]))
				return list[i];
		}
		return "ST";
		
	}

	/// <summary>
	/// Makes sure a playlist exists before resolving neighbours, and interactive shows skip all of
	/// this. A list with one entry or none is rebuilt from the container type. Most types request
	/// the container's list and finish in GetDetailCB, while a longer list goes straight to
	/// GetAdjacentVideoDetail.
	/// </summary>
	public static void FillVideoDetails()
	{
		UsageData ud = SynSingleton<MovieMgr>.Instance.CurrentUserData;

		if (ud.CurrentVideoDetail != null && ud.CurrentVideoDetail.IsInteractShow)
		{
			return;
		}

		PlaySetting ps = SynSingleton<MovieMgr>.Instance.CurrentPlaySetting;
		if (ps.VideoPlayList == null || ps.VideoPlayList.Count <= 1)//没有播放列表信息时
		{
			if (ud.CurrentVideoDetail == null)
			{
				return;
			}
			// GetCacheMedia appends to this empty list. For the asynchronous cases, GetDetailCB
			// later replaces it.
			ps.VideoPlayList = new List<WData>();
			switch (ud.CurrentVideoDetail.ContainerStype)
			{
			case ShopWindowType.Arrange:
			case ShopWindowType.BrandZone:
                    ShopWindowModel.Instance.GetArrangeDetail(ud.CurrentVideoDetail.ContainerCode, (arrangeDetailCallback == null ? (arrangeDetailCallback = GetDetailCB) : arrangeDetailCallback));
				break;
			case ShopWindowType.Film:
                    ShopWindowModel.Instance.GetFilmDetail(ud.CurrentVideoDetail.ContainerCode, (filmDetailCallback == null ? (filmDetailCallback = GetDetailCB) : filmDetailCallback));
				break;
			case ShopWindowType.LiveRadio:
                    ShopWindowModel.Instance.GetLiveDetail(ud.CurrentVideoDetail.ContainerCode, (liveDetailCallback == null ? (liveDetailCallback = GetDetailCB) : liveDetailCallback));
				break;
			case ShopWindowType.Teleplay:
                    ShopWindowModel.Instance.GetTVPlayDetail(ud.CurrentVideoDetail.ContainerCode,(teleplayDetailCallback == null ? (teleplayDetailCallback = GetDetailCB) : teleplayDetailCallback));
				break;
			case ShopWindowType.Recommendpage://轮播推荐
				ShopWindowModel.Instance.GetRecommendDataWithOutLayout(ud.CurrentVideoDetail.ContainerCode,(recommendDetailCallback == null ? (recommendDetailCallback = GetDetailCB) : recommendDetailCallback));
				break;
			case ShopWindowType.LocalMedia:
				    ShopWindowModel.Instance.GetLocalWDataList((localListCallback == null ? (localListCallback = GetDetailCB) : localListCallback));
				break;
			case ShopWindowType.CacheMedia:
				    // Cache media fills the list synchronously, but neighbours are not resolved on
				    // this path.
				    GetCacheMedia();
				break;
			case ShopWindowType.ContentPackage:
			case ShopWindowType.SingleBuyContentPackage:
				    ShopWindowModel.Instance.GetContentPackageDetail(ud.CurrentVideoDetail.ContainerCode,(contentPackageCallback == null ? (contentPackageCallback = GetDetailCB) : contentPackageCallback));
				break;
			// Other container types leave the list empty and start no lookup.
			default:
				break;
			}
		}
		else
		{
			GetAdjacentVideoDetail();
		}
	}

	/// <summary>
	/// Copies completed downloads into the playlist as CacheMedia entries and skips unfinished
	/// ones. The download code serves as both code and link value, so GetCurrentEposide can match
	/// it against the video Id.
	/// </summary>
	static void GetCacheMedia()
	{
		DownLoadList = DownLoadManager.Instance.GetDownloadingList().ListData;
		DownloadData mdt;
		for (int i = 0; i < DownLoadList.Count; i++)
		{
			
			mdt = DownLoadList[i] as DownloadData;
			if (mdt != null && mdt.DType == DownloadStatu.Complete)
			{
				ShopWindowData swd = new ShopWindowData();
				swd.stype = ShopWindowType.CacheMedia;
                Debug.LogError("mdt.Code = " + mdt.Code);
				swd.code = mdt.Code;
					swd.playUrl = mdt.PlayUrl;
                swd.linkArrangeValue = mdt.Code;
				SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.VideoPlayList.Add(swd);
			}
		}
	}

	/// <summary>
	/// Shared completion handler for every container request. The returned list becomes the
	/// playlist, and neighbours are resolved from it.
	/// </summary>
	static void GetDetailCB(WData data)
	{
		SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.VideoPlayList = data.ListData;
		
		GetAdjacentVideoDetail(); 
	}

	/// <summary>
	/// Finds the current video's playlist index. Each entry's link value is compared with the
	/// video's container link value, or with its Id for cache media. No match or no playlist gives
	/// 0, so an unknown video counts as the first entry.
	/// </summary>
	static int GetCurrentEposide()
	{
		PlaySetting ps = SynSingleton<MovieMgr>.Instance.CurrentPlaySetting;
		
		if (ps.VideoPlayList != null)
		{
			if (SynSingleton<MovieMgr>.Instance.CurrentUserData.CurrentVideoDetail.ContainerStype != ShopWindowType.CacheMedia)
			{
				for (int i = 0; i < ps.VideoPlayList.Count; i++)
				{
					ShopWindowData swData = (ShopWindowData)ps.VideoPlayList[i];
					if (swData.linkArrangeValue == SynSingleton<MovieMgr>.Instance.CurrentUserData.CurrentVideoDetail.linkValueInContainer)
					{
						return i;
					}
				}
			}else{
				for (int i = 0; i < ps.VideoPlayList.Count; i++)
				{
					ShopWindowData swData = (ShopWindowData)ps.VideoPlayList[i];
					if (swData.linkArrangeValue == SynSingleton<MovieMgr>.Instance.CurrentUserData.CurrentVideoDetail.Id )
					{
						return i;
					}
				}
			}
			
		}
		
		return 0;
	}

	/// <summary>
	/// Refreshes CurrentEpisode, then asks MovieMgr for the previous index. If the playlist is
	/// missing or the index fails the range check, it calls FillVideoDetails and returns false.
	/// Otherwise it stores the refresh callback and starts resolving both neighbours, returning
	/// true before they arrive.
	/// </summary>
	public static bool HasPreviousVideo(CallFreshBtn FreshBtn = null)
	{
		PlaySetting ps = SynSingleton<MovieMgr>.Instance.CurrentPlaySetting;
		ps.CurrentEpisode = GetCurrentEposide();
		int i = ps.CurrentEpisode - 1;
		
		if (ps.VideoPlayList != null)
		{
			i = SynSingleton<MovieMgr>.Instance.CheckPreMovie();
		}
		
		if (ps.VideoPlayList == null || i < 0 || i > ps.VideoPlayList.Count)
		{
			FillVideoDetails();
			return false;
		}
		
		mCallFresh = FreshBtn;
		GetAdjacentVideoDetail();
		
		return true;
	}
	
	/// <summary>
	/// Works like HasPreviousVideo for the next index. An index past the end triggers
	/// FillVideoDetails, while -1 returns false without refilling.
	/// </summary>
	public static bool HasNextVideo(CallFreshBtn FreshBtn = null)
	{
		PlaySetting ps = SynSingleton<MovieMgr>.Instance.CurrentPlaySetting;
		ps.CurrentEpisode = GetCurrentEposide();
		int i = ps.CurrentEpisode + 1;
		if (ps.VideoPlayList != null)
		{
			i = SynSingleton<MovieMgr>.Instance.CheckNextMovie();
		}
		if (ps.VideoPlayList == null || i >= ps.VideoPlayList.Count)
		{
			
			FillVideoDetails();
			return false;
		}
		if(i == -1)
		{
			return false;
		}
		mCallFresh = FreshBtn;
		GetAdjacentVideoDetail ();
		return true;
	}
	
	/// <summary>
	/// 获取WData的详细数据，组装成VideoDetail
	/// </summary>
	public static void GetVideoDetail(WData wd, UnityEngine.Events.UnityAction<VideoDetail> callBack)
	{
		ShopWindowData swData = wd as ShopWindowData;
        if(swData != null)
        {
            ShopWindowType sw = swData.stype;
		switch (sw)
		{
		case ShopWindowType.LocalMedia:
			ShopWindowModel.Instance.GetLocalDetail(swData.linkArrangeValue, (brief) =>
				{
					VideoDetail tmpVideo = brief.GetDetail();
					tmpVideo.ContainerStype = ShopWindowType.LocalMedia;
					if (callBack != null)
                    {
                        callBack.Invoke(tmpVideo);
                    }
                });
                break;
		case ShopWindowType.Film:
				ShopWindowModel.Instance.GetFilmDetail(swData.linkArrangeValue, (WData filmwd) =>
				{
					VideoDetail tmpVideo = (filmwd as FilmDetailData).GetDetail();
					if (tmpVideo != null)
					{
						// The container code, type and link value are copied from the playlist
						// entry. GetCurrentEposide later uses that link value to find this video's
						// index.
						tmpVideo.ContainerCode = swData.ContainerCode;
						tmpVideo.ContainerStype = swData.ContainerStype;
						tmpVideo.linkValueInContainer = swData.linkArrangeValue;
						if (callBack != null)
						{
							callBack.Invoke(tmpVideo);
						}
					}
				});
			break;
		case ShopWindowType.Arrange:
			break;
		case ShopWindowType.LiveRadio:
				ShopWindowModel.Instance.GetLiveDetail(swData.linkArrangeValue, (WData livewd) =>
				{
					VideoDetail tmpVideo = (livewd as LivePlayData).GetDetail();
					if (tmpVideo != null)
					{
						tmpVideo.ContainerCode = swData.ContainerCode;
						tmpVideo.ContainerStype = swData.ContainerStype;
						tmpVideo.linkValueInContainer = swData.linkArrangeValue;
						if (callBack != null)
						{
							callBack.Invoke(tmpVideo);
						}
					}
				});
			break;
		case ShopWindowType.Teleplay:
			break;
		case ShopWindowType.CacheMedia:
			// Relies on DownLoadList having been loaded by the parameterless GetCacheMedia.
			DownloadData detail = GetCacheMedia(swData.linkArrangeValue);
			VideoDetail tmpvd = new VideoDetail();
			FillCacheVideoData(detail ,ref tmpvd);
				if (callBack != null)
				{
					callBack.Invoke(tmpvd);
				}
			break;
		}
        }
    }

    /// <summary>
    /// Linear search by code. When nothing matches it returns the last entry examined, or null for
    /// an empty list.
    /// </summary>
    public static DownloadData GetCacheMedia(string code)
	{
		DownloadData mdt =null ;
		for (int i = 0; i < DownLoadList.Count; i++)
		{
			mdt = DownLoadList[i] as DownloadData;
			if (code == mdt.Code)
			{
				return mdt;
			}
		}
		return mdt;
	}

	/// <summary>
	/// Builds a VideoDetail from a download record with one Media entry holding its render and bit
	/// type. It assigns the detail to mAd and fires the refresh callback. A null record leaves mAd
	/// untouched. Later calls overwrite the static TmpVideo and TmpDownLoad fields.
	/// </summary>
	public static void FillCacheVideoData(WData mWD, ref VideoDetail mAd)
	{
		if (mWD != null)
		{
			TmpDownLoad = (DownloadData)mWD;
			TmpVideo = new VideoDetail();
			TmpVideo.Title = TmpDownLoad.Name;
			TmpVideo.Id = TmpDownLoad.Code;
			TmpVideo.ImgUrl = TmpDownLoad.PicUrl;
			TmpVideo.VideoFrom = VideoFrom.DownLoad;
			TmpVideo.LocalPath = TmpDownLoad.PlayUrl;
			TmpVideo.Size = TmpDownLoad.TotalSize.ToString();
			TmpVideo.ContainerStype = ShopWindowType.CacheMedia;
			TmpVideo.VideoFrom = VideoFrom.DownLoad;
            
			mAd = TmpVideo;
			TmpVideo.Medias = new List<VideoDetail.Media>();
			VideoDetail.Media m;
				m = new VideoDetail.Media();
			m.Type = TmpDownLoad.RenderType;
			m.BitType = TmpDownLoad.VideoType;
			TmpVideo.Medias.Add(m);

			// When this runs from GetAdjacentVideoDetail, the adjacent callback fires mCallFresh
			// again, so one cache neighbour refreshes twice.
			if (mCallFresh != null)
			{
				mCallFresh.Invoke();
			}
		}
	}
    
	/// <summary>
	/// Asks MovieMgr for the next and previous indices. Each index inside the playlist is resolved
	/// through GetVideoDetail into AdajcentVideoDetails, and the refresh callback fires as each
	/// arrives. VideoPlayList must be non-null here because its Count is read.
	/// </summary>
	public static void GetAdjacentVideoDetail()
	{
		PlaySetting ps = SynSingleton<MovieMgr>.Instance.CurrentPlaySetting;
		int i = ps.CurrentEpisode + 1;
		i = SynSingleton<MovieMgr>.Instance.CheckNextMovie();
		
		if (i >= 0 && i < ps.VideoPlayList.Count)
		{
			GetVideoDetail(ps.VideoPlayList[i], (vd) =>
				{
					ps.AdajcentVideoDetails.nextVideodetail = vd;
					if (mCallFresh != null)
					{
						mCallFresh.Invoke();
					}
				});
		}
		int i1 = ps.CurrentEpisode - 1;
		i1 = SynSingleton<MovieMgr>.Instance.CheckPreMovie();
		if (i1 >= 0 && i1 < ps.VideoPlayList.Count)
		{
			GetVideoDetail(ps.VideoPlayList[i1], (vd) =>
				{
					ps.AdajcentVideoDetails.prevVideodetail = vd;
					if (mCallFresh != null)
					{
						mCallFresh.Invoke();
					}
				});
		}
	}
}

/// <summary>
/// Snapshot of playback state, including the drama's current node and node track.
/// </summary>
public class SendAppData
{
	public string title;
	public string code;
	public int currentPosition;
	public string movieSource;
	public string currentQuality;

	public bool isDrama;
	public string currentNode;
	public bool returnAppType;
	public List<string> nodeTrack;
	public int playTime;
	public bool isKickOut;
}

/// <summary>
/// Per-session state for the current video. Metrics live in a private MovieLogData that
/// ResetEposideInfo replaces, so each metric property reads and writes the current episode's
/// record.
/// </summary>
public class UsageData
{
	/// <summary>
	/// 当前视频
	/// </summary>
	public VideoDetail CurrentVideoDetail;
	
	/// <summary>
	/// 指示是否开启准心
	/// </summary>
	public RecticleController recticle;

	public ErrorInfo errorInfo;

	private MovieLogData logData;

	public PlayerStatus CurrentPlayStatus;


	public string CurrentVideoType = string.Empty;

	public UsageData()
	{
		Resetting();
	}

	/// <summary>
	/// Each controller adds itself to MovieException's handler list, so the old one is ended before
	/// the new one is created. It also clears the video type and starts a fresh episode log.
	/// </summary>
	public void Resetting()
	{
		if (recticle != null)
		{
			recticle.End();
		}
		recticle = new RecticleController();

		CurrentVideoType = string.Empty;
		ResetEposideInfo();
	}

	public void ResetEposideInfo()
	{
		// The new record starts with every metric at zero or false, and its start time is the
		// current local time.
		logData = new MovieLogData();
		logData.startTime = System.DateTime.Now;
	}

	public long NetTraffic
	{
		get { return logData.bufferTrafferData; }
		set { logData.bufferTrafferData = value; }
	}

	public long bufferTime
	{
		get { return logData.bufferTime; }
		set { logData.bufferTime = value; }
	}
	
	public float decodeFrameRate
	{
		get { return logData.decodeFrameRate; }
		set { logData.decodeFrameRate = value; }
	}

	public double totalStuckTime
	{
		get { return logData.totalStuckTime; }
		set { logData.totalStuckTime = value; }
	}

	public double startPlayTime
	{
		get { return logData.startPlayTime; }
		set { logData.startPlayTime = value; }
	}

	/// <summary>
	/// Read-only, because only ResetEposideInfo sets the start time.
	/// </summary>
	public System.DateTime startTime
	{
		get { return logData.startTime; }
	}
	
	public int ErrorCode
	{
		get { return logData.errorCode; }
		set { logData.errorCode = value; }
	}
	public bool MovieEnd
	{
		get { return logData.bMovieEnd; }
		set { logData.bMovieEnd = value; }
	}
}
