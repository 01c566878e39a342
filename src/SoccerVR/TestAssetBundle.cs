/*
 * Test component that creates the asset bundle and asset managers on Awake, initializes them one
 * after the other with a frame between, unloads the config bundle, and destroys both managers on
 * OnDestroy.
 */
using System.Collections;
using UnityEngine;

namespace SoccerVR
{
    public class TestAssetBundle : MonoBehaviour {

        void Awake()
        {
            VRSingleton<AssetBundleManager>.Create();
            VRSingleton<AssetManager>.Create();
        }

        void OnDestroy()
        {
            VRSingleton<AssetBundleManager>.Destroy();
            VRSingleton<AssetManager>.Destroy();
        }

        IEnumerator Start ()
        {
            yield return AssetBundleManager.Initialize();
            // Yielding 1 waits one frame.
            yield return 1;
            yield return AssetManager.Initialize();
            yield return 1;
            AssetBundleManager.UnloadAssetBundle("config");
        }
    }
}
