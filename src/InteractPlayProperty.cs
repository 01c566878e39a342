/*
 * Fills the page properties with the current video's id and title from MovieMgr's user data, plus
 * the struct's vedioSid and vedioName as the current drama.
 */
using System.Collections.Generic;

public class InteractPlayProperty : PageProperty
{
    public override Dictionary<string, object> Build(string eventID, PagePerStruct pps)
    {
        Dictionary<string, object> pageProperty = new Dictionary<string, object>();
        UsageData ud = MovieMgr.Instance.CurrentUserData;
        pageProperty["videoSid"] = ud.CurrentVideoDetail.Id;
        pageProperty["videoName"] = ud.CurrentVideoDetail.Title;
        pageProperty["currentDramaId"] = pps.vedioSid;
        pageProperty["currentDramaTitle"] = pps.vedioName;
        return pageProperty;
    }
}
