// Stand-in for the device behind com.dorvera.tools (not the real app): settings, clock, system facts, sensors, storage.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace AndroidHost
{
    public static partial class LauncherApp
    {
        // Fixed device facts (SystemInfo of the engine stand-in names the same device).
        public const string DeviceModel = "Stand-in VR";
        public const string RomVersion = "StandIn-VR-7.1.2-1.0.0";
        public const string SerialNumber = "SVR0000000001";
        public const int MaxVolume = 15;
        public const int MaxBrightness = 255;

        public static readonly Dictionary<string, string> SystemProperties = new Dictionary<string, string>
        {
            ["ro.product.model"] = DeviceModel,
            ["ro.product.brand"] = "StandIn",
            ["ro.product.manufacturer"] = "StandIn",
            ["ro.product.device"] = "standin_vr",
            ["ro.build.display.id"] = RomVersion,
            ["ro.build.version.release"] = "7.1.2",
            ["ro.build.version.sdk"] = "25",
            ["ro.serialno"] = SerialNumber,
        };

        // Device state kept in memory.
        public static int Volume;
        public static bool VolumeSilent;   // the isSilent flag of the last setVolumn
        public static int Brightness;
        public static long ClockOffsetMillis;
        public static string Clipboard;
        public static bool Closed;         // CloseApplication was called

        // The device clock: real time moved by setTime.
        public static long NowMillis { get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + ClockOffsetMillis; } }

        static long NetMillis { get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); } }

        static void ResetDevice()
        {
            ResetSettings();
            ClockOffsetMillis = 0;
            Closed = false;
        }

        static void ResetSettings()
        {
            Volume = 8;
            VolumeSilent = false;
            Brightness = 153;
            Clipboard = string.Empty;
        }

        static void RegisterDevice()
        {
            Add(Tools + "SettingTool")
                .Sends("InitConfigure")
                .Answer("ExecuteSystemCommand", a => Execute(Str(a, 0)))
                .Answer("getAppNetTraffic", a => 0L)
                .Answer("getTimeMillis", a => NowMillis.ToString(CultureInfo.InvariantCulture))
                .Answer("getTimeLong", a => NowMillis)
                .Answer("getNetTime", a => NetMillis.ToString(CultureInfo.InvariantCulture))
                .Answer("getNetTimeLong", a => NetMillis)
                .Answer("setTime", a => { ClockOffsetMillis = Long(a, 0) - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); return true; })
                .Answer("getScreenBrightness", a => (float)Brightness)
                .Do("setBrightness", a => Brightness = Math.Clamp(Int(a, 0), 0, MaxBrightness))
                .Answer("getCurrentVolume", a => Volume)
                .Answer("getMaxVolume", a => MaxVolume)
                .Do("setVolumn", a => { Volume = Math.Clamp(Int(a, 0), 0, MaxVolume); VolumeSilent = Bool(a, 1); })
                .Answer("getTextFromClipboard", a => Clipboard)
                .Do("SetTextToClipboard", a => Clipboard = Str(a, 0) ?? string.Empty)
                .Answer("getDeviceModel", a => DeviceModel)
                .Answer("getRomVersion", a => RomVersion)
                .Sends("RefreshToFactorySetting", a => ResetSettings())
                .Sends("CloseApplication", a => Closed = true);
            Add(Tools + "Setting").Answer("GetCurrentSensorEvent", a => 0);
            Add(Tools + "SensorTool").Answer("getOrientation", a => new float[] { 0f, 0f, 0f, 1f });
            Add(Tools + "NetTool").Answer("getTotalRxBytes", a => 0L);
            Add(Tools + "BatteryTool").Sends("getBatteryValue");
            Add(Tools + "StorageManager")
                .Answer("getLocalStorageAvailableMBSize", a => Mb(AvailableBytes))
                .Answer("getLocalStorageTotalMBSize", a => Mb(TotalBytes))
                .Answer("getSDCardAvailableMBSize", a => Mb(AvailableBytes))
                .Answer("getSDCardTotalMBSize", a => Mb(TotalBytes));
        }

        // The shell commands the scripts run: getprop [name] and cat /persist/serialno.txt.
        static string Execute(string command)
        {
            string[] words = (command ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 1 && words[0] == "getprop")
                return string.Join("\n", SystemProperties.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => "[" + p.Key + "]: [" + p.Value + "]"));
            if (words.Length == 2 && words[0] == "getprop")
                return SystemProperties.TryGetValue(words[1], out string v) ? v : string.Empty;
            if (words.Length == 2 && words[0] == "cat" && words[1] == "/persist/serialno.txt") return SerialNumber;
            NotHandled("SettingTool", "ExecuteSystemCommand " + command);
            return string.Empty;
        }

        // The disk that holds the data folder, in bytes.
        public static long AvailableBytes { get { return new DriveInfo(Application.DataFolder).AvailableFreeSpace; } }

        public static long TotalBytes { get { return new DriveInfo(Application.DataFolder).TotalSize; } }

        static float Mb(long bytes) { return bytes / (1024f * 1024f); }
    }
}
