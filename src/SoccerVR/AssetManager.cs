using System.Collections;
using UnityEngine;

namespace SoccerVR
{
    /// <summary>
    /// The viewer's assets by name, with backslashes ("Prefabs\WarnInfo"): an asset of a loaded
    /// bundle of AssetBundleManager, else the one the app ships in Resources.
    /// </summary>
    public class AssetManager : VRSingleton<AssetManager>
    {
        public static bool HasInitialized { get; private set; }

        /// <summary>
        /// Waits until AssetBundleManager has its bundles; the assets are ready then.
        /// </summary>
        public static IEnumerator Initialize()
        {
            HasInitialized = false;
            while (!AssetBundleManager.HasInitialized)
            {
                yield return null;
            }
            HasInitialized = true;
        }

        public static T Load<T>(string name) where T : Object
        {
            T asset = AssetBundleManager.Load<T>(name);
            if (asset == null)
            {
                asset = Resources.Load<T>(name.Replace('\\', '/'));
            }
            return asset;
        }
    }
}
