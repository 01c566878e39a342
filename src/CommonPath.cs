/*
 * Builds file locations under VRApplication.PersistDataPath. For example, GetApkSavePath("demo")
 * creates ApkFolder if needed and returns ApkFolder/demo.apk.
 */
using System.IO;
using RallaLia;



public class CommonPath  {

    public static class PathDefine
    {
        public static string GetApkSavePath(string apkName)
        {
            string otaPATH = Path.Combine(VRApplication.PersistDataPath, "ApkFolder");

            if (!Directory.Exists(otaPATH))
            {
                Directory.CreateDirectory(otaPATH);
            }

            return Path.Combine(otaPATH, apkName + ".apk");
        }

        /// <summary>
        /// These static paths are computed once and do not create their directories. The lowercase
        /// "apkfolder" is a separate folder from "ApkFolder" on case-sensitive file systems.
        /// </summary>
        public static string apkSavePath = Path.Combine(VRApplication.PersistDataPath, "apkfolder");

        public static string APP_LIBRARY_FILE_PATH = Path.Combine(VRApplication.PersistDataPath, "AppLibrary");
    }
}
