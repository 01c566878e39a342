using System.Collections.Generic;
using LitJson;

/// <summary>
/// 橱窗数据: one tile of a catalog page. A tile links to its content by linkArrangeType (which
/// gives stype) and linkArrangeValue (the code to request). The Container fields say which page
/// the tile was listed in, so playback can find its neighbours. A bare instance also serves as a
/// plain list.
/// </summary>
public class ShopWindowData : WData
{
    public string code;
    public string shop_window_name;
    public string pic_url;
    public string linkArrangeType;
    public string linkArrangeValue;
    public string downLoadUrl;
    public string playUrl;

    public ShopWindowType stype;

    public string ContainerCode;
    public string ContainerName;
    public ShopWindowType ContainerStype;

    public bool IsChargeable;       //收费
    public bool Goodspayed;         //已购买
    public bool isVrVideo;
    /// <summary>
    /// In cents (分).
    /// </summary>
    public float Price;

    /// <summary>
    /// 角标, worked out from the type and the pay state.
    /// </summary>
    public List<CornerType> CType = new List<CornerType>();

    /// <summary>
    /// 合集内的节目数
    /// </summary>
    public int DetailCount;

    /// <summary>
    /// The match a FootBall tile opens; null for other tiles.
    /// </summary>
    public FootBallData FootBall;

    public class FootBallData
    {
        public string behave;
        public int matchId;
        public int defaultSlot;

        /// <summary>
        /// The MatchInfo the soccer splash scene takes, as FootBallInterface builds it.
        /// </summary>
        public string ToFootballNeedJson()
        {
            JsonData json = new JsonData();
            json["behave"] = new JsonData(behave);
            json["matchId"] = new JsonData((long)matchId);
            json["defaultSlot"] = new JsonData((long)defaultSlot);
            return JsonMapper.ToJson(json);
        }
    }

    /// <summary>
    /// linkArrangeType values. Anything else leaves stype as it was.
    /// </summary>
    private static readonly Dictionary<string, ShopWindowType> linkTypes = new Dictionary<string, ShopWindowType>
    {
        { "linkarrangetype_program", ShopWindowType.Film },
        { "linkarrangetype_arrange", ShopWindowType.Arrange },
        { "linkarrangetype_live", ShopWindowType.LiveRadio },
        { "linkarrangetype_dynamic", ShopWindowType.DynamicProgram },
        { "linkarrangetype_showplace", ShopWindowType.ShowPlace },
        { "linkarrangetype_football", ShopWindowType.FootBall },
        { "linkarrangetype_recommendpage", ShopWindowType.Recommendpage },
        { "linkarrangetype_showlist", ShopWindowType.ShowList },
        { "linkarrangetype_contentpackage", ShopWindowType.ContentPackage },
        { "linkarrangetype_singlebuycontentpackage", ShopWindowType.SingleBuyContentPackage },
        { "linkarrangetype_brandzone", ShopWindowType.BrandZone },
        { "linkarrangetype_teleplay", ShopWindowType.Teleplay },
    };

    /// <summary>
    /// 跳转所需的code
    /// </summary>
    public string GetLinkCode()
    {
        return linkArrangeValue;
    }

    /// <summary>
    /// 解析数据包: one tile {code, displayName, picUrl, linkType, linkId, isChargeable (0/1),
    /// goodsPayed, price, videoType, detailCount, downloadUrl, football {behave, matchId,
    /// defaultSlot}}.
    /// </summary>
    public override void ParseJson(JsonData jdata)
    {
        code = jdata.GetValue("code", string.Empty);
        shop_window_name = jdata.GetValue("displayName", string.Empty);
        pic_url = jdata.GetValue("picUrl", string.Empty);
        linkArrangeType = jdata.GetValue("linkType", string.Empty);
        linkArrangeValue = jdata.GetValue("linkId", string.Empty);
        if (linkTypes.ContainsKey(linkArrangeType))
        {
            stype = linkTypes[linkArrangeType];
        }
        IsChargeable = jdata.GetValue("isChargeable", 0) == 1;
        Goodspayed = jdata.GetValue("goodsPayed", false);
        Price = jdata.GetValue("price", 0.0f);
        isVrVideo = jdata.GetValue("videoType", string.Empty) == "vr";
        DetailCount = jdata.GetValue("detailCount", 0);
        downLoadUrl = jdata.GetValue("downloadUrl", string.Empty);
        if (JsonDataExt.ContainsKey(jdata, "football"))
        {
            JsonData fb = jdata["football"];
            FootBall = new FootBallData();
            FootBall.behave = fb.GetValue("behave", string.Empty);
            FootBall.matchId = fb.GetValue("matchId", 0);
            FootBall.defaultSlot = fb.GetValue("defaultSlot", 0);
        }

        CType.Clear();
        if (stype == ShopWindowType.DynamicProgram)
        {
            CType.Add(CornerType.DynamicProgram);
        }
        if (IsChargeable)
        {
            if (Goodspayed)
            {
                CType.Add(CornerType.AlreadyBuy);
            }
            else if (stype == ShopWindowType.ContentPackage)
            {
                CType.Add(CornerType.CompilationPay);
            }
            else if (stype == ShopWindowType.SingleBuyContentPackage)
            {
                CType.Add(CornerType.ProgramPackagePay);
            }
            else
            {
                CType.Add(CornerType.ProgramPay);
            }
        }
    }
}
