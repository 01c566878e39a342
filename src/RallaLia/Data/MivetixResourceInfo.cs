/*
 * Plain data holders for the signed-in user and for the media being played, with no behavior of
 * their own.
 */
using System.Collections.Generic;

namespace RallaLia.Data
{
    public class UserInfo
    {
        public long mwid;
        public string nickname;
        public string access_token;
        public string avater;
        public string device_id;
        public string mobile;
    }

    /// <summary>
    /// 播放的电影模型包含了渲染模式 和片源选择.
    /// </summary>
    public class MediaInfo
    {
        public string title
        {
            set;
            get;
        }

        public string sid
        {
            set;
            get;
        }

        public float progress
        {
            set;
            get;
        }

        public string movieMode
        {
            set;
            get;
        }

        public string movieFormat
        {
            set;
            get;
        }

        public string movieSource
        {
            set;
            get;
        }


        public string videoTag
        {
            set;
            get;
        }

        public string videoType
        {
            set;
            get;
        }
        public string movieQuality
        {
            set;
            get;
        }

        /// <summary>
        /// This static array is shared by every MediaInfo. Its elements are writable, so changing
        /// one affects all readers.
        /// </summary>
        public static string[] MovieQualityAlls = {"ST", "SD", "HD","SDA","SDB"};

        public string renderType;
        public string dramaInfo;
        public string payModel;
        public int playCount;
        public int isChargeable;
        public string videoFormat;
        public string contentType;

        /// <summary>
        /// Starts as an empty list rather than null, so callers can add to it or iterate it without
        /// a null check.
        /// </summary>
        public List<PlayModelApp> PathUrls = new List<PlayModelApp>();
    }
}
