/*
 * Keeps a collection of media entries in PlayerPrefs under "listMediaCache" as one JSON object
 * keyed by entry Id, loaded lazily into m_cacheJsonArr through the shared GetInstance object.
 * AddCache and DeleteCache both go through OperationCache, which edits the object in memory and
 * writes all of it back on each call. GetTotalCache turns the live entries into LocalMediaWData.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using RallaLia.UI;

/// <summary>
/// 用于收藏数据
/// </summary>
public class LocalDataCache
{

    private static LocalDataCache _instance;
    /// <summary>
    /// 当前缓存加载页面
    /// </summary>
    public int currentHistoryPage = 1;

    /// <summary>
    /// 当前本地页面
    /// </summary>
    public int currentLocalPage = 1;

    /// <summary>
    /// 缓存按键是否被按下
    /// </summary> 
    public bool cacheButtonSelect = true;

    private JsonData m_cacheJsonArr;

    public static LocalDataCache GetInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LocalDataCache();
            }
            return _instance;
        }
    }

    public void AddCache(List<WData> data)
    {
        OperationCache(data, 1);
    }

    public void DeleteCache(List<WData> data)
    {
        OperationCache(data, 2);
    }

    public WData GetTotalCache()
    {
        WData result = new WData();
        if (m_cacheJsonArr == null)
        {
            string str = PlayerPrefs.GetString("listMediaCache");
            // An empty stored string starts an empty object; any other content is parsed as JSON.
            if (str == string.Empty)
            {
                result = new WData();
                m_cacheJsonArr = new JsonData();
            }
            else
            {
                m_cacheJsonArr = JsonMapper.ToObject(str);
            }
        }

        foreach (string key in m_cacheJsonArr.Keys)
        {
            // Deleted entries remain as the string "delete" rather than being removed, so they are
            // skipped here.
            if (m_cacheJsonArr[key].GetJsonType() == JsonType.String)
            {
                continue;
            }
            JsonData item = m_cacheJsonArr[key];
            LocalMediaWData local = new LocalMediaWData();
            local.ParseJson(item);
            result.AddWData(local);
        }
        return result;
    }

    private void OperationCache(List<WData> data, int operation)
    {
        if (m_cacheJsonArr == null)
        {
            GetTotalCache();
        }
        if (data != null)
        {
            for (int i = 0; i < data.Count; i++)
            {
                // Every element must be a LocalMediaWData; the cast throws otherwise.
                LocalMediaWData wData = (LocalMediaWData)data[i];

                JsonData itemCache = new JsonData();
                itemCache["id"] = wData.Id;
                itemCache["name"] = wData.Title;
                itemCache["size"] = wData.Size;
                itemCache["path"] = wData.LocalPath;
                itemCache["duration"] = wData.Id;
                itemCache["picPath"] = wData.ImgUrl;

                if (operation == 1)
                {
                    // Adding never overwrites a live entry: it writes only when the Id is absent
                    // or marked deleted, so adding again after a delete restores it.
                    if (!JsonDataExt.ContainsKey(m_cacheJsonArr, wData.Id) || m_cacheJsonArr[wData.Id].GetJsonType() == JsonType.String)
                    {
                        m_cacheJsonArr[wData.Id] = itemCache;
                    }
                }
                else
                {
                    m_cacheJsonArr[wData.Id] = "delete";
                }

            }
        }

        // The whole object is saved after each call, even when data is null.
        PlayerPrefs.SetString("listMediaCache", JsonMapper.ToJson(m_cacheJsonArr));
    }
}
