// Stand-in for the launcher app's message ends (not the real app): AndroidMessageCenter, ToolLoader, LauncherTool, XunfeiTool, SplitPlayerTool and RenderActivity print what they get.
using System;

namespace AndroidHost
{
    public static partial class LauncherApp
    {
        public const string SplitPlayerToolClass = "com.rallalia.biz.unity.vrone.SplitPlayerTool";
        public const string RenderActivityClass = "com.dorvera.vrone.RenderActivity";

        // The player events SplitPlayerTool.getInstance() receives (APPMessageOperate's event names).
        public static readonly string[] PlayerEvents =
        {
            "onPaused", "onStarted", "onBufferingUpdate", "onBuffering", "onBufferingOff", "onDefinitionChange", "onCompleted",
            "onPrepared", "onProgress", "onPreparing", "onError", "onToast", "onClearToast",
        };

        public static bool Listening;       // speech recognition started and not stopped
        public static bool LaunchFinished;
        public static string Toast;         // the toast shown by onToast, null after onClearToast

        static void ResetMessages()
        {
            Listening = false;
            LaunchFinished = false;
            Toast = null;
        }

        static void RegisterMessages()
        {
            Add(Tools + "AndroidMessageCenter").Sends("SendMessageToAndroid");
            Add(Tools + "ToolLoader").Sends("AddMessage");
            Add(Tools + "LauncherTool").Sends("LaunchFinish", a => LaunchFinished = true);
            Add(Tools + "XunfeiTool")
                .Sends("StartLinsten", a => Listening = true)
                .Sends("StopLinsten", a => Listening = false);

            var player = new JavaClass(SplitPlayerToolClass)
                .Sends(PlayerEvents)
                .Sends("onToast", a => Toast = Str(a, 0))
                .Sends("onClearToast", a => Toast = null);
            Add(SplitPlayerToolClass).Answer("getInstance", a => player);

            var activity = new JavaClass(RenderActivityClass)
                .Sends("StartLinsten", a => Listening = true)
                .Sends("StopListen", a => Listening = false);
            Add(RenderActivityClass).Fields["currentInstance"] = activity;
        }
    }
}
