/*
 * Shows the detail page of a single film or video: title, poster and play count, then either film
 * facts (brief, area, era, director, actors, score) or video facts (duration, publisher, fans,
 * avatar, subscribe and download controls). InitData has to run before Open, since it picks the
 * layout from VideoType and Open fills only that layout's fields. Playback chooses between a
 * finished local download, online playback and a re-fetched interactive program. Downloads are
 * matched by display name and report status through DownloadUIresponse, whose polling coroutine
 * keeps the progress bar current while loading.
 */
using UnityEngine;
using RallaLia.Data;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using RallaLia.UI;
using DG.Tweening;

public class FilmDetailPanel : BasePanel
{
    //component
    public WebImage filmImage;              //电影图片

    public Text filmTitle;                  //电影名称

    public Text filmBrief;                  //电影简介

    public Text filmScore;                  //电影评分

    public PlayCountNum playCount;          //电影播放次数

    public Text district, years;            //地区和年代

    public Text directorname, actors;       //导演和演员

    public GameObject subscribeButton;      //订阅按钮

    public GameObject upMoveBriefBtn;       //滚动条 上移

    public GameObject downMoveBriefBtn;     //滚动条 下移

    public VRScrollRect briefScrollRect;    //简介的滚动条

    public GameObject playBtn;              //播放按钮

    public downloadState downloadUI;        // 下载UI

    public timeDuration duration;           //视频时长

    public Text publisherName;              //发布者姓名 

    public PlayCountNum fansNum;            //订阅数

    public RawImage publisherLogo;          //发布者头像	

    [HideInInspector]
    public DetailType paneltype;            //详情页类型（可以是电影，也可以是视屏或者其他）

    /// <summary>
    /// InitData switches exactly one of this and videoDateSpecial on.
    /// </summary>
    public GameObject filmDateSpecial;      //电影详情页，视频详情页的内容区域不同，将公用区域的父节点分别进行保存，直接挂在该脚本所在节点上

    public GameObject videoDateSpecial;     //电影详情页，视频详情页的内容区域不同，将公用区域的父节点分别进行保存，直接挂在该脚本所在节点上

    //private member
    private FilmDetailData fdData;
    /// <summary>
    /// chargeable and IsPaid are read by SetStartdownlaodState during Open and by the play and
    /// download handlers; this class only reads them, so their values have to be in place before
    /// Open.
    /// </summary>
    [HideInInspector]
    public bool chargeable;                   //收费视频
    [HideInInspector]
    public bool IsPaid;                       //付费标识
    /// <summary>
    /// Mirrors the subscribe button state; setSubscribeUI writes it, and OnClickSubscribe reads it
    /// to choose between subscribe (1) and unsubscribe (0).
    /// </summary>
    private int hasFollowed;               // 是否订阅标识 0：没有 1：已订阅

    //downloadManager
    private DownloadData downdate;
    private string Third_tips = "需要登录才能缓存视频到本地，确定登录吗？";

    //downloadstate
     public DownloadStatu   Currentstatu;




    private void Awake()
    {
        // The play button stays hidden until Open has data to play.
        playBtn.SetActive(false);
    }



    public override BasePanel InitData(WData d)   //提前告诉panel详情页类型
    {
        panelData = d;
        FilmDetailData _fdData = d as FilmDetailData;
        Debug.Log("ProgramType"+ _fdData.VideoType);
        //外部打开电影，就是设置成电影详情页，否则是视频详情页
        if (_fdData.VideoType == "vr")
        {
            // Only a VideoType of exactly "vr" selects the video layout; any other value, null
            // included, selects the film layout.
            paneltype = DetailType.VideoDetailPanel;
            filmDateSpecial.SetActive(false);
            videoDateSpecial.SetActive(true);
        }
        else
        {
            paneltype = DetailType.FilmDetailPanel;
            filmDateSpecial.SetActive(true);
            videoDateSpecial.SetActive(false);
        }
        return this;
    }

