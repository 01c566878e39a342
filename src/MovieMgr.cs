using System.Collections.Generic;
using UnityEngine;
using LitJson;
using RallaLia.UI;
using RallaLia.Data;

/// <summary>
/// 影片管理: holds the current video and play setting and opens the movie scene.
/// </summary>
public class MovieMgr : SynSingleton<MovieMgr>
{
    //播放设置
    public PlaySetting CurrentPlaySetting;
    //当前视频和准心
    public UsageData CurrentUserData;

    /// <summary>
    /// Set when the account was kicked out; the host's remote commands are ignored meanwhile.
    /// </summary>
    public bool IsTickOut;
    /// <summary>
    /// The flag the host sends with APP_DESTROY about returning to the app.
    /// </summary>
    public bool ReturnAppType;
    public bool HttpDebug;

    //互动剧: 是否已选择分支, 分支提示时间(tipTime/10)
    public bool IsSelectInteract;
    public long mActiveTime;

    //统计用: 外部App传入的视频格式和内容类型
    public string videoFormat;
    public string contentType;

    public MovieMgr()
    {
        CurrentPlaySetting = new PlaySetting();
        CurrentUserData = new UsageData();
    }

    /// <summary>
    /// Plays a video the host app asked for: builds the current VideoDetail and PlaySetting from
    /// the MediaInfo and opens the movie scene. "LIVE" is a live source and "DRAMA" an interactive
    /// story that resumes from its dramaInfo; everything else is an Evsaza video.
    /// </summary>
    public void PlayVideoFromCallback(MediaInfo mediaInfo)
    {
        PlaySetting ps = CurrentPlaySetting;
        ps.Resetting();
        CurrentUserData.Resetting();

        VideoDetail vd = new VideoDetail();
        vd.Id = mediaInfo.sid;
        vd.Title = mediaInfo.title;
        vd.Tag = mediaInfo.videoTag;
        vd.VideoFrom = mediaInfo.movieSource.Equals("LIVE") ? VideoFrom.Live : VideoFrom.Evsaza;
        vd.IsInteractShow = mediaInfo.movieSource.Equals("DRAMA");
        vd.Chargeable = mediaInfo.isChargeable == 1;

        // One URL, render type and mesh mode per quality.
        ps.renderTypeList = new Dictionary<string, string>();
        for (int i = 0; i < mediaInfo.PathUrls.Count; i++)
        {
            PlayModelApp path = mediaInfo.PathUrls[i];
            VideoDetail.Media media = new VideoDetail.Media();
            media.BitType = path.Quality;
            media.Type = path.renderType;
            media.Format = path.renderType;
            media.Url = path.Url;
            vd.Medias.Add(media);
            ps.URLList[path.Quality] = path.Url;
            ps.renderTypeList[path.Quality] = path.renderType;
            MovieHelper.FillOtcFlag(path.Quality, path.renderType);
        }
        // The screens look the quality up in the mesh modes, so it must be one of the paths.
        ps.CurrentQuality = ps.URLList.ContainsKey(mediaInfo.movieQuality) ? mediaInfo.movieQuality : MovieHelper.GetUsableQuality();
        vd.Url = ps.URLList[ps.CurrentQuality];
        vd.playMediaIndex = vd.Medias.FindIndex(x => x.BitType == ps.CurrentQuality);

        // 付费: freeTime is the trial in seconds, the coupon price is in hundredths.
        ps.mPaymodel = mediaInfo.payModel == null ? null : JsonMapper.ToObject<PayModel>(mediaInfo.payModel);
        if (ps.mPaymodel != null)
        {
            vd.VedioTryTime = ps.mPaymodel.freeTime;
            if (ps.mPaymodel.couponDto != null)
            {
                vd.VedioPrice = float.Parse(ps.mPaymodel.couponDto.price);
            }
        }
        // Only a drama carries saved progress; otherwise guiRootManager starts the story afresh.
        ps.mDramInfo = vd.IsInteractShow ? JsonMapper.ToObject<DramaInfo>(mediaInfo.dramaInfo) : null;

        FormatMode fm;
        SpaceMode sm;
        MovieHelper.GetFormatMode(ps.renderTypeList[ps.CurrentQuality], vd.VideoFrom, out fm, out sm);
        ps.CurrentFormatMode = fm;
        ps.CurrentSpaceMode = sm;
        ps.CurrentSourceMode = vd.VideoFrom == VideoFrom.Live ? SourceMode.SM_LIVE : SourceMode.SM_OFFLINE;
        // progress is a fraction of the movie; a non-zero one is resumed like a history entry.
        ps.CurrentProgress = mediaInfo.progress;
        ps.HistoryFlag = mediaInfo.progress > 0;
        ps.FromApp = true;
        ps.AppFlag = true;

        CurrentUserData.CurrentVideoDetail = vd;
        CurrentUserData.CurrentVideoType = mediaInfo.videoType;
        videoFormat = mediaInfo.videoFormat;
        contentType = mediaInfo.contentType;

        Debug.Log("PlayVideoFromCallback " + vd.Title + " quality=" + ps.CurrentQuality + " " + fm + "/" + sm);
        ps.Context = ContextDefine.scene_movie;
        Singleton<ContextManager>.Instance.Show(ps.Context);
    }
}
