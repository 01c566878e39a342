/*
 * Builds the page properties for the current video from MovieMgr's user data, play setting and
 * format fields. Video type comes from the current type for Evsaza videos and from the videoTypes
 * table otherwise, and interactive shows override it; quality names are remapped before reporting.
 */
using System.Collections.Generic;

public class MoviePageProperty : PageProperty
{
    public string videoSid;
    public string videoName;
    public string videoType;
    public string videoTags;
    public int screenType;
    public string curBitType;

    public override Dictionary<string, object> Build(string eventID)
    {
        Dictionary<string, object> pageProperty = new Dictionary<string, object>();
        UsageData ud = MovieMgr.Instance.CurrentUserData;
        pageProperty["videoSid"] = ud.CurrentVideoDetail.Id;
        pageProperty["videoName"] = ud.CurrentVideoDetail.Title;
        if (ud.CurrentVideoDetail.VideoFrom == VideoFrom.Evsaza)
            pageProperty["videoType"] = ud.CurrentVideoType;
        else
            pageProperty["videoType"] = ActivityLogMgr.videoTypes[(uint)ud.CurrentVideoDetail.VideoFrom];
        // Interactive shows replace whichever type was chosen just above.
        pageProperty["videoType"] = ud.CurrentVideoDetail.IsInteractShow ? "dynamic " : pageProperty["videoType"];
        pageProperty["videoTags"] = ud.CurrentVideoDetail.Tag;
        if (ud.CurrentVideoDetail.VideoFrom == VideoFrom.Local)
        {
            pageProperty["curBitType"] = "local";
        }
        else
        {
            string currentQuality = MovieMgr.Instance.CurrentPlaySetting.CurrentQuality;
            // Quality is reported one name up: "ST" becomes "HD" and "HD" becomes "4K"; any other
            // value passes through unchanged, and local files always report "local".
            if (currentQuality.Equals("ST"))
                currentQuality = "HD";
            else if (currentQuality.Equals("HD"))
                currentQuality = "4K";

            pageProperty["curBitType"] = currentQuality;
        }
        // screenType is always the string "1".
        pageProperty["screenType"] = "1";

        pageProperty["videoFormat"] = MovieMgr.Instance.videoFormat;
        pageProperty["contentType"] = MovieMgr.Instance.contentType;
        pageProperty["isChargeable"] = MovieMgr.Instance.CurrentUserData.CurrentVideoDetail.Chargeable ? "1" : "0";

        return pageProperty;
    }
}
