using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SoccerVR
{
    /// <summary>
    /// The asset bundles the viewer has loaded, by name. This build ships its assets in
    /// Resources and no bundles, so Initialize finds none and the list stays empty.
    /// </summary>
    public class AssetBundleManager : VRSingleton<AssetBundleManager>
    {
        private static Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

        public static bool HasInitialized { get; private set; }

        public static IEnumerator Initialize()
        {
            yield return null;
            HasInitialized = true;
        }

        /// <summary>
        /// The asset from the first loaded bundle that has it, or null.
        /// </summary>
        public static T Load<T>(string name) where T : Object
        {
            foreach (AssetBundle bundle in bundles.Values)
            {
                T asset = bundle.LoadAsset<T>(name);
                if (asset != null)
                {
                    return asset;
                }
            }
            return null;
        }

        public static void UnloadAssetBundle(string name)
        {
            AssetBundle bundle;
            if (bundles.TryGetValue(name, out bundle))
            {
                bundle.Unload(false);
                bundles.Remove(name);
            }
        }
    }
}
