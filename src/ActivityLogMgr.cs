using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;
using RallaLia;
using RallaLia.Data;
using UnityEngine;

/// <summary>
/// Builds the analytics (BI) records and posts each one at once, as LitJson JSON, to
/// HttpUrlDef.BIURL (test or release log server, after ApplicationSetting.HttpDebug). Nothing is
/// kept or sent again when a post fails; the failure is only logged.
/// </summary>
public class ActivityLogMgr : SynSingleton<ActivityLogMgr>
{
    /// <summary>
    /// The videoType sent for each VideoFrom, indexed by (uint)VideoFrom; Evsaza videos send their
    /// own CurrentVideoType instead.
    /// </summary>
    public static readonly string[] videoTypes = { "evsaza", "local", "lewo", "live", "wasu", "tv", "download", "app" };

    ActivityMetadata metadata = new ActivityMetadata();
    List<WWW> sending = new List<WWW>();

    public ActivityLogMgr()
    {
    }

    /// <summary>
    /// Unix time in milliseconds.
    /// </summary>
    public static long ConvertDateTimeInt(DateTime time)
    {
        return (long)(time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
    }

    /// <summary>
    /// Device and version fields that the launcher app or a login may change are read again for
    /// every record; the same object is handed to each record, which is serialised right away.
    /// </summary>
    public ActivityMetadata Metadata
    {
        get
        {
            UserInfo user = PluginDataManager.GetInstance().userInfo;
            metadata.deviceId = Singleton<ApplicationSetting>.Instance.ManagerDeviceId;
            metadata.appVersion = Singleton<ApplicationSetting>.Instance.AppVersionName;
            metadata.appVersionCode = Singleton<ApplicationSetting>.Instance.AppVersion;
            metadata.userId = user != null ? user.mwid : 0;
            return metadata;
        }
    }

    /// <summary>
    /// Called once at boot (AppInit): fills the fields that do not change while the app runs.
    /// </summary>
    public void Init()
    {
        metadata.systemName = VRApplication.SystemName;
        metadata.systemVersion = SystemInfo.operatingSystem;
        metadata.deviceModel = SystemInfo.deviceModel;
    }

    /// <summary>
    /// Called when the app closes (VRApplication): posts still on their way are dropped.
    /// </summary>
    public void OnDestroy()
    {
        foreach (WWW www in sending)
        {
            www.Dispose();
        }
        sending.Clear();
    }

    /// <summary>
    /// Button clicks without details: "SMClick", "SearchClick", "CoinClick".
    /// </summary>
    public void SingleClickLog(string eventId)
    {
        ActivityLog log = NewLog(new SingleClickEventLog());
        log.Build(eventId);
        Send(log);
    }

    /// <summary>
    /// Following or unfollowing a topic or publisher (topicPageId, topicName).
    /// </summary>
    public void SubScribeClickLog(PagePerStruct pStruct)
    {
        ActivityLog log = NewLog(new SubScribeClickEventLog());
        log.Build("subscribe_click", pStruct);
        Send(log);
    }

    /// <summary>
    /// A tile clicked in a package, topic or home-page row; the entity logs it as "onClick_view".
    /// </summary>
    public void PackageClickLog(PagePerStruct pStruct)
    {
        ActivityLog log = new PackageClickActLog();
        log.Build("onClick_view", pStruct);
        Send(log);
    }

    public void DownloadAndGetLog(PagePerStruct pStruct, string eventId)
    {
        ActivityLog log = new DownloadAndGetActLog();
        log.Build(eventId, pStruct);
        Send(log);
    }

    /// <summary>
    /// Browsing a package or topic page: "browse_view" on open, "browse_duration" on close.
    /// </summary>
    public void LiveScanAndPrevueLog(PagePerStruct pStruct, string eventId)
    {
        ActivityLog log = NewLog(new global::LiveScanAndPrevueLog());
        log.Build(eventId, pStruct);
        Send(log);
    }

    /// <summary>
    /// A branch chosen in an interactive drama.
    /// </summary>
    public void InteractSelectLog(PagePerStruct pStruct)
    {
        ActivityLog log = NewLog(new InteractSelectEventLog());
        log.Build("interact_select", pStruct);
        Send(log);
    }

    /// <summary>
    /// A redeem code exchanged ("convert"); eventType and eventID name what it was exchanged for.
    /// </summary>
    public void ExchangeSelectLog(PagePerStruct pStruct, string eventId)
    {
        ActivityLog log = NewLog(new ExchangeEventLog());
        log.Build(eventId, pStruct);
        Send(log);
    }

    /// <summary>
    /// The payment of a package has been started.
    /// </summary>
    public void OpenPaymentLog(VoucherStruct voucher)
    {
        ActivityLog log = new OpenPaymentActLog();
        log.Build("pay_open", voucher);
        Send(log);
    }

    /// <summary>
    /// The player's events (CinemaPlayer): startplay, pause, continue, startbuffer, endbuffer, endplay.
    /// </summary>
    public void MovieLog(string eventId)
    {
        ActivityLog log = new MovieActivityLog();
        log.Build(eventId);
        Send(log);
    }

    static ActivityLog NewLog(LogEntity logInfo)
    {
        ActivityLog log = new ActivityLog();
        log.logInfo = logInfo;
        return log;
    }

    void Send(ActivityLog log)
    {
        string json = JsonMapper.ToJson(log);
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers["Content-Type"] = "application/json";
        WWW www = new WWW(HttpUrlDef.Instance.BIURL, Encoding.UTF8.GetBytes(json), headers);
        sending.Add(www);
        new Task(WaitSent(www));
    }

    IEnumerator WaitSent(WWW www)
    {
        yield return www;
        sending.Remove(www);
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("BI log not sent: " + www.error);
        }
    }
}
