using System;
using System.Collections.Generic;
using LitJson;
using RallaLia.Data;
using Mivetix.Seldador;

/// <summary>
/// 商城数据: asks the catalog server through SmurfsHttpInterface and parses "data" of each reply
/// into the catalog records. List items come in data.content; each lists its page as container,
/// so playback can find the neighbours. Network failures are not answered, except for content
/// packages, which answer null.
/// </summary>
public class ShopWindowModel
{
    private static ShopWindowModel _instance;

    public ShopWindowModel()
    {
    }

    public static ShopWindowModel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ShopWindowModel();
            }
            return _instance;
        }
    }

    #region 详情

    /// <summary>
    /// 影片详情 → FilmDetailData
    /// </summary>
    public void GetFilmDetail(string code, Action<WData> cb)
    {
        SmurfsHttpInterface.Instance.RequestProgramDetail(code, jd =>
        {
            cb(Parse(new FilmDetailData(), jd));
        });
    }

    /// <summary>
    /// 直播详情 → LivePlayData
    /// </summary>
    public void GetLiveDetail(string code, Action<WData> cb)
    {
        SmurfsHttpInterface.Instance.RequestLiveDetail(code, jd =>
        {
            cb(Parse(new LivePlayData(), jd));
        });
    }

    /// <summary>
    /// 互动剧详情 → CinemaInteractData (also a FilmDetailData)
    /// </summary>
    public void GetDynamicProgramDetail(string code, Action<WData> cb)
    {
        long uid = PluginDataManager.GetInstance().userInfo == null ? 0 : PluginDataManager.GetInstance().userInfo.mwid;
        SmurfsHttpInterface.Instance.GetInteractSceneData(uid, code, jd =>
        {
            cb(Parse(new CinemaInteractData(), jd));
        });
    }

    /// <summary>
    /// 电视剧详情 → TVPlayData, a program whose data lists its episodes
    /// </summary>
    public void GetTVPlayDetail(string code, Action<WData> cb)
    {
        SmurfsHttpInterface.Instance.RequestProgramDetail(code, jd =>
        {
            cb(Parse(new TVPlayData(), jd));
        });
    }

    /// <summary>
    /// 编排详情: a brand zone (data.isBrandZone) → BrandZoneData holding its items; otherwise a
    /// plain list of the node's items.
    /// </summary>
    public void GetArrangeDetail(string code, Action<WData> cb)
    {
        SmurfsHttpInterface.Instance.RequestArrangeProgram(code, jd =>
        {
            JsonData data = JsonDataExt.ContainsKey(jd, "data") ? jd["data"] : null;
            if (data.GetValue("isBrandZone", false))
            {
                BrandZoneData bz = new BrandZoneData();
                bz.ParseJson(data);
                AddItems(bz, data, code, bz.DisplayName, ShopWindowType.BrandZone);
                cb(bz);
                return;
            }
            WData list = new WData();
            AddItems(list, data, code, data.GetValue("name", string.Empty), ShopWindowType.Arrange);
            cb(list);
        });
    }

    /// <summary>
    /// 节目包详情, with the user's purchase asked of the order service when the package is paid
    /// and the user logged in. Null when the package cannot be had.
    /// </summary>
    public void GetContentPackageDetailWithPayed(string code, Action<ContentPage> cb)
    {
        GetContentPackageDetail(code, page =>
        {
            if (page == null || !page.IsChargeable || !PluginDataManager.GetInstance().isLogin())
            {
                cb(page);
                return;
            }
            string uid = PluginDataManager.GetInstance().userInfo.mwid.ToString();
            string goodsType = "content_packge";
            string key = Singleton<ApplicationSetting>.Instance.HttpDebug ? Singleton<ApplicationSetting>.Instance.VoucherPrivateKey : Singleton<ApplicationSetting>.Instance.VoucherProduceKey;
            string sign = KUitl.Instance.Md5(uid + page.PackCode + goodsType + key);
            SmurfsHttpInterface.Instance.IsVideoPayment(uid, page.PackCode, goodsType, sign, jd =>
            {
                IsPaymentData payment = new IsPaymentData();
                payment.ParseJson(jd);
                page.Goodspayed = payment.IsPayment;
                cb(page);
            }, error =>
            {
                cb(page);
            });
        });
    }

    /// <summary>
    /// 节目包详情 → ContentPage, or null when the package cannot be had.
    /// </summary>
    public void GetContentPackageDetail(string code, Action<ContentPage> cb)
    {
        // The whole package in one page.
        SmurfsHttpInterface.Instance.GetContentPackage(code, 100, 0, jd =>
        {
            if (!JsonDataExt.ContainsKey(jd, "data"))
            {
                cb(null);
                return;
            }
            ContentPage page = new ContentPage();
            page.ParseJson(jd["data"]);
            cb(page);
        }, error =>
        {
            cb(null);
        });
    }

    #endregion

    #region 列表

    /// <summary>
    /// 一级页面: a recommend page, with the layout that picks its panel. The recommend-page request
    /// takes no paging, so page and size are not sent and the whole page comes at once.
    /// </summary>
    public void GetShopWindowList(string code, Action<WData, Typesetting> cb, int page, int size)
    {
        SmurfsHttpInterface.Instance.RequestRecommendTreeData(code, jd =>
        {
            JsonData data = JsonDataExt.ContainsKey(jd, "data") ? jd["data"] : null;
            WData list = new WData();
            AddItems(list, data, code, data.GetValue("name", string.Empty), ShopWindowType.Recommendpage);
            // Layouts of 0 or below fall back to SPFPC.
            int layout = data.GetValue("layout", 1);
            cb(list, (Typesetting)(layout > 0 ? layout : 1));
        });
    }

    /// <summary>
    /// A recommend page's items only, as a playlist.
    /// </summary>
    public void GetRecommendDataWithOutLayout(string code, Action<WData> cb)
    {
        GetShopWindowList(code, (list, layout) => cb(list), 0, 0);
    }

    /// <summary>
    /// 个性化定制列表页: the items of a tree node. The tree-node request takes only the code, so
    /// size, page and type are not sent and every item comes at once.
    /// </summary>
    public void GetShowList(string code, int size, int page, int type, Action<WData> cb)
    {
        SmurfsHttpInterface.Instance.RequestFindTreeNodeCode(code, jd =>
        {
            JsonData data = JsonDataExt.ContainsKey(jd, "data") ? jd["data"] : null;
            WData list = new WData();
            AddItems(list, data, code, data.GetValue("name", string.Empty), ShopWindowType.ShowList);
            cb(list);
        });
    }

    #endregion

    #region 本地视频

    /// <summary>
    /// The device's videos as a playlist; each links by its path.
    /// </summary>
    public void GetLocalWDataList(Action<WData> cb)
    {
        WData list = new WData();
        List<VideoBrief> briefs = DataManager.Instance.LocalMedia.GetAllLocalMovieList();
        for (int i = 0; i < briefs.Count; i++)
        {
            ShopWindowData item = new ShopWindowData();
            item.code = briefs[i].Id;
            item.shop_window_name = briefs[i].Title;
            item.pic_url = briefs[i].ImgUrl;
            item.linkArrangeValue = briefs[i].LocalPath;
            item.stype = ShopWindowType.LocalMedia;
            item.ContainerStype = ShopWindowType.LocalMedia;
            list.AddWData(item);
        }
        cb(list);
    }

    /// <summary>
    /// The device's video at path; no answer when it is gone.
    /// </summary>
    public void GetLocalDetail(string path, Action<VideoBrief> cb)
    {
        List<VideoBrief> briefs = DataManager.Instance.LocalMedia.GetAllLocalMovieList();
        for (int i = 0; i < briefs.Count; i++)
        {
            if (briefs[i].LocalPath == path)
            {
                cb(briefs[i]);
                return;
            }
        }
    }

    #endregion

    /// <summary>
    /// Fills d from the reply's "data"; without it d stays empty.
    /// </summary>
    private WData Parse(WData d, JsonData jd)
    {
        if (JsonDataExt.ContainsKey(jd, "data"))
        {
            d.ParseJson(jd["data"]);
        }
        return d;
    }

    /// <summary>
    /// Adds the tiles of data.content to list, a show place as ShowData, each naming the page it
    /// is listed in.
    /// </summary>
    private void AddItems(WData list, JsonData data, string containerCode, string containerName, ShopWindowType containerStype)
    {
        JsonData content = JsonDataExt.ContainsKey(data, "content") ? data["content"] : null;
        for (int i = 0; content != null && i < content.Count; i++)
        {
            ShopWindowData item = new ShopWindowData();
            item.ParseJson(content[i]);
            if (item.stype == ShopWindowType.ShowPlace)
            {
                item = new ShowData();
                item.ParseJson(content[i]);
            }
            item.ContainerCode = containerCode;
            item.ContainerName = containerName;
            item.ContainerStype = containerStype;
            list.AddWData(item);
        }
    }
}
