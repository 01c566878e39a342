using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace SoccerVR
{
    /// <summary>
    /// Shows an image in the object's RawImage: from memory at once, else when it has loaded.
    /// When the load fails, the app's texture defaultTexture ("Texture\DefaultIcon") is shown.
    /// A newer Load replaces one still running.
    /// </summary>
    public class UITextureHandler : MonoBehaviour
    {
        private string url;

        public void Load(string url, string defaultTexture = "")
        {
            this.url = url;
            StopAllCoroutines();
            StartCoroutine(LoadTexture(url, defaultTexture));
        }

        private IEnumerator LoadTexture(string url, string defaultTexture)
        {
            TexureResult r = TextureManager.LoadAsync(url, -1, -1);
            yield return r;
            if (this.url != url)
            {
                yield break;
            }
            if (string.IsNullOrEmpty(r.error))
            {
                GetComponent<RawImage>().texture = r.result;
            }
            else if (!string.IsNullOrEmpty(defaultTexture))
            {
                GetComponent<RawImage>().texture = AssetManager.Load<Texture>(defaultTexture);
            }
        }
    }
}
