// Stand-in for the device's Wi-Fi and Bluetooth behind com.dorvera.tools (not the real app): switches kept, scans find nothing.
using System;

namespace AndroidHost
{
    public static partial class LauncherApp
    {
        public const string MacAddress = "02:00:00:00:00:00";

        public static bool WifiEnabled;
        public static bool BluetoothEnabled;

        static void ResetConnectivity()
        {
            WifiEnabled = true;
            BluetoothEnabled = false;
        }

        static void RegisterConnectivity()
        {
            Add(Tools + "WifiTool")
                .Sends("WifiSwitch", a => WifiEnabled = !WifiEnabled)
                .Do("Construct", a => { })
                .Do("Dispose", a => { })
                .Answer("CheckWifiState", a => WifiEnabled)
                .Do("notifyWifi", a => { })
                .Answer("getWifiNum", a => 0)
                .Answer("getWifiInformation", a => string.Empty)
                .Answer("getConnectionInfo", a => string.Empty)
                .Answer("getMacAddress", a => MacAddress)
                .Answer("CheckIsConnected", a => false)
                .Answer("isWifiConnected", a => false)
                .Answer("CheckIsExist", a => false)
                .Answer("GetExistNetID", a => -1)
                .Answer("getNetID", a => -1)
                .Sends("DisableNet", "ConnectWifi")
                .Answer("ConnectToNet", a => { Send("WifiTool", "ConnectToNet", a); return false; })
                .Answer("Disconnect", a => { Send("WifiTool", "Disconnect", a); return false; })
                .Answer("RemoveWifi", a => { Send("WifiTool", "RemoveWifi", a); return false; });
            Add(Tools + "BluetoothTool")
                .Sends("BluetoothSwitch", a => BluetoothEnabled = !BluetoothEnabled)
                .Answer("CheckBluetoothState", a => BluetoothEnabled)
                .Answer("GetDevicesSize", a => 0)
                .Do("GetDevices", a => { })
                .Answer("GetDevicesInformation", a => string.Empty)
                .Sends("ScanDevice", "StopScanDevice", "DeviceListener");
            Add(Tools + "BluetoothUIInit").Sends("BluetoothUIInit");
        }
    }
}
