/*
 * Exposes Android device functions (settings, time, Bluetooth, Wi-Fi, brightness, media and app
 * listing, downloads and installs, screen recording, volume, storage, movie URL conversion,
 * clipboard, sensors and speech) as static C# methods. Almost every method fetches a Java class
 * through getAndroidPlayer, calls one static Java method and returns its result unchanged.
 * getAndroidPlayer builds each class once and caches it by short name. A few methods add logic on
 * the C# side: a property-name check before getprop, a storage check and a polling coroutine
 * around screen recording, mute and unmute sharing CurrentVolume, token extraction from media
 * URLs, and building of the purchase URL. Awake initialises the plugin data manager and attaches
 * the PluginMessageCenter that MessageCenter returns.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RallaLia;
using Warn;
using RallaLia.Logger;
using RallaLia.VRPlayer;
using RallaLia.Module.NotificationCenter;

/// <summary>
/// Static bridge to Java helper classes under com.dorvera.tools; every call goes through the shared
/// class cache, so all of them must run on an Android player.
/// </summary>
public class PluginInterface : Singleton<PluginInterface> {
	/// <summary>
	/// Cache of Java class handles keyed by the short class name, for example "WifiTool". Entries
	/// are added on first use and no shown code removes them, so each helper class is constructed
	/// once for the life of this static dictionary.
	/// </summary>
	private static Dictionary<string,AndroidJavaClass> s_AndroidPlayer = new Dictionary<string, AndroidJavaClass >();
	/// <summary>
	/// Component added in Awake; null before that.
	/// </summary>
	private PluginMessageCenter messageCenter;

	/// <summary>
	/// Shared state between MuteVolume and UnMute that holds the volume level to restore.
	/// </summary>
	public static int CurrentVolume = 0;

	public PluginInterface () 
	{
		
	}

	/// <summary>
	/// Initialises the plugin data manager first, then attaches the message center component to the
	/// same GameObject as this component.
	/// </summary>
	void Awake() 
	{
        RallaLia.Data.PluginDataManager.GetInstance().Init();
        messageCenter = this.gameObject.AddComponent< PluginMessageCenter>();
	}

	public  PluginMessageCenter MessageCenter
	{
		get
		{
			return messageCenter;
		}
	}
	 
	/// <summary>
	/// Returns the cached Java class for ClassName, creating and storing it on the first request,
	/// so later calls with the same name skip the JNI class lookup.
	/// </summary>
	static AndroidJavaClass getAndroidPlayer(string ClassName)
	{
		AndroidJavaClass javaClass = null;
		if (s_AndroidPlayer != null)
		{
			if (s_AndroidPlayer.ContainsKey(ClassName))
			{
                javaClass = s_AndroidPlayer[ClassName];
			}
			else
			{
                // The full Java name is the package prefix plus the short name, so "SettingTool"
                // resolves to com.dorvera.tools.SettingTool, while the short name alone is the
                // cache key.
                javaClass = new AndroidJavaClass("com.dorvera.tools." + ClassName);
                s_AndroidPlayer.Add(ClassName, javaClass);
			}
		}

		return  javaClass;
	}

    //------------------------------------- Setting接口 begin ----------------------------------------------
    
	public static void InitConfigure(string className)
	{
        // Unlike the other wrappers, the helper class name comes from the caller, so any class in
        // the package with a static InitConfigure method can be initialised; that name also
        // becomes a cache key.
        AndroidJavaClass player = getAndroidPlayer(className);
        player.CallStatic("InitConfigure");
	}

	/// <summary>
    /// 获得系统属性配置
	/// </summary>
	/// <param name="ConfigString"></param>
	public static string getSystemPropConfig(string ConfigString)
	{
		string configValue = string.Empty;
        // A non-empty property name may contain only letters, digits, '.', '_' and '-'. Anything
        // else, such as "a;b" or "a b", returns an empty string without reaching Java, so only
        // those characters are concatenated into the command. Null or empty input skips the check.
        if (!string.IsNullOrEmpty(ConfigString) && !System.Text.RegularExpressions.Regex.IsMatch(ConfigString, @"^[A-Za-z0-9._\-]+$"))
        {
            return configValue;
        }
        // For "ro.product.model" the command is "getprop ro.product.model"; with null or empty
        // input it is "getprop " with nothing after it.
        string bashCommand = "getprop " + ConfigString;
         
        AndroidJavaClass player = getAndroidPlayer("SettingTool");

        // ExecuteSystemCommand is the same Java entry point that getSerialNumber uses, and its
        // string result replaces the empty default.
        configValue = player.CallStatic<string>("ExecuteSystemCommand",bashCommand);

		return configValue;
	}

	/// <summary>
	/// 获得电影应用的flow
	/// </summary>
	public static long getNetTraffic()
	{
		AndroidJavaClass player = getAndroidPlayer("SettingTool");
		return player.CallStatic<long>( "getAppNetTraffic");
	}
	
	public static string getSerialNumber()
	{
		string configValue = string.Empty;
		// The command is a fixed string with no caller input, so unlike getSystemPropConfig it has
		// no validation step.
		string bashCommand = "cat /persist/serialno.txt";
		
		AndroidJavaClass player = getAndroidPlayer("SettingTool");
		
		configValue = player.CallStatic<string>("ExecuteSystemCommand",bashCommand);

		return configValue;
	}

	public static void RefreshToFactorySetting()
	{
        AndroidJavaClass player = getAndroidPlayer("SettingTool");
        player.CallStatic("RefreshToFactorySetting");
	}

    /// <summary>
    /// 获得相对 1970 时间毫秒值
    /// </summary>
	public static string getTimeMillis()
	{
		// The time wrappers do no conversion: getTimeMillis and getNetTime return Java strings,
		// while getTimeLong and getNetTimeLong call separate Java methods that return long values.
		AndroidJavaClass player = getAndroidPlayer("SettingTool");
		return player.CallStatic<string>("getTimeMillis");
	}

    /// <summary>
    /// 获得网络时间
    /// </summary>
    public static string getNetTime()
    {
        AndroidJavaClass player = getAndroidPlayer("SettingTool");
        return player.CallStatic<string>("getNetTime");
    }

	public static bool setTime(long timeMillis)
	{
		AndroidJavaClass player = getAndroidPlayer("SettingTool");
		// Passes the millisecond value to Java and returns its boolean result unchanged.
		return player.CallStatic<bool>("setTime", timeMillis);
	}

	/// <summary>
    /// 获得相对 1970 时间long 值
	/// </summary>
	public static long getTimeLong()
	{
		AndroidJavaClass player = getAndroidPlayer("SettingTool");
		return player.CallStatic<long>("getTimeLong");
	}

    /// <summary>
    /// 获得网络时间
    /// </summary>
    public static long getNetTimeLong()
    {
        AndroidJavaClass player = getAndroidPlayer("SettingTool");
        return player.CallStatic<long>("getNetTimeLong");
    }

    //------------------------------------- Setting接口 end ------------------------------------------------

    //------------------------------------- BluetoothUI接口 begin ------------------------------------------------
    public static void BluetoothSwitch()
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("BluetoothTool");
        PluginClass.CallStatic("BluetoothSwitch");
    }
    /// <summary>
    /// 检测蓝牙开关状态
    /// </summary>
    public static bool CheckBluetoothState()
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("BluetoothTool");
        return PluginClass.CallStatic<bool>("CheckBluetoothState");
    }

    public static long GetTotalBytesFromInternet()
    {
        // Uses the NetTool class, not SettingTool, so this received-bytes total and getNetTraffic
        // come from different Java helpers.
        AndroidJavaClass PluginClass = getAndroidPlayer("NetTool");
		return PluginClass.CallStatic<long>("getTotalRxBytes");
    }

    /// <summary>
    /// 调出蓝牙设置界面
    /// </summary>
    public static void BluetoothUIInit()
    {   
        // The class and its static method share the name BluetoothUIInit, so this call uses its
        // own cache entry, separate from BluetoothTool.
        AndroidJavaClass PluginClass = getAndroidPlayer("BluetoothUIInit");
        PluginClass.CallStatic("BluetoothUIInit");
    }
    /// <summary>
    /// 获取已配对的蓝牙设备个数
    /// </summary>
    public static int GetDevicesSize()
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("BluetoothTool");
        return PluginClass.CallStatic<int>("GetDevicesSize");
    }
    /// <summary>
    /// 获取已配对的蓝牙设备信息
    /// </summary>
    public static void GetDevices()
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("BluetoothTool");
        PluginClass.CallStatic("GetDevices");
    }
    /// <summary>
    /// 获取指定设备信息
    /// </summary>
    public static string GetDevicesInformation(int index)
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("BluetoothTool");
        // The index is forwarded as given; no range check against GetDevicesSize() happens on the
        // C# side.
        return PluginClass.CallStatic<string>("GetDevicesInformation",index);
    }
    /// <summary>
    /// 扫描蓝牙设备
    /// </summary>
    public static void ScanDevice()
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("BluetoothTool");
        PluginClass.CallStatic("ScanDevice");
    }
    /// <summary>
    /// 停止扫描蓝牙设备
    /// </summary>
    public static void StopScanDevice()
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("BluetoothTool");
        PluginClass.CallStatic("StopScanDevice");
    }
    /// <summary>
    /// 获取已配对的指定蓝牙设备
    /// </summary>
    /// <param name="deviceIndex"></param>
    /// <param name="isUnPair"></param>
    public static void DeviceListener(int deviceIndex,bool isUnPair = false)
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("BluetoothTool");
        PluginClass.CallStatic("DeviceListener",deviceIndex);
    }
    //------------------------------------- BluetoothUI接口 end ------------------------------------------------


    //------------------------------------- WIFIUI接口 begin ------------------------------------------------
    /// <summary>
    /// WIFI开关操作
    /// </summary>
    public static void WifiSwitch()
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("WifiTool");
        PluginClass.CallStatic("WifiSwitch");
    }
    /// <summary>
    /// WIFI构造函数
    /// </summary>
    public static void WifiConstruct()
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("WifiTool");
        // The Java methods are just Construct and Dispose, and only the WifiTool class name ties
        // them to Wi-Fi. Because the method is named by a string, renaming either side fails at
        // run time rather than at compile time.
        PluginClass.CallStatic("Construct");
    }
    /// <summary>
    /// WIFI析构函数
    /// </summary>
    public static void WifiDispose()
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("WifiTool");
        PluginClass.CallStatic("Dispose");
    }
    /// <summary>
    /// 检测WIFI开关状态
    /// </summary>
    public static bool CheckWifiState()
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("WifiTool");
        return PluginClass.CallStatic<bool>("CheckWifiState");
    }
    /// <summary>
    /// java插件执行一次扫描wifi的方法
    /// </summary>
    public static void notifyWifi()
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("WifiTool");
        PluginClass.CallStatic("notifyWifi");
    }
    /// <summary>
    /// 获取WIFI数量
    /// </summary>
    public static int getWifiNum()
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("WifiTool");
        return PluginClass.CallStatic<int>("getWifiNum");
    }
    /// <summary>
    /// 获取指定WIFI信息
    /// </summary>
    public static string getWifiInformation(int index)
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("WifiTool");
        // As with the Bluetooth list, the index goes to Java unchecked; getWifiNum gives the count
        // it pairs with.
        return PluginClass.CallStatic<string>("getWifiInformation", index);
    }
    /// <summary>
    /// 获取当前连接WIFI信息
    /// </summary>
    public static string getConnectionInfo()
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("WifiTool");
        return PluginClass.CallStatic<string>("getConnectionInfo");
    }
    /// <summary>
    /// 获取当前连接WIFI的Mac地址
    /// </summary>
    public static string getMacAddress()
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("WifiTool");
        return PluginClass.CallStatic<string>("getMacAddress");
    }
    /// <summary>
    /// 检测是否连接该SSID
    /// </summary>
    /// <param name="SSID"></param>
    public static bool CheckIsConnected(string SSID)
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("WifiTool");
        return PluginClass.CallStatic<bool>("CheckIsConnected", SSID);
    }
    /// <summary>
    /// 当前是否连接WIFI
    /// </summary>
    public static bool isWifiConnected()
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("WifiTool");
        return PluginClass.CallStatic<bool>("isWifiConnected");
    }
    /// <summary>
    /// 检测是否保存该SSID
    /// </summary>
    /// <param name="SSID"></param>
    public static bool CheckIsExist(string SSID)
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("WifiTool");
        return PluginClass.CallStatic<bool>("CheckIsExist", SSID);
    }
    /// <summary>
    /// 禁用指定网络
    /// </summary>
    /// <param name="netId"></param>
    public static void DisableNet(int netId)
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("WifiTool");
        PluginClass.CallStatic("DisableNet", netId);
    }
    /// <summary>
    /// 获得该SSID对应的networkId
    /// </summary>
    /// <param name="SSID"></param>
    public static int GetExistNetID(string SSID)
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("WifiTool");
        // Returns an int network id, the same type that ConnectToNet and DisableNet accept.
        return PluginClass.CallStatic<int>("GetExistNetID", SSID);
    }
    /// <summary>
    /// 主动请求连接WIFI
    /// </summary>
    /// <param name="netID"></param>
    public static bool ConnectToNet(int netID)
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("WifiTool");
        return PluginClass.CallStatic<bool>("ConnectToNet", netID);
    }
    /// <summary>
    /// 断开当前连接
    /// </summary>
    public static bool Disconnect()
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("WifiTool");
        return PluginClass.CallStatic<bool>("Disconnect");
    }
    /// <summary>
    /// 移除WIFI
    /// </summary>
    /// <param name="SSID"></param>
    public static bool RemoveWifi(string SSID)
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("WifiTool");
        return PluginClass.CallStatic<bool>("RemoveWifi", SSID);
    }
    /// <summary>
    /// 连接指定WIFI
    /// </summary>
    public static void ConnectWifi(string SSID, string BSSID, string Password, int type)
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("WifiTool");
        // SSID, BSSID, password and type go to Java in this order. getNetID takes the same four
        // arguments in the same order but returns an id instead of connecting.
        PluginClass.CallStatic("ConnectWifi", SSID, BSSID, Password, type);
    }

    public static int getNetID(string SSID, string BSSID, string Password, int type)
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("WifiTool");
       return PluginClass.CallStatic<int>("getNetID", SSID, BSSID, Password, type);
    }
    
    //------------------------------------- WIFIUI接口 emd ------------------------------------------------

    //------------------------------------- 亮度接口 begin ------------------------------------------------

    public static float getScreenBrightness()
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("SettingTool");
        // Brightness is read as a float but set as an int, and neither wrapper converts between
        // the two.
        return PluginClass.CallStatic<float>("getScreenBrightness");
    }

    public static void setBrightness(int value)
    {
        AndroidJavaClass Player = getAndroidPlayer("SettingTool");
        Player.CallStatic("setBrightness", value);
    }

    //------------------------------------- 亮度接口 end ------------------------------------------------

    // 获取本地多媒体状态信息
    public static int GetLocalMediaItemNum()
    {
        AndroidJavaClass LocalMediaPlayer = getAndroidPlayer("LocalMediaTool");
        return LocalMediaPlayer.CallStatic<int>("GetLocalMediaItemNum");
    }
    //获取本地指定多媒体信息
	public static string GetLocalMediaItemInfo(int index)
    {
        AndroidJavaClass LocalMediaPlayer = getAndroidPlayer("LocalMediaTool");
        // The index is passed straight to Java; GetLocalMediaItemNum provides the matching count.
        return LocalMediaPlayer.CallStatic<string>("GetLocalMediaItemInfo",index);
    }

    /// <summary>
    /// async retrive thumb
    /// </summary>
    public static int RetriveMediaThumbnail()
    {
        UnityEngine.Debug.Log("Milo Log: called native code");

        AndroidJavaClass LocalMediaPlayer = getAndroidPlayer("LocalMediaTool");
        // Returns the Java int status as is; the thumbnails themselves are not part of this return
        // value.
        int state = LocalMediaPlayer.CallStatic<int>("GetLocalMediaThumbnailAsyc");
        return state;
    }
    //获取本地应用总数
    public static int GetLocalAppNum()
    {
        AndroidJavaClass LocalMediaPlayer = getAndroidPlayer("LocalApplicationTool");
        return LocalMediaPlayer.CallStatic<int>("GetLocalAppNum");
    }
    //获取指定本地应用信息
    public static string GetLocalAppInfo(int index)
    {
        AndroidJavaClass LocalMediaPlayer = getAndroidPlayer("LocalApplicationTool");
        return LocalMediaPlayer.CallStatic<string>("GetLocalAppInfo", index);
    }
    //获取本地应用Icon图标 
    public static byte[] GetLocalAppIcon(int index)
    {
        AndroidJavaClass LocalMediaPlayer = getAndroidPlayer("LocalApplicationTool");
        // The icon comes back as a raw byte array, and turning it into a texture is left to the
        // caller.
        return LocalMediaPlayer.CallStatic<byte[]>("GetLocalAppIcon", index); 
    }
    //打开本地app
    public static void OpenApplication(string pkgName, string url)
    {
        UnityEngine.Debug.Log("OpenLocalAppPackageName ==" + pkgName);
        AndroidJavaClass LocalMediaPlayer = getAndroidPlayer("LocalApplicationTool");
        LocalMediaPlayer.CallStatic("OpenApplication", pkgName);
    }

    //-------------------------------------------  录屏MediaProjection接口 begin ---------------------------------
    /// <summary>
    /// 初始化录屏参数
    /// </summary> 
    public static void initParameter(int width, int height, int bitrate, int framerate, int interval, int dpi)
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("MediaProjector");
        // All six values are forwarded in the order width, height, bitrate, framerate, interval,
        // dpi, with no validation here.
        PluginClass.CallStatic("initParameter",width,height,bitrate,framerate,interval,dpi);
    }

    /// <summary>
    /// Formats a size by repeated division by 1024. Only six units exist, so the value must stay
    /// below 1024 to the sixth power for the index to stay inside the table.
    /// </summary>
    public static string HumanReadableFilesize(double size)
    {
        string[] units = { "B", "KB", "MB", "GB", "TB", "PB" };
        double mod = 1024.0;
         
        int i = 0;
        // Example: 5,000,000 becomes 4882.8 after one division and 4.768 after two, so i is 2 and
        // the unit is MB. Values below 1024, negatives included, keep i at 0 and the unit B.
        while (size >= mod)
        {
            size /= mod;
            i++;
        }
        // Rounding happens after the loop, giving "4.77MB" for the example above and "1.5KB" for
        // 1536, with no space before the unit. The decimal separator follows the current culture
        // because the double is converted with its default ToString.
        return Math.Round(size, 2) + units[i];
    }
    
    /// <summary>
    /// 开始录屏
    /// </summary>
    public static void startRecord(string filePath)
    {
        
        // Checks free space before anything else; below the threshold it shows the low-storage
        // warning and returns without touching the recorder.
        long sdSize = getSDAvailableSize();
        // 10*1024*1024 is 10,485,760. The monitoring coroutine compares against the same value, so
        // changing one limit without the other makes the start and stop checks disagree.
        if (sdSize < 10*1024*1024)
        {
            UIWarnning.Show("您的存储空间不足",null,3f);
            return; 
        }

        UIWarnning.Show("您已经开始录屏....", null, 3f);
        // The Java recorder is started before the monitor is created, so the monitor's first
        // isRecording() check sees the state after this call.
        AndroidJavaClass PluginClass = getAndroidPlayer("MediaProjector"); 
        PluginClass.CallStatic("startRecord", filePath);

        // The storage monitor coroutine is passed to a new Task; it keeps polling until recording
        // ends or space runs low.
        new Task(CheckSDAvableSize());
    }

    /// <summary>
    /// Repeats every 6 seconds while recording: if space is under 10 MB it warns and stops the
    /// recorder.
    /// </summary>
    static IEnumerator CheckSDAvableSize()
    {
        // The condition is tested before the first storage check, so if isRecording() is already
        // false the coroutine ends without checking space.
        while (isRecording())
        {
            long sdSize = getSDAvailableSize();
            if (sdSize < 10*1024*1024)
            {
                UIWarnning.Show("您的存储空间不足,录屏自动结束", null, 3f);
                AndroidJavaClass PluginClass = getAndroidPlayer("MediaProjector");
                // Stops the recorder through Java directly instead of stopRecord(), so only the
                // low-storage warning appears and not the normal end-of-recording message.
                PluginClass.CallStatic("stopRecord");
                yield break;
            }

            yield return new WaitForSeconds(6f);
        }
    }

    /// <summary>
    /// 结束录屏
    /// </summary>
    public static void stopRecord()
    {
        // The end-of-recording message is shown before the Java call, whether or not a recording
        // was running.
        UIWarnning.Show("录屏结束，请在本地视频查看", null, 3f);
        AndroidJavaClass PluginClass = getAndroidPlayer("MediaProjector");
        PluginClass.CallStatic("stopRecord");
    }

    /// <summary>
    /// 是否正在录屏
    /// </summary>
    public static bool isRecording()
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("MediaProjector");
        return PluginClass.CallStatic<bool>("isRecording");
    }

    public static void getBatteryValue()
    {
        AndroidJavaClass PluginClass = getAndroidPlayer("BatteryTool");
        PluginClass.CallStatic("getBatteryValue");
    }

    /// <summary>
    /// 静音
    /// </summary>
    public static void MuteVolume()
    {
        // The current level is read before muting so that UnMute can restore it. A second
        // MuteVolume before UnMute reads the volume again and replaces the saved value with
        // whatever Java reports at that moment.
        CurrentVolume = getCurrentVolume();
        setVolumn(0, true);
    }

    /// <summary>
    /// 取消静音
    /// </summary>
    public static void UnMute()
    {
        // Restores the saved level with the silent flag cleared; if MuteVolume never ran, the
        // restored level is 0.
        setVolumn(CurrentVolume, false);
    }
    /// <summary>
    /// 获得系统当前系统音量
    /// </summary>
    public static int getCurrentVolume()
    {
        AndroidJavaClass player = getAndroidPlayer("SettingTool");
        return player.CallStatic<int>("getCurrentVolume");
    }

    /// <summary>
    /// 获得系统最大音量
    /// </summary>
    public static int getMaxVolume()
    {
        AndroidJavaClass player = getAndroidPlayer("SettingTool");
        return player.CallStatic<int>("getMaxVolume");
    }

    /// <summary>
    /// 设置系统音量
    /// </summary>
    /// <param name="tempVolum"></param>
    /// <param name="isSilent"></param>
    public static void setVolumn(int tempVolum,bool isSilent)
    {
        AndroidJavaClass player = getAndroidPlayer("SettingTool");
        // The level and the silent flag go to Java together: MuteVolume passes (0, true) and
        // UnMute passes (saved level, false).
        player.CallStatic("setVolumn", tempVolum, isSilent);
    }
    public static void ConvertMovie(string url)
    {
        AndroidJavaClass player = getAndroidPlayer("CatMovieConvertor");
        player.CallStatic("ConvertMovie", url);
    }

    /// <summary>
    /// 视频收费 Fill占位专用
    /// </summary>
    /// <param name="url"></param>
    public static void ConvertMovie_FillPano(string url)
    {
        AndroidJavaClass player = getAndroidPlayer("CatMovieConvertor");
        // Makes exactly the same Java call as ConvertMovie.
        player.CallStatic("ConvertMovie", url);
    }

    public static string ConvertChargableMovie(string url)
    {
        AndroidJavaClass player = getAndroidPlayer("CatMovieConvertor");
        // Unlike the two void conversions, this returns the Java string result.
        return player.CallStatic<string>("ConvertChargableMovie", url);
    }

    /// <summary>
    /// 直播/点播播放收费Fill:使用
    /// </summary>
    /// <param name="url"></param>
    public static void ConverMovieWithEncryptedURL_FillPano(string url)
    {
        AndroidJavaClass player = getAndroidPlayer("CatMovieConvertor");
        // Makes the same Java call as ConverMovieWithEncryptedURL below.
        player.CallStatic("ConverMovieWithEncryptedURL",url);
    }

    /// <summary>
    /// 设置token给视频管家
    /// </summary>
    /// <param name="mediaUrl_"></param>
    public static bool MovieSetToken(string mediaUrl_)
    {
        // The URL is unescaped before splitting, so an encoded '?' (%3F) also counts as a
        // separator.
        string realUrl = WWW.UnEscapeURL(mediaUrl_);

        // Example: "v.mp4?k=abc" splits into "v.mp4" and "k=abc", and the last part becomes the
        // token. With several '?' characters, only the text after the last one is used.
        string[] arr = realUrl.Split('?');

        string token = string.Empty;
        // A URL without '?' gives a single part, and one ending in '?' gives an empty last part;
        // both leave the token empty.
        if (arr.Length > 1 && arr[arr.Length - 1] != null && !arr[arr.Length - 1].Equals(string.Empty))
        {
            token = arr[arr.Length - 1];
            UnityEngine.Debug.Log("UpdateMediaSrc : token found");
        }
        
        // No token means no Java call, yet the method still returns true, just as it does after
        // sending a token.
        if (token == string.Empty)
        {
            UnityEngine.Debug.Log("UpdateMediaSrc : tokem == null");
            return true;
        }

        AndroidJavaClass player = getAndroidPlayer("CatMovieConvertor");
        player.CallStatic("MovieSetToken", token);
        return true;
    }

    /// <summary>
    /// 直播/点播播放收费
    /// </summary>
    /// <param name="url"></param>
    public static void ConverMovieWithEncryptedURL(string url)
    {
        AndroidJavaClass player = getAndroidPlayer("CatMovieConvertor");
        player.CallStatic("ConverMovieWithEncryptedURL", url);
    }
    /// <summary>
    /// 获得本地存储卡剩余量
    /// </summary>
    public static float getLocalStorageAvailableMBSize()
    {
        AndroidJavaClass player = getAndroidPlayer("StorageManager");
        // The storage wrappers here use StorageManager and return floats, while getSDAvailableSize
        // and getSDTotalSize below use LocalApplicationTool and return long values.
        return player.CallStatic<float>("getLocalStorageAvailableMBSize");
    }
    /// <summary>
    /// 获得本地存储卡总容量
    /// </summary>
    public static float getLocalStorageTotalMBSize()
    {
       AndroidJavaClass player = getAndroidPlayer("StorageManager");
       return player.CallStatic<float>("getLocalStorageTotalMBSize");
    }
    /// <summary>
    /// 获得外置存储卡剩余量
    /// </summary>
    public static float getSDCardAvailableMBSize()
    {
        AndroidJavaClass player = getAndroidPlayer("StorageManager");
        return player.CallStatic<float>("getSDCardAvailableMBSize");
    }

    /// <summary>
    /// 获得本地SD卡总容量
    /// </summary>
    public static float getSDCardTotalMBSize()
    {
        AndroidJavaClass player = getAndroidPlayer("StorageManager");
        return player.CallStatic<float>("getSDCardTotalMBSize");
    }

    /// <summary>
    /// 获得SD卡可用容量
    /// </summary>
    public static long getSDAvailableSize()
    {
        AndroidJavaClass player = getAndroidPlayer("LocalApplicationTool");
        // This long value is the one that startRecord and the recording monitor compare against
        // 10*1024*1024.
        return player.CallStatic<long>("getSDAvailableSize");
    }

    /// <summary>
    /// 获得SD卡总容量
    /// </summary>
    public static long getSDTotalSize()
    {
        AndroidJavaClass player = getAndroidPlayer("LocalApplicationTool");
        return player.CallStatic<long>("getSDTotalSize");
    }

    /// <summary>
    /// 检查应用是否已安装
    /// </summary>
    /// <param name="packageName"></param>
    public static bool CheckAppInstalled(string packageName)
    {
        AndroidJavaClass player = getAndroidPlayer("DownLoadTool");
        // The download-related Java method names mix cases, such as checkAppInstalled and
        // CheckHasDownloadApp, and each string must match its Java method exactly.
        return player.CallStatic<bool>("checkAppInstalled",packageName);
    }

    /// <summary>
    /// 获得正在下载应用数量
    /// </summary>
    public static int getDownloadingCount()
    {
        AndroidJavaClass player = getAndroidPlayer("DownLoadTool");
        return player.CallStatic<int>("getDownloadingCount");
    }

    /// <summary>
    /// 检查该应用是否正在下载
    /// </summary>
    /// <param name="url"></param>
    public static bool isProcessing(string url)
    {
        AndroidJavaClass player = getAndroidPlayer("DownLoadTool");
        return player.CallStatic<bool>("isProcessing",url);
    }

    /// <summary>
    /// 检查是否已经下载，但未安装 /mnt/sdcard/Download/moviefile/filename.apk
    /// </summary>
    /// <param name="downloadUrl"></param>
    public static bool CheckHasDownloadApp(string downloadUrl)
    {
        // /mnt/sdcard/Download/moviefile/filename.apk
        AndroidJavaClass player = getAndroidPlayer("DownLoadTool");
        return player.CallStatic<bool>("CheckHasDownloadApp", downloadUrl);
    }

    /// <summary>
    /// 获取下载信息
    /// </summary>
    /// <param name="downloadUrl"></param>
    public static string[] GetDownloadInfo(string downloadUrl)
    {
        // /mnt/sdcard/Download/moviefile/filename.apk filename,totalsize,hasdl,remain,state
        AndroidJavaClass player = getAndroidPlayer("DownLoadTool");
        // The string array is returned as Java builds it; no field count is checked here.
        return player.CallStatic<string[]>("GetDownloadInfo", downloadUrl);
    }

    /// <summary>
    /// 下载指定应用
    /// </summary>
    /// <param name="appURL"></param>
    /// <param name="savePath"></param>
    public static void StartDownload(string appURL, string savePath)
    {
        AndroidJavaClass player = getAndroidPlayer("DownLoadTool");
        // Passes the URL and the save path to Java in that order; PauseDownload and isProcessing
        // also take a URL.
        player.CallStatic("StartDownload", appURL, savePath);
    }

    private static void tests(string appURL)
    {
        int progress = 0;
        int totalPro = 100;

        progress += 50;

        string[] msg = new string[4] { "0", "1", progress + string.Empty, totalPro + string.Empty };

        NotificationCenter.GetInstance().PostNotification((NotificationDefine.APP_DOWNLOAD_STATE_CHANGE + appURL.Replace(" ", string.Empty)).GetHashCode(), msg);
    }

    /// <summary>
    /// 暂停指定应用的下载
    /// </summary>
    /// <param name="appURL"></param>
    public static void PauseDownload(string appURL)
    {
        AndroidJavaClass player = getAndroidPlayer("DownLoadTool");
        player.CallStatic("pauseDownload", appURL);
    }


    public static void UninstallApk(string packageName)
    {
        AndroidJavaClass player = getAndroidPlayer("DownLoadTool");
        player.CallStatic("uninstallApk", packageName);
    }

    /// <summary>
    /// 安装指定路径下的apk文件
    /// </summary>
    /// <param name="url"></param>
    /// <param name="savePath"></param>
    public static void InstallApk(string url, string savePath)
    {
        AndroidJavaClass player = getAndroidPlayer("DownLoadTool");
        // Passes both the download URL and the save path to Java's installApk.
        player.CallStatic("installApk", url, savePath);
    }

    /// <summary>
    /// 关闭APP
    /// </summary>
    public static void CloseApplication()
    {
        AndroidJavaClass player = getAndroidPlayer("SettingTool");
        player.CallStatic("CloseApplication");
    }

    /// <summary>
    /// 华数存储转化
    /// </summary>
    /// <param name="url"></param>
    public static string HuaShuConvertor(string vid, string name, string url)
    {
        AndroidJavaClass player = getAndroidPlayer("Convertor3DTool");
        // Forwards vid, name and url in that order to the Java method GetAbsolutionPath and
        // returns its string.
        return player.CallStatic<string>("GetAbsolutionPath", vid, name, url);
    }

    /// <summary>
    /// 获得设备型号
    /// </summary>
    public static string GetDeviceModel()
    {
        AndroidJavaClass player = getAndroidPlayer("SettingTool");
        return player.CallStatic<string>("getDeviceModel");
    }

    public static string getRomVersion()
    {
        string result = string.Empty;

        AndroidJavaClass player = getAndroidPlayer("SettingTool");
        return player.CallStatic<string>("getRomVersion");
    }

    /// <summary>
    /// 添加回调消息类型
    /// </summary>
    /// <param name="key"></param>
    public static void AddMessage(string key)
    {
        AndroidJavaClass player = getAndroidPlayer("ToolLoader");
        // Registers a message key with the ToolLoader Java class; nothing is returned.
        player.CallStatic("AddMessage", key);
    }

    /// <summary>
    /// Gets the orientation.
    /// 
    /// {qtn.x,qtn.y,qtn.z,qtn.w}
    /// 
    /// </summary>
	public static Quaternion GetOrientation ()
	{
        AndroidJavaClass player = getAndroidPlayer("SensorTool");
        // The Java array must hold at least four floats in x, y, z, w order; a shorter or null
        // array throws when it is indexed below.
        float[] q = player.CallStatic<float[]>("getOrientation"); 

        Quaternion temp = new Quaternion(q[0],q[1],q[2],q[3]);

		return temp;
	}

    public static int GetCurrentSensorEvent()
    {
        AndroidJavaClass player = getAndroidPlayer("Setting");
        return player.CallStatic<int>("GetCurrentSensorEvent");
    }


    /// <summary>
    /// 获取系统剪切板文本
    /// </summary>
    /// <returns>The text from clipboard.</returns>
    public static string getTextFromClipboard()
    {
        string result = string.Empty;

        AndroidJavaClass player = getAndroidPlayer("SettingTool");
        // The Java clipboard text replaces the empty default and is returned unchanged.
        result = player.CallStatic<string>("getTextFromClipboard");

        return result;
    }

    /// <summary>
    /// 判断是否支持VP9解码
    /// </summary>
    public static bool Is4kSupported()
    {
        bool is4k = true;
        return is4k; 
    }

    /// <summary>
    /// 将一段文本设置到系统剪切板
    /// </summary>
    /// <param name="text">Text.</param>
    public static void SetTextToClipboard(string text)
    {
        // Null or empty text returns early, so Java is never asked to set an empty clipboard.
        if(string.IsNullOrEmpty( text)){
            return;
        }
        AndroidJavaClass player = getAndroidPlayer("SettingTool");
        player.CallStatic("SetTextToClipboard",text);
    }

    public static string getDeviceToken()
    {
        string device_token = string.Empty;
        // Makes no Java call; the value comes from ManagerDeviceId on the ApplicationSetting
        // singleton.
        return Singleton<ApplicationSetting>.Instance.ManagerDeviceId;
    }

    /// <summary>
    /// 打开购买体验券的URL
    /// </summary>
    /// <param name="from"></param>
    /// <param name="goodsName"></param>
    /// <param name="goodsId"></param>
    /// <param name="mobile"></param>
    public static void OpenBuyCodeUrl(VideoFrom from, string goodsName, string goodsId, string mobile = null)
    { 
        string goodsType = string.Empty;
        // Only VideoFrom.Live maps to "live"; every other source is sent as "recorded".
        if (from == VideoFrom.Live)
        {
            goodsType = "live";
        }
        else
        {
            goodsType = "recorded";
        }

        // The goods name is URL-escaped before it goes into the query string.
        string goodsNameEncoder = WWW.EscapeURL(goodsName);

        // Example: base URL B, name "Film", source Live and id "42" give
        // "B?goodsName=Film&goodsType=live&goodsNo=42".
        string url = string.Format("{0}?goodsName={1}&goodsType={2}&goodsNo={3}", HttpUrlDef.Instance.BuyExchangeCodeUrl, goodsNameEncoder, goodsType, goodsId);

        // The mobile parameter is added only when non-empty, turning the example above into
        // "...&goodsNo=42&mobile=..." with the given number.
        if (!string.IsNullOrEmpty(mobile))
        {
            url = string.Format("{0}&mobile={1}", url, mobile);
        }

        Debug.Log("购买验证码的URL===》" + url);

        // The finished URL goes to Application.OpenURL, not through any Java helper class.
        Application.OpenURL(@url);
    }
	/// <summary>
	/// Launchs the finish.
	/// </summary>
	public static void LaunchFinish()
	{
		AndroidJavaClass player = getAndroidPlayer("LauncherTool");
		player.CallStatic("LaunchFinish");
	}

    // 该方法是将眼镜插件（Android）的事件发送给视频插件（android）
    public static void SendMessageToPlugin(string eventName, string dataType, string jsonData)
    {
        // Logs all three arguments, then forwards them in the same order to SendMessageToAndroid.
        Debug.Log(string.Format("SendMessageToPlugin() eventName = {0} , dataType = {1} , jsonData = {2}", eventName, dataType, jsonData));
        AndroidJavaClass player = getAndroidPlayer("AndroidMessageCenter");
        player.CallStatic("SendMessageToAndroid", eventName, dataType, jsonData);

    }

    public static void StartLinsten()
    {
        AndroidJavaClass player = getAndroidPlayer("XunfeiTool");
        // StartLinsten and StopLinsten call the matching static methods on the same Java class;
        // neither takes arguments or returns a result.
        player.CallStatic("StartLinsten");
    }

    public static void StopLinsten()
    {
        AndroidJavaClass player = getAndroidPlayer("XunfeiTool");
        player.CallStatic("StopLinsten");
    }
}