    public override void Open(int pageNum = 1, bool justRefresh = false)
    {
        // Reset clears title, brief, score and image and hides the play button, which is shown
        // again right after.
        Reset();
        fdData = panelData as FilmDetailData;
        //通用部分
        playBtn.SetActive(true);
        filmTitle.text = fdData.DisplayName;
        playCount.count = fdData.PlayCount;
        filmImage.ImageUrl = fdData.SmallPic;

        // paneltype was fixed by InitData, so Open fills only the fields of the active content
        // area.
        if(paneltype== DetailType.FilmDetailPanel)  //电影类型
        {
            filmBrief.text = fdData.Description;
           // A missing area, director or actor list leaves just the label.
           if(fdData.Area!=null)
            {
                district.text = "地区：" + fdData.Area;
            }
            else
            {
                district.text = "地区：";
            }

            if (fdData.Age != null)
            {
                years.text = "年代：" + fdData.Age;
            }
            else
            {
                years.text = "年代：" + fdData.Age;
            }

            if (fdData.Director != null)
            {
                directorname.text = "导演：" + fdData.Director;
            }
            else
            {
                directorname.text = "导演：";
            }

            if (fdData.Actors != null)
            {
                actors.text = "主演：" + fdData.Actors;
            }
            else
            {
                actors.text = "主演：";
            }

            // The score is shown with one decimal, so 8 reads as "8.0分".
            filmScore.text = fdData.Score.ToString("f1") + "分";
            //设置简介的滚动条
            Vector2 rectSize = filmBrief.rectTransform.sizeDelta;
            // The brief is resized to its preferred height so the scroll rect can measure how far
            // it overflows the viewport; the up and down buttons are shown only when the scroll
            // position reads exactly 1, the top.
            rectSize.y = filmBrief.preferredHeight;
            filmBrief.rectTransform.sizeDelta = rectSize;
            bool showScrollBarBtn = briefScrollRect.verticalNormalizedPosition.Equals(1);
            upMoveBriefBtn.SetActive(showScrollBarBtn);
            downMoveBriefBtn.SetActive(showScrollBarBtn);
        }
        else    //视频类型
        {
            duration.count = fdData.Duration;
            publisherName.text = fdData.PublishName;
            fansNum.count = fdData.FansCount;
            //加载发布者头像
            Task task_Texture = new Task(GetTexture(fdData.HeadPic), false, true);

            // 设置下载 UI
            SetStartdownlaodState(fdData);
            // The button state and hasFollowed both come from the server's isFollow value.
            setSubscribeUI(fdData.isFollow);    //根据从服务器获取的是否订阅状态设置订阅按钮
            if (fdData.isFollow)
            {
                hasFollowed = 1;
            }
            else
            {
                hasFollowed = 0;
            }
        }
    }

    /// <summary>
    /// 点击了订阅or取消订阅按钮
    /// </summary>
    public void OnClickSubscribe()
    {
        // Without login the login panel opens and nothing is sent.
        if (!PluginDataManager.GetInstance().isLogin())
        {
            Singleton<ContextManager>.Instance.Show(ContextDefine.panel_UserLogin);
            return;
        }
        int para;
        // The request asks for the opposite of the current state: 1 to subscribe when hasFollowed
        // is 0, and 0 to unsubscribe when it is 1.
        if (hasFollowed == 1)
        {
            para = 0;
        }
        else
        {
            para = 1;
        }
        SubscribeHttpManager.Instance.IsSubscribe(fdData.publisherCode, para, isattent =>
       {
           // Only a successful reply changes the button, moves the fan count by one up or down,
           // and sends the subscribe log; on failure only an error is logged and the UI stays as
           // it was.
           if (isattent)
           {
               if (para == 1)
               {
                   setSubscribeUI(true);
                   fansNum.count = fansNum.count + 1;
               }
               else
               {
                   setSubscribeUI(false);
                   fansNum.count = fansNum.count - 1;
               }
               //进行订阅/取消订阅之后发送BI日志
               PagePerStruct perstruct = new PagePerStruct();
               perstruct.topicPageId = fdData.publisherCode;
               perstruct.topicName = fdData.PublishName;
               SynSingleton<ActivityLogMgr>.Instance.SubScribeClickLog(perstruct);

           }
           else
           {
               Debug.LogError("Fail in subscribe or unsubscribe!");
           }
       }, null);
    }

