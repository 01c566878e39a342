/*
 * Summary record of a video. GetDetail builds a VideoDetail from it, and
 * VideoDetail.GetBriefInDetail goes the other way.
 */
using System;

public class VideoBrief
    {

        public string Title;
        public string Id;
        public string Score;
        public string ImgUrl;
        public VideoFrom VideoFrom;
        public bool Chargeable;
        public string LocalPath;
        public string Size;
        public string loadsize;


        public LiveStatus LivingStatus;
        public DateTime BeginTime;


        public VideoDetail GetDetail()
        {
            VideoDetail detail = new VideoDetail();

            detail.Title = Title;
            detail.Id = Id;
            detail.Score = Score;
            detail.ImgUrl = ImgUrl;
            detail.VideoFrom = VideoFrom;
            detail.LocalPath = LocalPath;
            detail.Size = Size;
            // The local path also becomes the detail's container link. Chargeable, live status,
            // begin time and loadsize are not copied.
            detail.linkValueInContainer = LocalPath;
            return detail;
        }
    }
