using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using RallaLia.AssetBundles;
using RallaLia.ResourceManage;
using Object = UnityEngine.Object;

/// <summary>
/// Loads every resource the app names: views, prefabs, textures, materials, shaders and text from
/// Resources (kept by path until unloaded), audio through AudioResourceManager, and text files from
/// StreamingAssets or the device's data folder. A bundle resource (the Bundle_* types) is the asset
/// named Name in the bundle named Path: the bundle is downloaded from the scene-bundle URL prefix
/// into AssetBundleManager's cache the first time, and loaded from there.
/// </summary>
public class VRResourceManager : Singleton<VRResourceManager>, IResourceManager
{
    private Dictionary<string, Object> cache = new Dictionary<string, Object>();
    private AudioResourceManager audioManager = new AudioResourceManager();

    /// <summary>
    /// Where scene bundles are downloaded from, known once ApplicationSetting has asked the server.
    /// </summary>
    private string bundleUrl = string.Empty;

    /// <summary>
    /// Called once CinemaSceneManager.URL, the bundle URL prefix, is known.
    /// </summary>
    public void Init()
    {
        bundleUrl = CinemaSceneManager.URL;
    }

    /// <summary>
    /// A GameObject-type resource comes back as a new instance of its prefab; everything else is the
    /// shared asset. Text files outside Resources load only through LoadAsync.
    /// </summary>
    public Object Load(BaseResource resource)
    {
        if (resource is AudioResource)
        {
            return audioManager.Load(resource);
        }

        NormalResource normal = resource as NormalResource;
        if (normal != null && (IsFile(normal) || IsBundle(normal)))
        {
            // Files and bundles are read only through LoadAsync.
            Debug.LogError("[VRResourceManager] " + resource + " loads only through LoadAsync");
            return null;
        }

        Object asset;
        if (!cache.TryGetValue(resource.Path, out asset))
        {
            asset = Resources.Load(resource.Path, AssetType(normal));
            cache[resource.Path] = asset;
        }

        if (normal != null && normal.Type == NormalResource.NormalResType.NormalResType_GameObject)
        {
            return Instantiate(asset);
        }
        return asset;
    }

    /// <summary>
    /// Yields a finished LoadResult last, so the enumerator's Current is that result once it ends.
    /// Text files give their text as a string, with error set and a null result when the file
    /// cannot be read; progress gets the read's progress and bytes each frame until it is done.
    /// A bundle's download reports the same way, and once more with 1 when it is complete; a failed
    /// download sets error and leaves result null.
    /// </summary>
    public IEnumerator LoadAsync(BaseResource resource, Func<float, ulong, float> progress = null)
    {
        LoadResult result = new LoadResult();
        NormalResource normal = resource as NormalResource;

        if (normal != null && IsFile(normal))
        {
            WWW www = new WWW("file://" + FilePath(normal));
            while (!www.isDone)
            {
                if (progress != null)
                {
                    progress(www.progress, (ulong)www.bytesDownloaded);
                }
                yield return null;
            }
            if (string.IsNullOrEmpty(www.error))
            {
                result.result = www.text;
            }
            else
            {
                result.error = www.error;
            }
        }
        else if (normal != null && IsBundle(normal))
        {
            if (!AssetBundleManager.IsCached(resource.Path))
            {
                WWW www = new WWW(bundleUrl + resource.Path);
                while (!www.isDone)
                {
                    if (progress != null)
                    {
                        progress(www.progress, (ulong)www.bytesDownloaded);
                    }
                    yield return null;
                }
                if (string.IsNullOrEmpty(www.error))
                {
                    AssetBundleManager.SaveToCache(resource.Path, www.bytes);
                    if (progress != null)
                    {
                        progress(1f, (ulong)www.bytesDownloaded);
                    }
                }
                else
                {
                    result.error = www.error;
                    Debug.LogError("[VRResourceManager] " + bundleUrl + resource.Path + ": " + www.error);
                }
            }
            if (string.IsNullOrEmpty(result.error))
            {
                result.result = AssetBundleManager.LoadAssetBundle(resource.Path).LoadAsset(resource.Name, AssetType(normal));
            }
        }
        else
        {
            result.result = Load(resource);
        }

        result.isDone = true;
        yield return result;
    }

    /// <summary>
    /// A bundle resource unloads its whole bundle.
    /// </summary>
    public bool UnLoad(BaseResource resource)
    {
        if (resource is AudioResource)
        {
            return audioManager.UnLoad(resource);
        }
        NormalResource normal = resource as NormalResource;
        if (normal != null && IsBundle(normal))
        {
            AssetBundleManager.UnloadAssetBundle(resource.Path);
            return true;
        }
        return UnLoadPath(resource.Path);
    }

    public void UnLoadAll()
    {
        List<string> paths = new List<string>(cache.Keys);
        for (int i = 0; i < paths.Count; i++)
        {
            UnLoadPath(paths[i]);
        }
        audioManager.UnLoadAll();
    }

    /// <summary>
    /// Prefabs are only forgotten; Resources.UnloadAsset takes single assets, not GameObjects.
    /// </summary>
    private bool UnLoadPath(string path)
    {
        Object asset;
        if (!cache.TryGetValue(path, out asset))
        {
            return false;
        }
        cache.Remove(path);
        if (asset != null && !(asset is GameObject))
        {
            Resources.UnloadAsset(asset);
        }
        return true;
    }

    /// <summary>
    /// Views (UIResource) are prefabs.
    /// </summary>
    private static Type AssetType(NormalResource resource)
    {
        if (resource == null)
        {
            return typeof(GameObject);
        }
        switch (resource.Type)
        {
            case NormalResource.NormalResType.NormalResType_Texture:
            case NormalResource.NormalResType.NormalResType_Bundle_Texture:
                return typeof(Texture2D);
            case NormalResource.NormalResType.NormalResType_Shader:
                return typeof(Shader);
            case NormalResource.NormalResType.NormalResType_Text:
                return typeof(TextAsset);
            case NormalResource.NormalResType.NormalResType_Material:
            case NormalResource.NormalResType.NormalResType_Bundle_Material:
                return typeof(Material);
            default:
                return typeof(GameObject);
        }
    }

    private static bool IsFile(NormalResource resource)
    {
        return resource.Type == NormalResource.NormalResType.NormalResType_StreamingAssets_Text
            || resource.Type == NormalResource.NormalResType.NormalResType_Device_Text;
    }

    private static bool IsBundle(NormalResource resource)
    {
        return resource.Type == NormalResource.NormalResType.NormalResType_Bundle_Texture
            || resource.Type == NormalResource.NormalResType.NormalResType_Bundle_Prefab
            || resource.Type == NormalResource.NormalResType.NormalResType_Bundle_Material;
    }

    /// <summary>
    /// StreamingAssets text is read from the build's StreamingAssets; device text from the app's
    /// data folder on the device.
    /// </summary>
    private static string FilePath(NormalResource resource)
    {
        string folder = resource.Type == NormalResource.NormalResType.NormalResType_StreamingAssets_Text
            ? Application.streamingAssetsPath
            : Application.persistentDataPath;
        return Path.Combine(folder, resource.Path);
    }
}