    protected IEnumerator GetTexture(string url)
    {
        // Loads the avatar asynchronously and assigns it only if the result reports done after the
        // yield.
        TexureResult result = TextureManager.LoadAsync(url, 32, 30);
        yield return result;

        if (result.isDone == true)
        {
            publisherLogo.texture = result.texture;
        }
    }

    protected override void Reset()
    {
        playBtn.SetActive(false);
        filmTitle.text = string.Empty;
        filmBrief.text = string.Empty;
        filmScore.text = "0分";
        filmImage.ImageUrl = null;
    }
    
    
    private void setSubscribeUI(bool hadSubcribed)
    {
        // Both colors are read first so that only alpha changes: 0.7 with "取消订阅" when subscribed,
        // 1 with "+订阅" when not; hasFollowed is updated to match.
        Color subscribeButtonColor = subscribeButton.GetComponent<Image>().color;       
        Color text_col= subscribeButton.GetComponentInChildren<Text>().color;

        if (hadSubcribed)
        {
            hasFollowed = 1;
            subscribeButton.GetComponent<Image>().color = new Color(subscribeButtonColor.r, subscribeButtonColor.g, subscribeButtonColor.b, 0.7f);
            subscribeButton.GetComponentInChildren<Text>().color = new Color(text_col.r, text_col.g, text_col.b, 0.7f);
            subscribeButton.GetComponentInChildren<Text>().text = "取消订阅";
        }
        else
        {
            hasFollowed = 0;
            subscribeButton.GetComponent<Image>().color = new Color(subscribeButtonColor.r, subscribeButtonColor.g, subscribeButtonColor.b, 1f);
            subscribeButton.GetComponentInChildren<Text>().color = new Color(text_col.r, text_col.g, text_col.b, 1f);
            subscribeButton.GetComponentInChildren<Text>().text = "+订阅";
        }
    }


    public void OnClickPlayBtn()
    {
        // Container code, type and link value are copied onto the detail before any playback path
        // uses it.
        VideoDetail vd = fdData.GetDetail();
        vd.ContainerCode = fdData.ContainerCode;
        vd.ContainerStype = fdData.ContainerStype;
        vd.linkValueInContainer = fdData.linkValueInContainer;
        // A detail with a null Url does nothing.
        if (vd.Url != null)
        {
            // Local playback needs three things: status Complete, a cached download record, and
            // that record being the same object the download manager returns for this display
            // name; then the local file plays and the method returns.
            if (Currentstatu == DownloadStatu.Complete && downdate != null && downdate == DownLoadManager.Instance.GetDownLoadDataByName(fdData.DisplayName))//判断是否已经缓存
            {
                Debug.Log("已经缓存完成，直接播放本地视频");
                if (downdate != null)
                {
                    SynSingleton<MovieMgr>.Instance.PlayDownLoadVideo(ContextDefine.scene_movie, downdate.GetDetail(), downdate.VideoType, downdate.RenderType, downdate.PlayUrl);

                }
                return;
            }

            // Unpaid chargeable content goes straight to PlayVideo with the detail as it is and
            // skips the interactive branch.
            if (chargeable && !IsPaid) //是收费视频，但是没有付费
            {
                Debug.Log("收费视频，并且未付费");
                SynSingleton<MovieMgr>.Instance.PlayVideo(vd);
                return;
            }
            // Interactive shows play only when the FilmDetail page carries a "Data" bundle of
            // stype DynamicProgram; the detail is fetched again by link code, and that fresh
            // detail with its container fields is played. Without such a bundle nothing plays. The
            // fdData inside the callback is a local and does not replace the panel's field.
            if (vd.IsInteractShow)
            {
                if (ContextDefine.page_FilmDetail.ExistBundle("Data"))
                {
                    ShopWindowData sd = (ContextDefine.page_FilmDetail.GetBundle("Data") as ShopWindowData);
                    if (sd.stype == ShopWindowType.DynamicProgram)
                    {
                        ShopWindowModel.Instance.GetDynamicProgramDetail(sd.GetLinkCode(), (WData d) =>
                        {
                            FilmDetailData fdData = d as FilmDetailData;
                            vd = fdData.GetDetail();
                            vd.ContainerCode = fdData.ContainerCode;
                            vd.ContainerStype = fdData.ContainerStype;
                            vd.linkValueInContainer = fdData.linkValueInContainer;
                            SynSingleton<MovieMgr>.Instance.PlayVideo(vd);
                        });
                    }
                }
            }
            else
            {
                SynSingleton<MovieMgr>.Instance.PlayVideo(vd);
            }  
        }
    }

