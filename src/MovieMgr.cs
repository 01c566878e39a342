using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using RallaLia.UI;
using RallaLia.Data;
using Mivetix.Seldador;

/// <summary>
/// 影片管理: holds the current video and play setting, sets them up for each way of playing (the
/// launcher app, the catalog, local files, downloads, an interactive branch) and has the movie
/// scene's CinemaPlayer play them; it keeps the trial state and the times the analytics logs read.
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

    //试看: 是否试看, 试看时长(1/100秒, VedioTryTime*100), 试看剩余秒数(CinemaAllTipWindow)
    private bool isTrySee;
    public long SeeTime;
    public int mLivePlayTime;

    //统计用: 暂停是否写日志, 进度跳变累计(ms)
    public bool IsWritePauseLog;
    public int DelayBITime;
    //统计用: 请求播放/首帧的时刻, 直播缓冲开始时刻和累计缓冲(ms)
    public DateTime startTime_;
    public DateTime PanoStartTime;
    public DateTime bufferTime = DateTime.MinValue;
    public double LiveBufferTime;
    //统计用(互动剧): 一次观看的开始, 缓冲/暂停/切换分支的开始(MinValue = 没有), 这些时段的累计(ms)
    public bool IsInSameInteract;
    public DateTime Interact_StartTime;
    public DateTime Interact_StartBufferTime = DateTime.MinValue;
    public DateTime Interact_StartBufferTimePause = DateTime.MinValue;
    public DateTime Interact_StartBufferTimeSwitch = DateTime.MinValue;
    public double Interact_AddUpTime;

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

        // A chargeable video with a pay model plays its free time only.
        SetIsTrySee(vd.Chargeable && ps.mPaymodel != null);
        SeeTime = vd.VedioTryTime * 100;

        Debug.Log("PlayVideoFromCallback " + vd.Title + " quality=" + ps.CurrentQuality + " " + fm + "/" + sm);
        ps.Context = ContextDefine.scene_movie;
        StartPlay();
    }

    /// <summary>
    /// Plays a catalog video. A chargeable one that is not being tried out plays once the order
    /// service says it is bought; otherwise the buy prompt opens, whose 试看 plays it in trial.
    /// A resume position set before the call (HistoryFlag, CurrentProgress) is kept.
    /// </summary>
    public void PlayVideo(VideoDetail vd)
    {
        Play(vd, null);
    }

    /// <summary>
    /// Plays a list in order: its first video now, the next ones as each ends.
    /// </summary>
    public void PlayVideo(List<WData> list)
    {
        MovieHelper.GetVideoDetail(list[0], vd => Play(vd, list));
    }

    /// <summary>
    /// Plays local files: urls are the qualities ST, SD, HD in turn, in the format and space given;
    /// args[0] is the title shown.
    /// </summary>
    public void PlayMediaVideo(string[] urls, VideoDetail detail, SourceMode sourceMode, BaseContext context, FormatMode formatMode, SpaceMode spaceMode, params object[] args)
    {
        string[] qualities = { "ST", "SD", "HD" };
        PlaySetting ps = NewPlay(detail);
        if (args.Length > 0)
        {
            detail.Title = args[0].ToString();
        }
        for (int i = 0; i < urls.Length; i++)
        {
            AddMedia(qualities[i], urls[i], MovieHelper.GetFormatDescription(formatMode, spaceMode));
        }
        ps.CurrentQuality = qualities[0];
        ps.CurrentSourceMode = sourceMode;
        ps.CurrentFormatMode = formatMode;
        ps.CurrentSpaceMode = spaceMode;
        ps.Context = context;
        StartPlay();
    }

    /// <summary>
    /// Plays a finished download, the one file in the default quality: videoType is the kind of
    /// video (as the app's), renderType its format tag.
    /// </summary>
    public void PlayDownLoadVideo(BaseContext context, VideoDetail detail, string videoType, string renderType, string playUrl)
    {
        PlaySetting ps = NewPlay(detail);
        detail.VideoFrom = VideoFrom.DownLoad;
        detail.LocalPath = playUrl;
        CurrentUserData.CurrentVideoType = videoType;
        AddMedia(ps.CurrentQuality, playUrl, renderType);
        SetFormat(detail);
        ps.CurrentSourceMode = SourceMode.SM_OFFLINE;
        ps.Context = context;
        StartPlay();
    }

    /// <summary>
    /// After the advert scene: the video set up before it plays.
    /// </summary>
    public void PlayAfterAD()
    {
        StartPlay();
    }

    /// <summary>
    /// An interactive drama's branch: the detail's medias are the branch node's; it plays in the
    /// movie scene at once (from CurrentProgress when HistoryFlag is set).
    /// </summary>
    public void PlayInteRactMovie(VideoDetail vd)
    {
        PlaySetting ps = CurrentPlaySetting;
        ps.URLList = new Dictionary<string, string>();
        ps.renderTypeList = new Dictionary<string, string>();
        ps.VideoMeshMode = new Dictionary<string, ModelMode>();
        SetMedias(vd);
        SetFormat(vd);
        CurrentUserData.CurrentVideoDetail = vd;
        StartPlay();
    }

    /// <summary>
    /// Index in VideoPlayList of the video after the current one, -1 when there is none.
    /// </summary>
    public int CheckNextMovie()
    {
        int i = CurrentEpisode();
        return i >= 0 && i + 1 < CurrentPlaySetting.VideoPlayList.Count ? i + 1 : -1;
    }

    /// <summary>
    /// Index in VideoPlayList of the video before the current one, -1 when there is none.
    /// </summary>
    public int CheckPreMovie()
    {
        int i = CurrentEpisode();
        return i > 0 ? i - 1 : -1;
    }

    public bool GetIsTrySee()
    {
        return isTrySee;
    }

    public void SetIsTrySee(bool trySee)
    {
        isTrySee = trySee;
    }

    /// <summary>
    /// The part of the movie the trial may play, as a fraction of its length.
    /// </summary>
    public float GetTrySeeTime()
    {
        return SeeTime * 10 / Singleton_Des<CinemaPlayer>.Instance.MovieLength;
    }

    /// <summary>
    /// The viewing history of a catalog programme whose playback stops (at its position) or ends:
    /// a film or VR video is a "program", a live show or a series' episode "moretv", an interactive
    /// show "dynamic"; times in seconds. The launcher app's, local and downloaded videos are not kept.
    /// </summary>
    public void CacheHistory(bool end)
    {
        VideoDetail vd = CurrentUserData.CurrentVideoDetail;
        VideoFrom from = vd.VideoFrom;
        string type = vd.IsInteractShow ? "dynamic" : from == VideoFrom.Wasu || from == VideoFrom.Lewo ? "program" : from == VideoFrom.Live || from == VideoFrom.Tv ? "moretv" : null;
        if (type != null && !CurrentPlaySetting.FromApp)
        {
            int total = (int)(CurrentPlaySetting.movieLength / 1000);
            BrowsHistoryData.PlayStatus status = end ? BrowsHistoryData.PlayStatus.PlayComplete : BrowsHistoryData.PlayStatus.Playing;
            BrowsHistoryModel.Instance.Cache(vd.Id, (int)status, type, end ? total : (int)(CurrentPlaySetting.CurrentProgress * total), total);
        }
    }

    void Play(VideoDetail vd, List<WData> list)
    {
        if (!vd.Chargeable)
        {
            SetIsTrySee(false);
        }
        else if (!isTrySee && !vd.IsPayment)
        {
            CheckPayment(vd, list);
            return;
        }
        PlaySetting ps = CurrentPlaySetting;
        bool history = ps.HistoryFlag;
        float progress = ps.CurrentProgress;
        NewPlay(vd);
        ps.HistoryFlag = history;
        ps.CurrentProgress = history ? progress : 0;
        ps.VideoPlayList = list;
        // A trial's free time (in 1/100 s), set before the player's tip window counts it down.
        SeeTime = vd.VedioTryTime * 100;
        SetMedias(vd);
        SetFormat(vd);
        ps.CurrentSourceMode = vd.VideoFrom == VideoFrom.Live ? SourceMode.SM_LIVE : SourceMode.SM_OFFLINE;
        ps.Context = ContextDefine.scene_movie;
        StartPlay();
    }

    /// <summary>
    /// Asks the order service whether the logged-in user bought the video, as the buy flow names
    /// it (PayMediaWarningManager.getVedioType); not logged in is not bought.
    /// </summary>
    void CheckPayment(VideoDetail vd, List<WData> list)
    {
        PayMediaWarningManager pay = Singleton<PayMediaWarningManager>.Instance;
        pay.PayMentVedioDetail = vd;
        if (!PluginDataManager.GetInstance().isLogin())
        {
            pay.ShowSomeTipWindow(showType.Pay_NormalBuyType, vd);
            return;
        }
        string uid = PluginDataManager.GetInstance().userInfo.mwid.ToString();
        string goodsType = pay.getVedioType();
        ApplicationSetting setting = Singleton<ApplicationSetting>.Instance;
        string sign = KUitl.Instance.Md5(uid + vd.Id + goodsType + (setting.HttpDebug ? setting.VoucherPrivateKey : setting.VoucherProduceKey));
        SmurfsHttpInterface.Instance.IsVideoPayment(uid, vd.Id, goodsType, sign, jd =>
        {
            IsPaymentData payment = new IsPaymentData();
            payment.ParseJson(jd);
            vd.IsPayment = payment.IsPayment;
            if (vd.IsPayment)
            {
                Play(vd, list);
            }
            else
            {
                pay.ShowSomeTipWindow(showType.Pay_NormalBuyType, vd);
            }
        }, error => pay.ShowSomeTipWindow(showType.Pay_NormalBuyType, vd));
    }

    PlaySetting NewPlay(VideoDetail vd)
    {
        CurrentPlaySetting.Resetting();
        CurrentPlaySetting.renderTypeList = new Dictionary<string, string>();
        CurrentUserData.Resetting();
        CurrentUserData.CurrentVideoDetail = vd;
        CurrentPlaySetting.mDramInfo = null;
        CurrentPlaySetting.mPaymodel = null;
        videoFormat = null;
        contentType = null;
        return CurrentPlaySetting;
    }

    /// <summary>
    /// One URL per quality (BitType, else the resolution); the played Url wins its quality and is
    /// the current one, else MovieHelper picks. A detail without medias plays its Url as "ST".
    /// </summary>
    void SetMedias(VideoDetail vd)
    {
        PlaySetting ps = CurrentPlaySetting;
        string played = null;
        for (int i = 0; i < vd.Medias.Count; i++)
        {
            VideoDetail.Media m = vd.Medias[i];
            string quality = string.IsNullOrEmpty(m.BitType) ? m.BitRate : m.BitType;
            if (!ps.URLList.ContainsKey(quality) || m.Url == vd.Url)
            {
                AddMedia(quality, m.Url, string.IsNullOrEmpty(m.Format) ? m.Type : m.Format);
            }
            if (m.Url == vd.Url)
            {
                played = quality;
            }
        }
        if (vd.Medias.Count == 0)
        {
            played = "ST";
            AddMedia(played, vd.Url, vd.GetVideoFormat());
        }
        ps.CurrentQuality = played ?? MovieHelper.GetUsableQuality();
    }

    void AddMedia(string quality, string url, string renderType)
    {
        CurrentPlaySetting.URLList[quality] = url;
        CurrentPlaySetting.renderTypeList[quality] = renderType;
        MovieHelper.FillOtcFlag(quality, renderType);
    }

    void SetFormat(VideoDetail vd)
    {
        FormatMode fm;
        SpaceMode sm;
        MovieHelper.GetFormatMode(CurrentPlaySetting.renderTypeList[CurrentPlaySetting.CurrentQuality], vd.VideoFrom, out fm, out sm);
        CurrentPlaySetting.CurrentFormatMode = fm;
        CurrentPlaySetting.CurrentSpaceMode = sm;
    }

    /// <summary>
    /// Plays the set-up video in the movie scene, opening it first when another scene is shown;
    /// the player belongs to that scene. The neighbours in its list are looked up for the play on.
    /// </summary>
    void StartPlay()
    {
        startTime_ = DateTime.Now;
        DelayBITime = 0;
        MovieHelper.FillVideoDetails();
        if (Singleton<ContextManager>.Instance.ActiveScene != CurrentPlaySetting.Context)
        {
            Singleton<ContextManager>.Instance.Show(CurrentPlaySetting.Context);
        }
        Singleton_Des<CinemaPlayer>.Instance.PlayMovie();
    }

    /// <summary>
    /// The current video's place in VideoPlayList (matched as MovieHelper matches it), -1 when it
    /// is not there.
    /// </summary>
    int CurrentEpisode()
    {
        PlaySetting ps = CurrentPlaySetting;
        VideoDetail vd = CurrentUserData.CurrentVideoDetail;
        string key = vd.ContainerStype == ShopWindowType.CacheMedia ? vd.Id : vd.linkValueInContainer;
        ps.CurrentEpisode = ps.VideoPlayList.FindIndex(x => ((ShopWindowData)x).linkArrangeValue == key);
        return ps.CurrentEpisode;
    }
}
