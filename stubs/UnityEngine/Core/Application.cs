// Stand-in for UnityEngine.Application (engine stand-in, not Unity): an Android player whose data lie in GAME_DATA.
using System;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }

    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static event LogCallback logMessageReceivedThreaded;

        public static event Action quitting;

        internal static void RaiseLog(string condition, string stack, LogType type)
        {
            logMessageReceived?.Invoke(condition, stack, type);
            logMessageReceivedThreaded?.Invoke(condition, stack, type);
        }

        [Obsolete] public static void RegisterLogCallback(LogCallback handler) { logMessageReceived += handler; }

        // The data folder: GAME_DATA, else a folder in the system's temp.
        public static string DataFolder
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "gamesmedia-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        // The project's Assets folder: GAME_ASSETS, else the nearest Assets/ above the program, else the
        // Assets/ of the sources this stand-in was built from.
        public static string AssetsFolder
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_ASSETS");
                if (!string.IsNullOrEmpty(dir)) return dir;
                for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                    if (Directory.Exists(Path.Combine(d.FullName, "Assets")) && File.Exists(Path.Combine(d.FullName, "GamesMedia.sln")))
                        return Path.Combine(d.FullName, "Assets");
                foreach (AssemblyMetadataAttribute a in typeof(Application).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>())
                    if (a.Key == "AssetsDir") return Path.GetFullPath(a.Value);
                return Path.Combine(Directory.GetCurrentDirectory(), "Assets");
            }
        }

        static string Sub(string name)
        {
            string dir = Path.Combine(DataFolder, name);
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Always reports Android, whatever machine runs the program; Unity returns the platform
        /// actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static string persistentDataPath { get { return Sub("persistent"); } }

        public static string temporaryCachePath { get { return Sub("cache"); } }

        public static string dataPath { get { return AssetsFolder; } }

        public static string streamingAssetsPath { get { return Path.Combine(AssetsFolder, "StreamingAssets"); } }

        public static string version { get; set; } = "1.0.0";

        public static string unityVersion { get { return "5.6.0f3"; } }

        public static string identifier { get { return "com.dorvera.vrvideo"; } }

        public static string bundleIdentifier { get { return identifier; } }

        public static string productName { get { return "GamesMedia"; } }

        public static string companyName { get { return "Dorvera"; } }

        public static bool isPlaying { get { return true; } }

        public static bool isEditor { get { return false; } }

        public static bool isMobilePlatform { get { return true; } }

        public static bool isFocused { get { return true; } }

        public static bool runInBackground { get; set; }

        public static int targetFrameRate { get; set; } = -1;

        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;

        /// <summary>
        /// Fixed to Simplified Chinese here; Unity reads the language from the operating system.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.ChineseSimplified; } }

        /// <summary>
        /// Settable and fixed to a local network here; in Unity this is read-only and follows the
        /// device's actual connection.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void Quit()
        {
            quitting?.Invoke();
            EngineLoop.Quit();
        }

        /// <summary>
        /// Only prints the address to standard output; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Console.Out.WriteLine("[host] OpenURL " + url); }

        [Obsolete] public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }

        [Obsolete] public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }

        [Obsolete] public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
    }
}
