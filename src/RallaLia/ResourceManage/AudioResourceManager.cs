/*
 * Loads AudioClips from Resources and caches them by resource path, so repeated Load calls for one
 * path return the same clip until UnLoad or UnLoadAll releases it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RallaLia.ResourceManage
{
    public class AudioResourceManager : IResourceManager
    {
        private Dictionary<string, AudioClip> cacheClips = new Dictionary<string, AudioClip>();

        public AudioResourceManager() { }

        public UnityEngine.Object Load(BaseResource resource)
        {
            if (!cacheClips.ContainsKey(resource.Path))
            {
                // A null result from Resources.Load is cached too, so later calls for that path
                // return it without retrying.
                cacheClips[resource.Path] = Resources.Load<AudioClip>(resource.Path);
            }

            return cacheClips[resource.Path];
        }

        public IEnumerator LoadAsync(BaseResource resource, System.Func<float, ulong, float> progress = null)
        {
            return null;
        }

        public bool UnLoad(BaseResource resource)
        {
            if (cacheClips.ContainsKey(resource.Path))
            {
                AudioClip clip = cacheClips[resource.Path];

                // The entry is removed before the asset is unloaded, so the cache never holds an
                // unloaded clip.
                cacheClips.Remove(resource.Path);
                Resources.UnloadAsset(clip);

                return true;
            }


            return false;
        }

        public void UnLoadAll()
        {
            // Copies the clips, then clears the cache before unloading, so lookups made afterwards
            // miss rather than find released clips.
            List<AudioClip> clipList = new List<AudioClip>(cacheClips.Values);
            cacheClips.Clear();

            for (int i = 0; i < clipList.Count; ++i)
            {
                AudioClip clip = clipList[i];
                clipList[i] = null;
                Resources.UnloadAsset(clip);
            }
        }
    }
}
