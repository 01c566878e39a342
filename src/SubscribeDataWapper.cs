/*
 * Holds data read from LitJson objects. SubscribeData describes a publisher, and SubscribeItemData
 * describes one of its programs as a shop-window entry. Each ParseJson reads its fields by key
 * through GetValue, which is given a default for each field. SubscribeItemManager displays and
 * plays a SubscribeItemData.
 */
using UnityEngine;
using LitJson;

public class SubscribeData : WData {

    public int id;                  //暂时无用,对应主键ID
    public string code;             //发布者的编号
    public string name;             //名称
    public int available;           //是否激活
    public string headPic;          //头像图片名称
    public string backgroundPic;    //背景图片名称
    public string info;             // 详情介绍
    public int fansCount;           // 粉丝数量
    public int fansCountFake;       // 假的粉丝数量
    public long createTime;         //创建时间
    public long updateTime;         //更新时间 对应订阅时间
    public int isFavorite;          //是否已关注   0表示未关注 1表示已关注

    /// <summary>
    /// 解析数据包: a publisher as cprel/myfollow and the recommended publishers list it.
    /// </summary>
    public override void ParseJson(JsonData jdata)
    {
        id = jdata.GetValue("id", 0);
        code = jdata.GetValue("code", string.Empty);
        name = jdata.GetValue("name", string.Empty);
        available = jdata.GetValue("available", 0);
        headPic = jdata.GetValue("headPic", string.Empty);
        backgroundPic = jdata.GetValue("backgroundPic", string.Empty);
        info = jdata.GetValue("info", string.Empty);
        fansCount = jdata.GetValue("fansCount", 0);
        fansCountFake = jdata.GetValue("fansCountFake", 0);
        updateTime = jdata.GetValue("updateTime", 0L);
        // isFavorite falls back to 0, which RecommendItemManager shows as not followed.
        isFavorite = jdata.GetValue("isFavorite", 0);
    }
}


public class SubscribeItemData : ShopWindowData
{
    public string cpCode;
    public int playCount;
    public string smallPic;
    public string bigPic;

    public override void ParseJson(JsonData jdata)
    {
        cpCode = jdata.GetValue("cpCode", string.Empty);
        smallPic = jdata.GetValue("smallPic", string.Empty);
        bigPic = jdata.GetValue("bigPic", string.Empty);
        code = jdata.GetValue("code", string.Empty);
        // isChargeable arrives as an int; only 0 or 1 set IsChargeable, and any other value leaves
        // the inherited field unchanged.
        int IsChargeableValue= jdata.GetValue("isChargeable",0);
        if(IsChargeableValue==0)
        {
            IsChargeable = false;
        }
        else if(IsChargeableValue==1)
        {
            IsChargeable = true;
        }
        shop_window_name = jdata.GetValue("displayName", string.Empty);
        // linkArrangeValue repeats the code; SubscribeItemManager passes it to GetFilmDetail or
        // GetLiveDetail.
        linkArrangeValue = jdata.GetValue("code", string.Empty);
        linkArrangeType = "linkarrangetype_program";
        // playCount sits in a nested stat object, not at the top level.
        JsonData stat = jdata["stat"];
        playCount = stat.GetValue("playCount", 0);
    }
}
