/*
 * Runs the startup chain: it starts the application, then initializes asset bundles, assets and
 * Lua scripts in that order, each in its own coroutine, and finally opens the first scene. If
 * bundle or asset setup fails, an error dialog is shown with the current step and the next step
 * passed as callbacks.
 */
using UnityEngine;
using System.Collections;

namespace SoccerVR {
  public class VRSplash : MonoBehaviour {

    void Start () {
      VRApplication.Start ();
      UpdateAssetBundleManifest ();
    }

    void UpdateAssetBundleManifest () {
      Debug.Log ("UpdateAssetBundleManifest");
      StartCoroutine (GetAssetBundleManifest ());
    }

    IEnumerator GetAssetBundleManifest () {
      yield return AssetBundleManager.Initialize ();
      if (AssetBundleManager.HasInitialized) {
        UpdateAssetManifest ();
      } else {
        VRSingleton<GlobalUIManager>.Instance.Show(Localization.Get(R.Lang.UpdateAppError), UpdateAssetBundleManifest, UpdateAssetManifest);
      }
    }

    void UpdateAssetManifest () {
      Debug.Log ("UpdateAssetManifest");
      StartCoroutine (GetAssetManifest ());
    }

    IEnumerator GetAssetManifest () {
      // Yielding a non-null value waits one frame before the next step starts.
      yield return 1;
      yield return AssetManager.Initialize ();
      if (AssetManager.HasInitialized) {
        UpdateLuaScripts ();
      } else {
        VRSingleton<GlobalUIManager>.Instance.Show(Localization.Get(R.Lang.UpdateAppError), UpdateAssetManifest, UpdateLuaScripts);
      }
    }

    void UpdateLuaScripts () {
      Debug.Log ("UpdateLuaScripts");
      StartCoroutine (GetLuaScripts ());
    }

    IEnumerator GetLuaScripts () {
      yield return 1;
      yield return LuaManager.Initialize ();
      // The first scene loads whether or not Lua initialization succeeded.
      VRApplication.GotoFirstScene ();
    }
  }
}