    public void OnClickMovieUpBriefBtn()
    {
        float briefScrollBarMoveDistance;
        // Each press tweens the scroll position over 0.3 s. A pixel distance is converted to
        // normalized units by dividing by how far the brief overflows the viewport: 144 px with a
        // 688 brief and a 400 viewport adds 0.5. The step is 40 when the position is already at or
        // above 1.
        if (briefScrollRect.verticalNormalizedPosition >= 1)
        {
            briefScrollBarMoveDistance = 40;
        }
        else
        {
            briefScrollBarMoveDistance = 144;
        }

        float viewHeight = briefScrollRect.viewport.rect.height;
        float briefHeight = filmBrief.rectTransform.sizeDelta.y;
        float nextVerticalNormalizedPosition = briefScrollRect.verticalNormalizedPosition + briefScrollBarMoveDistance / (briefHeight - viewHeight);
        DOTween.To(() => briefScrollRect.verticalNormalizedPosition, x => briefScrollRect.verticalNormalizedPosition = x, nextVerticalNormalizedPosition, 0.3f);
    }

    public void OnClickMovieDownBriefBtn()
    {
        float briefScrollBarMoveDistance;
        // Mirrors the up button: it subtracts the step, which is 40 when already at or below 0 and
        // 144 otherwise.
        if (briefScrollRect.verticalNormalizedPosition <= 0)
        {
            briefScrollBarMoveDistance = 40;
        }
        else
        {
            briefScrollBarMoveDistance = 144;
        }

        float viewHeight = briefScrollRect.viewport.rect.height;
        float briefHeight = filmBrief.rectTransform.sizeDelta.y;
        float nextVerticalNormalizedPosition = briefScrollRect.verticalNormalizedPosition - briefScrollBarMoveDistance / (briefHeight - viewHeight);
        DOTween.To(() => briefScrollRect.verticalNormalizedPosition, x => briefScrollRect.verticalNormalizedPosition = x, nextVerticalNormalizedPosition, 0.3f);
    }

    private void SetStartdownlaodState(FilmDetailData fdData)
    {
        //视频播放地址和下载地址等信息是通过ch接口获取的，不是播放时拿到的
        if (fdData == null || fdData.DLDots == null || fdData.DLDots.DownloadUrl == null || fdData.DLDots.DownloadUrl==string.Empty)
        {
            downloadUI.SetUIUnableDownlaod("不可缓存");
            return;
        }

        if ((!string.IsNullOrEmpty(fdData.GetDetail().GetVideoFormat())) && (!fdData.GetDetail().GetVideoFormat().Equals("360_2D")))
        {
            downloadUI.SetUIUnableDownlaod("不可缓存");
            return;
        }
        // The empty branch means download is allowed: the video is free, or it is chargeable and
        // paid.
        if (chargeable && IsPaid || (!chargeable))
        {
        }
        else    //如果是收费视频，并且时没有付费，就需要隐藏下载按钮，并且不能下载
        {
            downloadUI.SetUIUnableDownlaod("不可缓存");
            return;
        }

        // An existing download is found by display name; its current state is shown and
        // DownloadUIresponse is registered so later state changes update this panel.
        downdate = DownLoadManager.Instance.GetDownLoadDataByName(fdData.DisplayName);
        if (downdate != null)
        {
            DownloadUIresponse(downdate.DType);
            downdate.DownLoadStaus = DownloadUIresponse;
        }
    }

    private void OnSureBtn()
    {
        Debug.Log("确定去登录");
        Singleton<ContextManager>.Instance.Show(ContextDefine.panel_UserLogin);
    }
    private void OnCancleBtn()
    {
        Debug.Log("取消去登录");
    }

