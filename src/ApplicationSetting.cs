/*
 * Holds app-wide settings loaded from bundled JSON text assets and exposes them through
 * properties. Start runs two coroutines side by side. One loads the build-in settings (language,
 * log switches, version, signing keys) into content. The other waits one second, fetches the
 * download URL head, sets CinemaSceneManager.URL, initializes VRResourceManager and raises
 * IsAndroidManifestUrlGet, which AppInit's soccer path waits on. Static helpers read and write the
 * same settings as app_setting.json under the application data path.
 */
using LitJson;
using System;
using System.IO;
using Mivetix.Seldador;
using RallaLia;
using RallaLia.ResourceManage;
using UnityEngine;

public class ApplicationSetting : Singleton<ApplicationSetting>
{
    /// <summary>
    /// Set only by the download-URL callback in Init, so it stays false if that callback never
    /// runs.
    /// </summary>
    public bool IsAndroidManifestUrlGet;

    /// <summary>
    /// These initializers remain in effect for any field that the loaded JSON leaves out.
    /// </summary>
    public class BuildInSettings
    {
        public string Language = "Chinese";

        public bool LogEnable = true;

        public bool LogToFile = true;

        public bool LogToScreen = false;

        public string BuildTime = string.Empty;

        public string VersionName = string.Empty;

        public int Revision = 0;

        public int Version = 0;

        // Keys the voucher and payment requests sign with: pre-release and production.
        public string VoucherPrivateKey = string.Empty;

        public string VoucherProduceKey = string.Empty;
    }

    public string ManagerDeviceId = string.Empty;

    /// <summary>
    /// LoadBuildInSettings replaces this whole object, so values assigned through the version
    /// setters before that load finishes are lost.
    /// </summary>
    BuildInSettings content = new BuildInSettings();

    System.Collections.IEnumerator LoadBuildInSettings()
    {
        var loadRequest = VRResourceManager.Instance.LoadAsync(ResourceDefine.TextAsset_Setting);
        yield return loadRequest;
        var result = loadRequest.Current as LoadResult;

        string fileContent = result.result as string;
        // Empty or missing text leaves the current settings, defaults included, in place.
        if (!string.IsNullOrEmpty(fileContent))
        {
            content = JsonMapper.ToObject<BuildInSettings>(fileContent);
        }
    }

    System.Collections.IEnumerator Init()
    {
        yield return new WaitForSeconds(1f);
        SmurfsHttpInterface.Instance.GetDownLoadUrlHead((js) =>
        {
            // Reads the "data" member and uses an empty string when it is absent.
            CinemaSceneManager.URL = JsonDataExt.GetValue(js, "data", string.Empty);
            Debug.LogError("URL = " + CinemaSceneManager.URL);
            VRResourceManager.Instance.Init();
            IsAndroidManifestUrlGet = true;
        }, null);
        yield return null;
    }
    //配置表
    public class ConfigSettings
    {
        public bool HttpUseDebugServer = false;
    }

    ConfigSettings configSettings = new ConfigSettings();

    System.Collections.IEnumerator LoadConfigSettings()
    {
        var loadRequest = VRResourceManager.Instance.LoadAsync(ResourceDefine.TextAsset_ConfigSetting);
        yield return loadRequest;
        var result = loadRequest.Current as LoadResult;

        string fileContent = result.result as string;
        if (!string.IsNullOrEmpty(fileContent))
        {
            configSettings = JsonMapper.ToObject<ConfigSettings>(fileContent);
        }
        else
        {
            // Empty text resets to defaults, which makes HttpDebug false.
            configSettings = new ConfigSettings();
        }
    }

    public void Start()
    {
        StartCoroutine(LoadBuildInSettings());
        StartCoroutine(Init());
    }

    public static void SaveApplicationSetting(BuildInSettings content)
    {
        content.BuildTime = System.DateTime.Now.ToString(System.DateTime.Now.ToString("MMddHHmm"));
        string fileContent = JsonMapper.ToJson(content);
        // The file goes into StreamingAssets/Configs under Application.dataPath and replaces any
        // existing file there.
        string buildSetting = Path.Combine(Application.dataPath, "StreamingAssets/Configs/app_setting.json");
        File.WriteAllText(buildSetting, fileContent);
    }

    public static BuildInSettings LoadApplicationSetting()
    {
        string buildSetting = Path.Combine(Application.dataPath, "StreamingAssets/Configs/app_setting.json");
        if (File.Exists(buildSetting))
        {
            string fileContent = File.ReadAllText(buildSetting);
            return JsonMapper.ToObject<BuildInSettings>(fileContent);
        }

        // A missing file gives default settings instead of an error.
        return new BuildInSettings();
    }

    public string AppVersionName
    {
        get
        {
            return content.VersionName;
        }
        set { content.VersionName = value; }
    }

    public int AppVersion
    {
        // Until LoadBuildInSettings completes this returns the default 0, and afterwards it
        // returns the loaded value.
        get { return content.Version; }
        set { content.Version = value; }
    }

    public string VoucherPrivateKey { get { return content.VoucherPrivateKey; } }
    public string VoucherProduceKey { get { return content.VoucherProduceKey; } }

    public string BuildTime { get { return content.BuildTime; } }
    public int Revision { get { return content.Revision; } }

    public bool HttpDebug
    {
        get {
            //如果是ture返回预发布环境 如果是false返回正式地址
            return configSettings.HttpUseDebugServer;
        }
        set
        {
            configSettings.HttpUseDebugServer = value;
        }
    }
}
