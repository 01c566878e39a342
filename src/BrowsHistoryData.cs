/*
 * Maps one play-history JSON record onto the shop-window fields of ShopWindowData, adding playback
 * position, total length, record id and whether the program is still valid. Missing keys fall back
 * to defaults, so a record with no playStatus reads as BeginPlay and one with no programStatus
 * reads as Effective.
 */
using LitJson;
using UnityEngine;

public class BrowsHistoryData : ShopWindowData
{

    public enum PlayStatus
    {
        BeginPlay,
        Playing,
        PlayComplete
    }

    public enum ProgramStatus
    {
        Invalid = 0,
        Effective = 1
    }

    public int playTime;
    public ProgramStatus programStatus;
    public PlayStatus status;
    public int TotalTime;
    public int Id;

    public override void ParseJson(JsonData jdata)
    {
        pic_url = JsonDataExt.GetValue(jdata, "programImgUrl", string.Empty);
        shop_window_name = JsonDataExt.GetValue(jdata, "programName", string.Empty);
        playTime = JsonDataExt.GetValue(jdata, "playTime", 0);
        code = JsonDataExt.GetValue(jdata, "programCode", string.Empty);

        linkArrangeType = JsonDataExt.GetValue(jdata, "programType", string.Empty);
        // programCode feeds both code and the link value, so the link points at the same program
        // the record names.
        linkArrangeValue = JsonDataExt.GetValue(jdata, "programCode", string.Empty);
        status = (PlayStatus)JsonDataExt.GetValue(jdata, "playStatus", 0);
        programStatus = (ProgramStatus)JsonDataExt.GetValue(jdata, "programStatus", 1);
        TotalTime = JsonDataExt.GetValue(jdata, "totalPlayTime", 0);
        Id = JsonDataExt.GetValue(jdata, "id", 0);
        // Only the exact type "dynamic" sets stype here; any other type leaves stype as it was.
        if (linkArrangeType == "dynamic")
        {
            stype = ShopWindowType.DynamicProgram;
        }
    }
}
