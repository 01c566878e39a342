using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using RallaLia.UI;
using StoreBilling;

/// <summary>
/// The app's bridge to the store: payments and licensed links go to the store's billing, and the
/// imported local videos are kept in LocalDataCache. Answers come back on the main thread in a later
/// frame, as the store's do.
/// </summary>
public class SDKUtil
{
    private static SDKUtil _instance;

    public static SDKUtil Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SDKUtil();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Buys one video; type is "live" or "recorded". cb gets a PaymentData whose ErrorMsg "isPayed"
    /// means it is already bought.
    /// </summary>
    public void Payment(string id, string type, string buyType, Action<WData> cb)
    {
        Answer(Billing.Pay(id, type, buyType), cb);
    }

    /// <summary>
    /// Buys a content package, answered like Payment.
    /// </summary>
    public void PaymentPackage(string packId, Action<WData> cb)
    {
        Answer(Billing.Pay(packId, "content_packge", string.Empty), cb);
    }

    private void Answer(string json, Action<WData> cb)
    {
        PaymentData data = new PaymentData();
        data.ParseJson(JsonMapper.ToObject(json));
        Loom.QueueOnMainThread(() => cb(data));
    }

    /// <summary>
    /// The real links of a media URL by quality (TDA, TDB, SDB, SDA, ST, SD). A free video plays from
    /// its own URL, so only a chargeable one asks the store for its licensed links.
    /// </summary>
    public void GetRealUrl(bool chargeable, string url, Action<Dictionary<string, string>> cb)
    {
        Dictionary<string, string> urls = chargeable ? Billing.LicensedUrls(url) : new Dictionary<string, string>();
        Loom.QueueOnMainThread(() => cb(urls));
    }

    /// <summary>
    /// The imported videos, each a LocalMediaWData.
    /// </summary>
    public void GetInputVideoInfo(Action<WData> cb)
    {
        WData list = LocalDataCache.GetInstance.GetTotalCache();
        Loom.QueueOnMainThread(() => cb(list));
    }

    /// <summary>
    /// The videos on the device that are not imported yet, at once. The launcher app lists each as
    /// "id^path^title^size"; the thumbnail is the one it writes to CoverFolder/LocalMedia&lt;id&gt;.png.
    /// </summary>
    public WData GetLocalNotInputVideo()
    {
        HashSet<string> imported = new HashSet<string>();
        foreach (WData d in LocalDataCache.GetInstance.GetTotalCache().ListData)
        {
            imported.Add(((LocalMediaWData)d).Id);
        }
        string coverFolder = Path.Combine(RallaLia.VRApplication.PersistDataPath, "CoverFolder");
        WData result = new WData();
        int num = PluginInterface.GetLocalMediaItemNum();
        for (int i = 0; i < num; i++)
        {
            string[] items = PluginInterface.GetLocalMediaItemInfo(i).Split('^');
            if (imported.Contains(items[0]))
            {
                continue;
            }
            LocalMediaWData local = new LocalMediaWData();
            local.Id = items[0];
            local.LocalPath = items[1];
            local.Title = items[2];
            local.Size = long.Parse(items[3]);
            local.ImgUrl = Path.Combine(coverFolder, "LocalMedia" + items[0] + ".png");
            result.AddWData(local);
        }
        return result;
    }

    /// <summary>
    /// Imports the chosen device videos; cb gets the imported list afterwards.
    /// </summary>
    public void InputVideo(List<WData> list, Action<WData> cb)
    {
        LocalDataCache.GetInstance.AddCache(list);
        GetInputVideoInfo(cb);
    }

    /// <summary>
    /// Removes the chosen videos from the imported list (the files stay); cb gets the list afterwards.
    /// </summary>
    public void DeleteVideo(List<WData> list, Action<WData> cb)
    {
        LocalDataCache.GetInstance.DeleteCache(list);
        GetInputVideoInfo(cb);
    }
}
