using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SoccerVR
{
    /// <summary>
    /// Web images of the viewer (team logos, player pictures), kept in memory by URL once loaded.
    /// A name that is not a URL ("Texture\DefaultIcon") is one of the app's own textures.
    /// </summary>
    public class TextureManager : VRSingleton<TextureManager>
    {
        private Dictionary<string, Texture> memory = new Dictionary<string, Texture>();

        /// <summary>
        /// The texture already loaded for url, or null. The size is what the caller will show; the
        /// image is kept at the size it was loaded in.
        /// </summary>
        public Texture FindInMemory(string url, int width, int height)
        {
            Texture tex;
            memory.TryGetValue(url, out tex);
            return tex;
        }

        /// <summary>
        /// Loads url, or gives the texture in memory at once. As in FindInMemory, the size is the
        /// caller's (-1: the image's own); the image is loaded as it is.
        /// </summary>
        public static TexureResult LoadAsync(string url, int width, int height)
        {
            TexureResult r = new TexureResult();
            Texture tex = Instance.FindInMemory(url, width, height);
            if (tex != null)
            {
                r.result = tex;
                r.isDone = true;
            }
            else if (!url.Contains("://"))
            {
                r.result = AssetManager.Load<Texture>(url);
                if (r.result == null)
                {
                    r.error = "no texture " + url;
                }
                r.isDone = true;
            }
            else
            {
                Instance.StartCoroutine(Instance.Download(url, width, height, r));
            }
            return r;
        }

        private IEnumerator Download(string url, int width, int height, TexureResult r)
        {
            WWW www = new WWW(url);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                Texture2D tex = www.texture;
                memory[url] = tex;
                r.result = tex;
            }
            else
            {
                r.error = www.error;
                Debug.LogWarning("[TextureManager] " + url + " : " + www.error);
            }
            r.isDone = true;
        }
    }
}