    public void download()
    {

        // Downloading requires login; otherwise the login panel opens.
        if (!PluginDataManager.GetInstance().isLogin())
        {
            Singleton<ContextManager>.Instance.Show(ContextDefine.panel_UserLogin);
            return;
        }

        Debug.Log("url before analysis:" + fdData.DLDots.DownloadUrl);
        // Clears the current video detail on MovieMgr's user data before the download starts.
        SynSingleton<MovieMgr>.Instance.CurrentUserData.CurrentVideoDetail = null; //从详情页进入的不需要设置，点击播放按钮的点击播放按钮的时候设置
        // The chargeable flag is passed along with the URL; the analysed URL arrives in the
        // callback, where the download is started.
        DownLoadManager.Instance.AnalysisUrl(chargeable, fdData.DLDots.DownloadUrl, (analysisedurl) =>  //如果是免费视频就会直接返回播放路径，如果是收费视频就会返回正版链接
        {
            Debug.Log("url after analysis :" + analysisedurl);
            string renderType;
            List<VideoDetail.Media> media = fdData.GetDetail().Medias;
            // The render type comes from the first media's Format; with no media it falls back to
            // DLDots.RenderType and an error is logged.
            if (media!=null && media.Count>0)
            {
                VideoDetail.Media m = media[0];
                renderType = m.Format;
                Debug.Log("the rendertype is:" + renderType);
            }
            else //主要是解决用户访问，收费视频没有购买的情况
            {
                renderType = fdData.DLDots.RenderType;
                Debug.LogError("can not get the renderType!!");
            }
            // The download is keyed by display name, the same key SetStartdownlaodState and
            // OnClickPlayBtn use to look it up, and its status callback is hooked so the UI
            // follows it.
            downdate = DownLoadManager.Instance.DownLoad(analysisedurl, fdData.DisplayName, fdData.SmallPic, fdData.DLDots.VideoType, renderType, fdData.DLDots.Code); //下载分发视频请求的是vr端正列的路径
            DownloadUIresponse(downdate.DType);
            downdate.DownLoadStaus = DownloadUIresponse;

            //点击下载发送bi数据,用来判断是否有内容下载，一个视频视为一次内容下载
            PagePerStruct perstruct = new PagePerStruct();
            // One download_click log is sent per click, carrying the video id and title.
            perstruct.vedioSid = fdData.GetDetail().Id.ToString();
            perstruct.vedioName = fdData.GetDetail().Title.ToString();
            perstruct.currentPageId = "videoDetails";  //详情页面的ID
            perstruct.nextPageId = "videoDetails";
            SynSingleton<ActivityLogMgr>.Instance.DownloadAndGetLog(perstruct, "download_click");
        });
    }

    private void DownloadUIresponse(DownloadStatu statu)
    {
        // Reads downdate.Process, so downdate has to be set before this is called.
        Debug.Log("downdate.Process下载进度：" + downdate.Process.ToString("f3"));
        Currentstatu = statu;
        downloadUI.SetStatue(statu, downdate.Process);
        // Loading starts the polling coroutine by name; other states update the UI once only.
        if (statu == DownloadStatu.Loading)
        {
            StartCoroutine("updateDownloadProcess");
        }
    }
    public void test(DownloadStatu statu)
    {
        // Writes the name of each of the five handled states to the log; any other value writes
        // nothing.
        if (statu == DownloadStatu.Complete)
        {
            Debug.Log("complete");
        }
        else if (statu == DownloadStatu.Error)
        {
            Debug.Log("Error");
        }
        else if (statu == DownloadStatu.Loading)
        {
            Debug.Log("Loading");
        }
        else if (statu == DownloadStatu.Stop)
        {
            Debug.Log("Stop");
        }
        else if (statu == DownloadStatu.Wating)
        {
            Debug.Log("Wating");
        }
    }
    IEnumerator updateDownloadProcess()
    {
        // Polls every 0.5 s while progress is more than 0.0001 short of 1 and the status recorded
        // by DownloadUIresponse is still Loading; a change to any other status ends the loop at
        // its next check.
        while ((1 - downdate.Process > 0.0001) && Currentstatu == DownloadStatu.Loading)
        {
            Debug.Log("Process" + downdate.Process);
            downloadUI.SetStatue(DownloadStatu.Loading, downdate.Process);
            yield return new WaitForSeconds(0.5f);
        }
    }
}
