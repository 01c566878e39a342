/*
 * Builds signed requests for a play-history service: recording a play, reading one page of
 * history, deleting chosen entries and clearing all of it. Each public method reads the signed-in
 * user's mwid and the device token, joins them with its own request fields and a private key,
 * hashes the result with Md5, and hands the hex digest to SmurfsHttpInterface as the signature.
 * Responses come back through callbacks. One shared instance is created on first read of Instance.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using LitJson;
using UnityEngine;
using RallaLia.Data;
using Mivetix.Seldador;

public class BrowsHistoryModel
{
    /// <summary>
    /// Created on the first read of Instance and then reused.
    /// </summary>
    private static BrowsHistoryModel _instance;

    /// <summary>
    /// These are the signing secrets, and GetPrivateKey picks one of them for every signature.
    /// </summary>
    private string privateDebugKey = "YOUR_DEBUG_PRIVATE_KEY";
    private string privateKey = "YOUR_PRIVATE_KEY";

    private static Action<JsonData> vv;

    public BrowsHistoryModel()
    {

    }
    public static BrowsHistoryModel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BrowsHistoryModel();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The key follows ApplicationSetting.Instance.HttpDebug, so the same request gets a different
    /// signature when that setting changes.
    /// </summary>
    private string GetPrivateKey()
    {
        //debug
        if (ApplicationSetting.Instance.HttpDebug)
        {
            return privateDebugKey;
        }
        return privateKey;
    }
    #region 缓存历史


    /// <summary>
    /// Only the programType values "moretv", "program" and "dynamic" are sent. Any other value,
    /// null included, returns without a request.
    /// </summary>
    public void Cache(string programCode, int playStatus, string programType, int playTime = 0, int totalTime = 0)
    {
        if (programType != "moretv" && programType != "program" && programType != "dynamic")
        {
            return;
        }
        //上传数据
        long mwId = PluginDataManager.GetInstance().userInfo == null ? 0 : PluginDataManager.GetInstance().userInfo.mwid;

        string muid_ = PluginInterface.getDeviceToken().ToString();

        string mwId_ = mwId == 0 ? string.Empty : mwId.ToString();

        // Fields are joined with no separators, in a fixed order. For example, no user, token "T",
        // playTime 30, status 1, code "C1", type "program" and totalTime 100 sign "" + "T30" +
        // "1C1program" + "launcher100" + key. Reordering changes the digest.
        string signString = mwId_ + muid_ + playTime + playStatus + programCode
        + programType + "launcher" + totalTime + GetPrivateKey();

        string signature = Md5(signString);

        SmurfsHttpInterface.Instance.SendHistoryCache(programCode, playStatus, programType, mwId, muid_,
            playTime, signature, totalTime);
    }

    /// <summary>
    /// Trims the input, encodes it with the platform default encoding and hashes it with MD5.
    /// BitConverter turns the 16 bytes into dash-separated hex, and removing the dashes leaves 32
    /// uppercase characters. The digest is also logged.
    /// </summary>
    public string Md5(string signString)
    {
        byte[] result = System.Text.Encoding.Default.GetBytes(signString.Trim());
        MD5 md5 = new MD5CryptoServiceProvider();
        byte[] output = md5.ComputeHash(result);
        string s = BitConverter.ToString(output).Replace("-", string.Empty);
        Debug.Log(s);
        return s;
    }

    /// <summary>
    /// 获取历史
    /// </summary>
    public void GetBrowsHistory(int page, int pageSize, Action<WData, int> cb = null)
    {
        // The signature covers mwId_ + token + page + pageSize + key. For example, page 1 and
        // pageSize 20 append "120".
        long mwId = PluginDataManager.GetInstance().userInfo == null ? 0 : PluginDataManager.GetInstance().userInfo.mwid;

        string muid_ = PluginInterface.getDeviceToken().ToString();

        string mwId_ = mwId == 0 ? string.Empty : mwId.ToString();

        string signString = mwId_ + muid_ + page + pageSize + GetPrivateKey();

        string signature = Md5(signString);

        // Each element of data.content becomes a BrowsHistoryData in response order, and
        // totalPages defaults to 0. If "data" is missing, the callback still gets an empty WData
        // and 0.
        SmurfsHttpInterface.Instance.GetHistoryCache(page, pageSize, mwId, muid_, signature, jdata =>
        {
            WData wdata = new WData();
            int totalPage = 0;
            if (JsonDataExt.ContainsKey(jdata, "data"))
            {
                JsonData data = jdata["data"];
                if (JsonDataExt.ContainsKey(data, "content"))
                {
                    JsonData contentJson = data["content"];
                    for (int i = 0, cnt = contentJson.Count; i < cnt; i++)
                    {
                        var browsHistoryData = new BrowsHistoryData();
                        browsHistoryData.ParseJson(contentJson[i]);
                        wdata.AddWData(browsHistoryData);
                    }
                }
                //获取总页数
                totalPage = data.GetValue("totalPages", 0);
            }

            if (cb != null)
            {
                cb(wdata, totalPage);
            }
        });
    }


    /// <summary>
    /// Ids are joined with commas and no trailing comma: ["a","b"] gives "a,b", and an empty list
    /// gives "". Unlike the other requests, "launcher" comes first in the signed string here.
    /// </summary>
    public void DeleteCacheByIds(List<string> ids, Action<bool, string> isSuccess)
    {
        string muid_ = PluginInterface.getDeviceToken().ToString();
        string ids_ = string.Empty;

        long _mwid_ = PluginDataManager.GetInstance().userInfo == null ? 0 : PluginDataManager.GetInstance().userInfo.mwid;

        string mwid_ = _mwid_ == 0 ? string.Empty : _mwid_.ToString();

        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < ids.Count; i++)
        {
            sb.Append(ids[i]);
            if (i != ids.Count - 1)
            {
                sb.Append(",");
            }
        }
        ids_ = sb.ToString();

        string signString = "launcher" + mwid_ + muid_ + ids_ + GetPrivateKey();

        string signature = Md5(signString);

        SmurfsHttpInterface.Instance.DeleteHistoryByIds(signature, ids_, data =>
        {
            // A missing code defaults to 200 and counts as success. isSuccess is called only on
            // that path.
            int code = data.GetValue("code", 200);
            if (code == 200)
            {
                isSuccess(true, string.Empty);
            }
        }, deviceId: muid_);
    }

    /// <summary>
    /// 清空历史播放
    /// </summary>
    public void DeleteCache()
    {
        // Clearing signs only mwId_ + token + key, and the response is ignored.
        long mwId = PluginDataManager.GetInstance().userInfo == null ? 0 : PluginDataManager.GetInstance().userInfo.mwid;

        string muid_ = PluginInterface.getDeviceToken().ToString();

        string mwId_ = mwId == 0 ? string.Empty : mwId.ToString();

        string signString = mwId_ + muid_ + GetPrivateKey();

        string signature = Md5(signString);

        SmurfsHttpInterface.Instance.DeleteHistory(signature, data =>
        {

        }, mwId, muid_);
    }
    #endregion



}
