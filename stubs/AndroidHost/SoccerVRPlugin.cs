// Stand-in for the launcher app's SoccerVRPlugin (not the real app): brightness and volume in percent, and the persistent connection that brings a match's pushes to the football viewer's PluginManager.
using System;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace AndroidHost
{
    public static partial class LauncherApp
    {
        public const string SoccerVRPluginClass = Tools + "SoccerVRPlugin";

        // How often the connection asks the server for new pushes.
        public static TimeSpan PushPollInterval = TimeSpan.FromSeconds(1);

        // The URL parameter of the open connection ("?MatchID=4"), null when it is closed.
        public static string PushParameter;

        static CancellationTokenSource pushConnection;

        static void RegisterSoccerVRPlugin()
        {
            StopPersistentConnection();
            Add(SoccerVRPluginClass)
                .Answer("getBrightnessPercent", a => Percent(Brightness, MaxBrightness))
                .Do("setBrightnessPercent", a => Brightness = FromPercent(Int(a, 0), MaxBrightness))
                .Answer("getVolumePercent", a => Percent(Volume, MaxVolume))
                .Do("setVolumePercent", a =>
                {
                    Volume = FromPercent(Int(a, 0), MaxVolume);
                    // The app tells the viewer about every volume change.
                    Later(() => SendToPluginManager("SettingWindow_ReceiveNativeMessage^volume"));
                })
                .Sends("startPersistentConnection", a => StartPersistentConnection(Str(a, 0) ?? string.Empty))
                .Sends("stopPersistentConnection", a => StopPersistentConnection());
        }

        static int Percent(int value, int max) { return (int)Math.Round(value * 100.0 / max, MidpointRounding.AwayFromZero); }

        static int FromPercent(int percent, int max) { return (int)Math.Round(Math.Clamp(percent, 0, 100) * max / 100.0, MidpointRounding.AwayFromZero); }

        // The app's UnitySendMessage("PluginManager", "ReceiveNativeMessage", message).
        public static void SendToPluginManager(string message)
        {
            GameObject target = GameObject.Find("PluginManager");
            Console.Out.WriteLine("[host] UnitySendMessage PluginManager.ReceiveNativeMessage " + message + (target == null ? " (no receiver)" : ""));
            if (target != null) target.SendMessage("ReceiveNativeMessage", message);
        }

        // Asks GAME_SERVER's /Push<parameter> (every push of the match so far, a JSON array of {Path, Data}) each PushPollInterval and
        // sends each push that came after the connection opened as "VRData_ReceivePush^<push>", on the main thread.
        static void StartPersistentConnection(string parameter)
        {
            StopPersistentConnection();
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (string.IsNullOrEmpty(server))
            {
                NotHandled("SoccerVRPlugin", "startPersistentConnection (no GAME_SERVER)");
                return;
            }
            PushParameter = parameter;
            var cancel = new CancellationTokenSource();
            pushConnection = cancel;
            string url = server.TrimEnd('/') + "/Push" + parameter;
            // The pushes out before the connection opened are the review's part, not the connection's: counted as it opens.
            int sent = -1;
            try { using (var http = new HttpClient()) using (JsonDocument doc = JsonDocument.Parse(http.GetStringAsync(url).Result)) sent = doc.RootElement.GetArrayLength(); }
            catch (Exception) { }
            Task.Run(async () =>
            {
                using (var http = new HttpClient())
                {
                    while (!cancel.IsCancellationRequested)
                    {
                        try
                        {
                            string text = await http.GetStringAsync(url, cancel.Token);
                            using (JsonDocument doc = JsonDocument.Parse(text))
                            {
                                JsonElement[] pushes = new JsonElement[doc.RootElement.GetArrayLength()];
                                int n = 0;
                                foreach (JsonElement e in doc.RootElement.EnumerateArray()) pushes[n++] = e;
                                if (sent < 0) sent = pushes.Length;
                                for (; sent < pushes.Length; sent++)
                                {
                                    string message = "VRData_ReceivePush^" + pushes[sent].GetRawText();
                                    Later(() => { if (!cancel.IsCancellationRequested) SendToPluginManager(message); });
                                }
                            }
                            await Task.Delay(PushPollInterval, cancel.Token);
                        }
                        catch (OperationCanceledException) { }
                        catch (Exception e)
                        {
                            Console.Out.WriteLine("[host] SoccerVRPlugin push connection: " + e.Message);
                            try { await Task.Delay(PushPollInterval, cancel.Token); } catch (OperationCanceledException) { }
                        }
                    }
                }
            });
        }

        static void StopPersistentConnection()
        {
            if (pushConnection != null) pushConnection.Cancel();
            pushConnection = null;
            PushParameter = null;
        }
    }
}
