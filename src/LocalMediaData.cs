/*
 * Loads the device's local video list through PluginInterface, caches it as VideoBrief entries,
 * and serves pages of nine items and single-item details to observers through its own
 * NotificationCenter. GetTotalItemList fills LocalMediaTotalList synchronously, and the paging
 * coroutine and GetDetail only read that list, so pages and details are empty until it has run.
 * GetList starts a Task running getLocalMediaData. That coroutine polls the plugin for a count,
 * works out page numbers, copies one page into localMediaList, stores it in the shared container
 * and posts LOCALMEDIA_LIST_SUCCESS. PostMessage posts a result and can then drop every observer
 * of that message, so one-shot listeners must register again before each request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RallaLia;

public class LocalMediaData : DataModel, IVideoRequester, IVideoNotifier
{

    public const string SUCCESS = "media_success";
    public const string FAILED = "media_failed";

    /// <summary>
    /// Holds the Task running the paging coroutine; each GetList call replaces it with a new one.
    /// </summary>
    protected Task getListTask;

    protected LocalMediaData localMedia = null;

    protected NotificationCenter notifiter = new NotificationCenter();
    /// <summary>
    /// The single shared page container. getLocalMediaData overwrites its fields on each load, and
    /// GetRelative reports whatever page was loaded last.
    /// </summary>
    protected LocalMediaList container = new LocalMediaList();

    public const int perPageItemNum = 9;
    /// <summary>
    /// Total page count from the last load, not the number of items per page.
    /// </summary>
    public int pageSize;
    /// <summary>
    /// Item count of the last page. It is static, so it is shared by every instance.
    /// </summary>
    public static int lastPageItemSize;

    /// <summary>
    /// Stays -1 until the plugin has been queried; it is static and rewritten by both
    /// GetTotalItemList and the paging coroutine.
    /// </summary>
    public static int localMediaNum = -1;//本地视频总数量
	//视频录制本地存储路径:com.dorvera.vrone/ScreenRecordFolder
	public const string recordMediaPath = "/com.dorvera.vrone/ScreenRecordFolder";

    //显示类型列表
    public List<VideoBrief> localMediaList = new List<VideoBrief>();
    //存储本地视频列表
    public List<VideoBrief> LocalMediaTotalList = new List<VideoBrief>();

    public override bool Ready()
    {
        // Reports whether localMedia is set; OnClear resets it to null.
        return localMedia != null;
    }

    protected override void OnInit()
    {
    }

    protected override void OnClear()
    {
        // Only the page list and localMedia are cleared; LocalMediaTotalList and container keep
        // their contents.
        localMedia = null;
        localMediaList.Clear();
    }

    /// <summary>
    /// Page state handed to list observers. PagesCount returns pageSize, which is set to the total
    /// page count.
    /// </summary>
    protected class LocalMediaList : IVideoListContainer
    {
        public int pageIndex = 0;
        public int pageSize = 0;
        public List<VideoBrief> list = new List<VideoBrief>();


        public int PagesCount
        {
            get
            {
                return pageSize;
            }
        }

        public int PageIndex
        {
            get
            {
                return pageIndex;
            }
        }


        public List<VideoBrief> GetBrieves()
        {
            return list;
        }
    }


    protected class LocalMediaDetail : IVideoDetailContainer
    {
        public VideoDetail detail;

        public VideoDetail GetDetail()
        {
            return detail;
        }
    }



    public NotificationCenter Notifiter
    {
        get
        {
            return notifiter;
        }
    }

    /// <summary>
    /// Set to the shared container after a page loads; left unchanged when no videos are found.
    /// </summary>
    public IVideoListContainer LastVideoList
    {
        get;
        protected set;
    }



    /// <summary>
    /// 获取视频关联推荐
    /// </summary>
    /// <param name="sid"></param>
    public void GetRelative(string sid)
    {
        // sid plays no part. Success posts the last loaded page, and both branches clear the
        // message's observers afterwards.
        if (container.GetBrieves().Count > 0)
        {
            PostMessage(NotificationDefine.RELATIVE_VIDEOS_SUCCESS, container, true);
        }
        else
        {
            PostMessage(NotificationDefine.RELATIVE_VIDEOS_FAILED, null, true);
        }
    }

    /// <summary>
    /// 获取视频分类
    /// </summary>
    public void GetTypes()
    {
    }

    /// <summary>
    /// 获取本地视频列表
    /// </summary>
    public void GetList(string typeName, int index)
    {
        typeName = string.Empty;
        // index is a 1-based page number; see getLocalMediaData.
        getListTask = new Task(getLocalMediaData(index), false, true);

    }
    /// <summary>
    /// Coroutine behind both GetList overloads. An index below 1 ends it at once without posting
    /// anything.
    /// </summary>
    System.Collections.IEnumerator getLocalMediaData(int index)
    {
        if (index < 1)
        {
            yield break;
        }

        // container.list refers to this same list, so clearing it here also empties the page that
        // earlier receivers hold, even when the count turns out to be zero.
        localMediaList.Clear();
        //获取Java中所有视频的信息
        int searchTimes = 0;//考虑到扫描多次只扫到部分视频的情况

        localMediaNum = PluginInterface.GetLocalMediaItemNum();

        // Polls up to eleven more times, one frame apart, while the plugin reports no items
        // (searchTimes runs from 0 to 10).
        while (localMediaNum <= 0 && searchTimes <= 10)
        {
            searchTimes++;
            localMediaNum = PluginInterface.GetLocalMediaItemNum();
            yield return null;
        }

        if (localMediaNum < 1)
        {
            Http.HttpWaitting.Hide();
            // This local shadows the field: the empty result is a fresh container, and the shared
            // container and LastVideoList keep their old values.
            LocalMediaList container = new LocalMediaList();
            Notifiter.PostNotification(NotificationDefine.LOCALMEDIA_LIST_SUCCESS, container);
            yield break;
        }
        // Example: 20 videos gives 20/9 = 2 remainder 2, so pageSize is 3 and lastPageItemSize is
        // 2. 18 videos give 2 pages with 9 on the last, and 5 videos give 1 page of 5.
        if (localMediaNum < perPageItemNum)
        {
            pageSize = 1;
            lastPageItemSize = localMediaNum;
        }
        else
        {
            pageSize = (localMediaNum % perPageItemNum) <= 0 ? localMediaNum / perPageItemNum : localMediaNum / perPageItemNum + 1;
            lastPageItemSize = (localMediaNum % perPageItemNum) <= 0 ? perPageItemNum : localMediaNum % perPageItemNum;
        }

        //往localMediaList添加item
        int itemNum = 0;
        // Only the final page uses the short count. Any other index, including one past pageSize,
        // asks for nine. Example: page 3 of 20 starts at 18 and copies items 18 and 19.
        if (pageSize == index)//末页
        {
            itemNum = lastPageItemSize;
        }
        else
        {
            itemNum = perPageItemNum;
        }
        // Reads from LocalMediaTotalList, which GetTotalItemList fills; positions past its end
        // are skipped.
        for (int i = (index - 1) * perPageItemNum; i < (index - 1) * perPageItemNum + itemNum && i < LocalMediaTotalList.Count; i++)
        {
            localMediaList.Add(LocalMediaTotalList[i]);
        }
        // Stores a reference, not a copy; the next load's Clear empties it.
        container.list = localMediaList;
        container.pageSize = pageSize;
        container.pageIndex = index;
        Http.HttpWaitting.Hide();
        LastVideoList = container;

        // Posted directly rather than through PostMessage, so list observers stay registered.
        Notifiter.PostNotification(NotificationDefine.LOCALMEDIA_LIST_SUCCESS, container);
    }

    /// <summary>
    /// Each plugin record is a '^'-separated string read as id, local path, title and size, so at
    /// least four fields are expected. ImgUrl gets the string form of the default home icon
    /// resource.
    /// </summary>
    public void GetTotalItemList()
    {
        LocalMediaTotalList.Clear();
        localMediaNum = PluginInterface.GetLocalMediaItemNum();
        for (int i = 0; i < localMediaNum; i++)
        {
            string itemInfo = PluginInterface.GetLocalMediaItemInfo(i);
            string[] items = itemInfo.Split('^');

            VideoBrief brief = new VideoBrief();
            brief.Id = items[0];
            brief.LocalPath = items[1];
            brief.Title = items[2];
            brief.Size = items[3];
            brief.ImgUrl = Singleton<VRResourceManager>.Instance.Load(ResourceDefine.Home_Icon_Default).ToString();
            brief.VideoFrom = VideoFrom.Local;

            LocalMediaTotalList.Add(brief);
        }
    }

    public List<VideoBrief> GetAllLocalMovieList()
    {
        // Returns the live list, which the next GetTotalItemList call clears and refills.
        return LocalMediaTotalList;
    }


    /// <summary>
    /// 获取视频详情
    /// </summary>
    /// <param name="sid"></param>
    public void GetDetail(string sid)
    {
        // Linear search by Id; only the first match is copied. linkValueInContainer also receives
        // the local path.
        LocalMediaDetail detailContainer = new LocalMediaDetail();

        VideoDetail videoDetail = new VideoDetail();
        for (int i = 0; i < LocalMediaTotalList.Count; i++)
        {
            if (LocalMediaTotalList[i].Id == sid)
            {
                var item = LocalMediaTotalList[i];
                videoDetail.Id = item.Id;
                videoDetail.Title = item.Title;
                videoDetail.ImgUrl = item.ImgUrl;
                videoDetail.LocalPath = item.LocalPath;
                videoDetail.Size = item.Size;
                videoDetail.VideoFrom = item.VideoFrom;
                videoDetail.linkValueInContainer = item.LocalPath;
                detailContainer.detail = videoDetail;
                break;
            }
        }

        // Success is judged by a non-empty Id, so no match, or a match whose Id is empty, posts
        // failure.
        if (!string.IsNullOrEmpty(videoDetail.Id))
        {
            PostMessage(NotificationDefine.LOCALMEDIA_DETAIL_SUCCESS, detailContainer, true);
        }
        else
        {
            // Failure keeps its observers (clearReceiver false), so callers must remove their own
            // failure handlers.
            PostMessage(NotificationDefine.LOCALMEDIA_DETAIL_FAILED, null, false);
        }
    }

    /// <summary>
    /// 抛出消息，最后一个参数表示清空接受对象
    /// </summary>
    public void PostMessage(int msg, object param = null, bool clearReceiver = true)
    {
        // After posting, the whole delegate for msg is set to null, which removes every observer
        // of that message, not only the caller's.
        Notifiter.PostNotification(msg, param);
        if (clearReceiver)
        {
            Notifiter.notificationDelegateDict[msg] = null;
        }
    }

    public void GetList(int index)
    {
        // Same as the other overload, without the ignored type name.
        getListTask = new Task(getLocalMediaData(index), false, true);
    }
}
