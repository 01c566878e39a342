/*
 * Loads the top-level channel list once and caches it along with each channel's tabs.
 * GetTotleChannel requests the data and makes each data.children entry a OneLevelChannelData,
 * marking the first as IsHome. It also files that entry's own children as ShopWindowData tabs
 * under the channel code. GetLabelData(code, cb) reads those tabs back, so it finds nothing before
 * the first response is parsed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Mivetix.Seldador;

public class OneLevelChannelModel
{
    /// <summary>
    /// Stays null until a response arrives. After that it is kept even when it is empty.
    /// </summary>
    private WData oneLevelChannels;

    private static OneLevelChannelModel _instance;

    /// <summary>
    /// Keyed by channel code, with each value holding that channel's tabs in response order.
    /// </summary>
    private Dictionary<string, WData> childrens = new Dictionary<string, WData>();

    public OneLevelChannelModel()
    {
    }

    public static OneLevelChannelModel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new OneLevelChannelModel();
            }
            return _instance;
        }
    }

    void Start()
    {

    }

    public void GetLabelData()
    {

    }

    /// <summary>
    /// cb is called only for a cached code. An unknown code returns without calling it.
    /// </summary>
    public void GetLabelData(string code, Action<WData> cb)
    {
        if (childrens.ContainsKey(code))
        {
            cb(childrens[code]);
            return;
        }
    }

    /// <summary>
    /// 获取一级频道
    /// </summary>
    /// <param name="cb"></param>
    /// <param name="error"></param>
    public void GetTotleChannel(Action<WData> cb, Action<ErrorData> error = null)
    {
        // The cache is filled only inside the response, so calls made before it arrives each send
        // their own request.
        if (oneLevelChannels == null)
        {
            SmurfsHttpInterface.Instance.RequestTopData(jData =>
            {
                oneLevelChannels = new WData();
                //如果获取的数据有问题，即data里children的key没有数据
                if (!JsonDataExt.ContainsKey(jData, "data") || !JsonDataExt.ContainsKey(jData["data"], "children"))
                {
                    cb(oneLevelChannels);
                    return;
                }
                //添加一级导航
                JsonData chid = jData["data"]["children"];
                //解析数据
                if (chid.IsArray)
                {
                    for (int i = 0; i < chid.Count; i++)
                    {
                        OneLevelChannelData channelData = new OneLevelChannelData();
                        channelData.ParseJson(chid[i]);
                        AddTabItem(channelData.code, chid[i]);
                        if (i == 0)
                        {
                            channelData.IsHome = true;
                        }
                        oneLevelChannels.AddWData(channelData);
                    }
                }
                cb(oneLevelChannels);
            }, (errorJson) =>
            {
                if (error != null)
                {
                    // error receives null instead of an ErrorData. The cache stays null, so the
                    // next call requests again.
                    error(null);
                }
            });
        }
        else
        {
            cb(oneLevelChannels);
        }
    }

    /// <summary>
    /// Channels without children add no entry. A repeated channel code appends its tabs to the
    /// existing list.
    /// </summary>
    private void AddTabItem(string key, JsonData child)
    {
        JsonData chid = child.ContainsKey("children") ? child["children"] : null;
        if (chid != null && chid.Count > 0)
        {
            for (int i = 0; i < chid.Count; i++)
            {
                var data = new ShopWindowData();
                string name = chid[i].GetValue("name", string.Empty);
                // Only one leading 'S' is stripped, so "SMovies" becomes "Movies" and "SSx"
                // becomes "Sx".
                if (name.Length > 0 && name[0] == 'S')
                {
                    name = name.Remove(0, 1);
                }
                data.shop_window_name = name;
                data.linkArrangeValue = chid[i].GetValue("code", string.Empty);
                // A type of 2 gives Tj. Any other value, including a missing type read as 0, gives
                // Zhi.
                data.stype = chid[i].GetValue("type", 0) != 2 ? ShopWindowType.Zhi : ShopWindowType.Tj;
                if (!childrens.ContainsKey(key))
                {
                    childrens.Add(key, new WData());
                }
                childrens[key].AddWData(data);
            }
        }
    }

    void Update()
    {
    }
}
