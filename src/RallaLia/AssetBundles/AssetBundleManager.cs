using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace RallaLia.AssetBundles
{
    /// <summary>
    /// The downloaded asset bundles. VRResourceManager.LoadAsync downloads a bundle once and keeps it
    /// as a file in the cache folder (temporaryCachePath/AssetBundles, named after the bundle); a
    /// bundle loaded from there stays loaded until UnloadAssetBundle.
    /// </summary>
    public static class AssetBundleManager
    {
        private static Dictionary<string, AssetBundle> loadedBundles = new Dictionary<string, AssetBundle>();

        private static string CachePath
        {
            get { return Path.Combine(Application.temporaryCachePath, "AssetBundles"); }
        }

        public static bool IsCached(string bundleName)
        {
            return File.Exists(BundleFile(bundleName));
        }

        public static void SaveToCache(string bundleName, byte[] bytes)
        {
            Directory.CreateDirectory(CachePath);
            File.WriteAllBytes(BundleFile(bundleName), bytes);
        }

        /// <summary>
        /// The cached bundle, loaded on its first call; null when it is not cached.
        /// </summary>
        public static AssetBundle LoadAssetBundle(string bundleName)
        {
            AssetBundle bundle;
            if (!loadedBundles.TryGetValue(bundleName, out bundle))
            {
                bundle = AssetBundle.LoadFromFile(BundleFile(bundleName));
                if (bundle != null)
                {
                    loadedBundles[bundleName] = bundle;
                }
            }
            return bundle;
        }

        /// <summary>
        /// The assets already taken from the bundle stay alive, and the cached file stays.
        /// </summary>
        public static void UnloadAssetBundle(string bundleName)
        {
            AssetBundle bundle;
            if (loadedBundles.TryGetValue(bundleName, out bundle))
            {
                loadedBundles.Remove(bundleName);
                bundle.Unload(false);
            }
        }

        private static string BundleFile(string bundleName)
        {
            return Path.Combine(CachePath, bundleName);
        }
    }
}
