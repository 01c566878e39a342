/*
 * Gives this object's MeshRenderer a new unlit material and fills its texture from texturePath. A
 * synchronous AssetManager lookup is tried first. If it returns null, the texture is loaded
 * asynchronously, and on error one more attempt loads a default texture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace SoccerVR
{
    public class DynamicLoadTexture : MonoBehaviour
    {
        [SerializeField]
        private string texturePath;
        
        MeshRenderer renderer;
        Material target;

        // Use this for initialization
        void Start () {
            target = new Material(Shader.Find("Unlit/Texture"));
            renderer= gameObject.GetComponent<MeshRenderer>();
            renderer.material = target;
            LoadTexture(texturePath);
        }

        private void LoadTexture(string url)
        {
            var Download = AssetManager.Load<Texture>(url);
            if(Download == null)
            {
                StartCoroutine(LoadAsync(url, @"Texture\DefaultCommon"));
            }
            else
            {
                target.mainTexture = Download;
            }
        }
        

        /// <summary>
        /// The backup attempt starts without a backup of its own, so loading stops after one
        /// fallback.
        /// </summary>
        private IEnumerator LoadAsync(string url, string backup = "")
        {
            TexureResult r = TextureManager.LoadAsync(url, -1, -1);
            // Yielding the result waits for TextureManager to finish before error and result are
            // read.
            yield return r;
            if (string.IsNullOrEmpty(r.error))
            {
                target.mainTexture = r.result;
            }
            else if (!string.IsNullOrEmpty(backup))
            {
                StartCoroutine(LoadAsync(backup));
            }
        }
    }
}
