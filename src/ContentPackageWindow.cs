/*
 * Turns one content-package JSON entry into a shop window. Price, picture, name, codes, the VR
 * flag and the download link are read first; then InitShopWindow picks the window type from
 * contentType. InitShopWindow reads ProgramType, so it has to run after that field is parsed.
 */
using System;
using LitJson;

public class ContentPackageWindow : ShopWindowData
{
    // 节目包code
    public string PackageCode;
    public string ProgramType;

    private const string RecordedProgram = "recorded";
    private const string LiveProgram = "live";
    private const string RecommendProgram = "recommend";
    private const string MoreTvProgram = "moretv_tv";

    public int Type;
    public override void ParseJson(JsonData jdata)
    {
        Price = JsonDataExt.GetValue(jdata, "price", 0.0f);
        pic_url = JsonDataExt.GetValue(jdata, "pic", string.Empty);
        shop_window_name = JsonDataExt.GetValue(jdata, "displayName", string.Empty);
        code = JsonDataExt.GetValue(jdata, "contentCode", string.Empty);
        linkArrangeValue = JsonDataExt.GetValue(jdata, "contentCode", string.Empty);
        PackageCode = JsonDataExt.GetValue(jdata, "packCode", string.Empty);
        ProgramType = JsonDataExt.GetValue(jdata, "contentType", string.Empty);
        // Only the exact videoType "vr" sets the flag; a missing or different value gives false.
        isVrVideo = JsonDataExt.GetValue(jdata, "videoType", string.Empty) == "vr" ? true : false;
        downLoadUrl = JsonDataExt.GetValue(jdata, "downloadUrl", string.Empty);
        InitShopWindow();
    }

    //初始化窗口参数
    private void InitShopWindow()
    {
        // Each of the four known content types maps to one window type; an unknown or empty type
        // matches no case and leaves stype unchanged.
        switch (ProgramType)
        {
            case RecordedProgram:
                stype = ShopWindowType.Film;
                break;
            case LiveProgram:
                stype = ShopWindowType.LiveRadio;
                break;
            case MoreTvProgram:
                stype = ShopWindowType.Teleplay;
                break;
            case RecommendProgram:
                stype = ShopWindowType.Recommendpage;
                break;
        }
    }
}
