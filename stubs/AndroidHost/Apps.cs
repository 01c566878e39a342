// Stand-in for the launcher app's application, download, conversion and recording tools under com.dorvera.tools (not the real app).
using System;

namespace AndroidHost
{
    public static partial class LauncherApp
    {
        public static bool Recording;
        public static string MovieToken;   // the last token given by MovieSetToken

        static void ResetApps()
        {
            Recording = false;
            MovieToken = null;
        }

        static void RegisterApps()
        {
            // No apps are installed; SD sizes are the data folder's disk, in bytes.
            Add(Tools + "LocalApplicationTool")
                .Answer("GetLocalAppNum", a => 0)
                .Answer("GetLocalAppInfo", a => string.Empty)
                .Answer("GetLocalAppIcon", a => new byte[0])
                .Sends("OpenApplication")
                .Answer("getSDAvailableSize", a => AvailableBytes)
                .Answer("getSDTotalSize", a => TotalBytes);
            // Nothing installed, downloaded or downloading.
            Add(Tools + "DownLoadTool")
                .Answer("checkAppInstalled", a => false)
                .Answer("getDownloadingCount", a => 0)
                .Answer("isProcessing", a => false)
                .Answer("CheckHasDownloadApp", a => false)
                .Answer("GetDownloadInfo", a => new string[0])
                .Sends("StartDownload", "pauseDownload", "uninstallApk", "installApk");
            // Conversions pass the URL through.
            Add(Tools + "Convertor3DTool")
                .Sends("InitConfigure")
                .Answer("GetAbsolutionPath", a => Str(a, 2));
            Add(Tools + "CatMovieConvertor")
                .Sends("ConvertMovie", "ConverMovieWithEncryptedURL")
                .Answer("ConvertChargableMovie", a => Str(a, 0))
                .Sends("MovieSetToken", a => MovieToken = Str(a, 0));
            Add(Tools + "MediaProjector")
                .Sends("initParameter")
                .Sends("startRecord", a => Recording = true)
                .Sends("stopRecord", a => Recording = false)
                .Answer("isRecording", a => Recording);
        }
    }
}
