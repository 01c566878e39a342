// Stand-in for UnityEngine.SystemInfo and UnityEngine.Screen (engine stand-in, not Unity): a fixed Android VR device.
using System;
using System.IO;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string operatingSystem { get { return "Android OS 7.1.2 / API-25"; } }

        public static string deviceModel { get { return "Stand-in VR"; } }

        public static string deviceName { get { return "Stand-in VR"; } }

        public static int systemMemorySize { get { return 4096; } }

        // Made once per data folder and kept there.
        public static string deviceUniqueIdentifier
        {
            get
            {
                string path = Path.Combine(Application.DataFolder, "device-id");
                if (!File.Exists(path)) File.WriteAllText(path, Guid.NewGuid().ToString("N"));
                return File.ReadAllText(path).Trim();
            }
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;

        public static int height { get; private set; } = 1080;

        public static bool fullScreen { get; set; } = true;

        public static float dpi { get { return 480f; } }

        /// <summary>
        /// Unity applies a new resolution only after the current frame ends. Here width and height
        /// change at once.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }
}
