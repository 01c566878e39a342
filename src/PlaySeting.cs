/*
 * Holds the settings for one playback: source, space and format modes, quality key, progress,
 * per-quality URLs and mesh modes, episode and playlist data. The constructor applies the defaults
 * in Resetting. ResetEposideInfo clears only the per-episode part by replacing its dictionaries
 * and detail object. PayModel is a plain holder of paid-content data.
 */
using System.Collections.Generic;
using RallaLia.UI;
/// <summary>
/// 播放设置
/// </summary>
public class PlaySetting
{
    //播放来源
    public SourceMode CurrentSourceMode;
    //空间模式
    public SpaceMode CurrentSpaceMode;
    //Context对象
    public BaseContext Context;
    //码率
    public string CurrentQuality;
    //当前视频格式
    public FormatMode CurrentFormatMode;
    //进度
    public float CurrentProgress;
    //外界AppFlag
    public bool AppFlag;
    //History影片flag
    public bool HistoryFlag;
    public bool FromApp;
    public Dictionary<string, string> URLList;
    //视频映射模型 方便切换 比如上半球 切换球 需要通过设置网格模式进行切换
    public Dictionary<string, ModelMode> VideoMeshMode;
    public Dictionary<string, string> renderTypeList;
    //相邻视频的详情
    public AdajcentVideodetails AdajcentVideoDetails;
    //当前剧集
    public int CurrentEpisode;
    //播放列表
    public List<WData> VideoPlayList;
    //短片Info
    public DramaInfo mDramInfo;
    //付费内容
    public PayModel mPaymodel;
    //电影剧集长度
    public float movieLength;
    public PlaySetting()
    {
        Resetting();
    }

    //重置数据
    public void Resetting()
    {
        CurrentSourceMode = SourceMode.SM_OFFLINE;
        CurrentSpaceMode = SpaceMode.SM_Pano;
        // "ST" is the default key that CurrentCBMode and URL lookups use.
        CurrentQuality = "ST";
        CurrentFormatMode = FormatMode.FM_2D;
        FromApp = false;
        CurrentEpisode = 0;
        VideoPlayList = null;
        // Context, AppFlag, renderTypeList, mDramInfo and mPaymodel are not touched by a reset.
        ResetEposideInfo();
    }

    public void ResetEposideInfo()
    {
        movieLength = 0;
        // Fresh dictionaries are created, so code holding the old ones keeps their old contents.
        URLList = new Dictionary<string, string>();
        CurrentProgress = 0;
        HistoryFlag = false;
        AdajcentVideoDetails = new AdajcentVideodetails();

        VideoMeshMode = new Dictionary<string, ModelMode>();
        ClearURLS();
    }

    public ModelMode CurrentCBMode
    {
        get
        {
            // An empty map falls back to the sphere mesh; otherwise CurrentQuality must exist as a
            // key.
            if (VideoMeshMode.Count == 0)
            {
                return ModelMode.CM_SPHERE;
            }
            return VideoMeshMode[CurrentQuality];
        }
    }
    /// <summary>
    /// Every read writes the count to the Unity log.
    /// </summary>
    public int MovieURLCnt { get { int cnt = 0; cnt = URLList.Count; UnityEngine.Debug.Log("MovieURLCnt" + cnt); return cnt; } }
    public void ClearURLS()
    {
        URLList.Clear();
    }
}



public class PayModel
{ 
    public int freeTime;
    public int playTime;
    public List<PackageModel> contentPackageQueryDtos;
    //优惠券Model
    public CouponModelData couponDto;
}
