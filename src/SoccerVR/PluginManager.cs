using System;
using UnityEngine;

namespace SoccerVR
{
    /// <summary>
    /// The launcher app's side of the viewer. Plugin calls the app's SoccerVRPlugin class. The app
    /// sends messages back with UnitySendMessage("PluginManager", "ReceiveNativeMessage",
    /// "key^payload"), and Dispather passes the payload on to the listeners of the key (such as
    /// "SettingWindow_ReceiveNativeMessage", payload "volume" after a volume change).
    /// </summary>
    public class PluginManager : VRSingleton<PluginManager>
    {
        public const string PluginClass = "com.dorvera.tools.SoccerVRPlugin";

        public static readonly NativePlugin Plugin = new NativePlugin();

        public static readonly MsgDispather<string> Dispather = new MsgDispather<string>();

        private void ReceiveNativeMessage(string message)
        {
            int split = message.IndexOf('^');
            if (split < 0)
            {
                Dispather.DispathMsg(message, string.Empty);
            }
            else
            {
                Dispather.DispathMsg(message.Substring(0, split), message.Substring(split + 1));
            }
        }

        /// <summary>
        /// Brightness and volume go in tenths (0 to 10), the steps of the setting bar; the app
        /// counts in percent (rounded to the nearest tenth). A getter that fails logs it and returns false.
        /// </summary>
        public class NativePlugin
        {
            private AndroidJavaClass java;

            private AndroidJavaClass Java
            {
                get
                {
                    if (java == null)
                    {
                        java = new AndroidJavaClass(PluginClass);
                    }
                    return java;
                }
            }

            public bool GetBrightnessPercent(ref int percent)
            {
                return GetPercent("getBrightnessPercent", ref percent);
            }

            public bool GetCurrentVolumePercent(ref int percent)
            {
                return GetPercent("getVolumePercent", ref percent);
            }

            public void SetScreenBrightness(int percent)
            {
                Java.CallStatic("setBrightnessPercent", percent * 10);
            }

            public void SetCurrentVolume(int percent)
            {
                Java.CallStatic("setVolumePercent", percent * 10);
            }

            /// <summary>
            /// The app's connection to the match server. While it is open, the app sends each push
            /// as "VRData_ReceivePush^{Path, Data}"; parameter is the URL parameter of the match
            /// ("?MatchID=4"). Opened with none, it is VRData's: for its URL parameter, its pushes
            /// written there (VRData.StartPush).
            /// </summary>
            public void StartPersistenConnection(string parameter = null)
            {
                if (parameter == null)
                {
                    VRData.Instance.StartPush();
                    return;
                }
                Java.CallStatic("startPersistentConnection", parameter);
            }

            public void StopPersistenConnection()
            {
                Java.CallStatic("stopPersistentConnection");
            }

            private bool GetPercent(string method, ref int percent)
            {
                try
                {
                    percent = (Java.CallStatic<int>(method) + 5) / 10;
                    return true;
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    return false;
                }
            }
        }
    }
}
