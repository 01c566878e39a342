using System.Collections;
using UnityEngine;

/// <summary>
/// Downloads web images. Each call returns a TexureResult at once; it is done when the download
/// ends, with texture and texture2D set, or with error set and no texture.
/// </summary>
public class TextureManager : Singleton<TextureManager>
{
    /// <summary>
    /// The image is fetched through the image service resized to width x height; -1 asks for the
    /// original, fetched from url itself.
    /// </summary>
    public static TexureResult LoadAsync(string url, int width = -1, int height = -1)
    {
        TexureResult result = new TexureResult();
        Singleton<TextureManager>.Instance.StartCoroutine(Download(url, width, height, result));
        return result;
    }

    /// <summary>
    /// A user's avatar, loaded like any other image.
    /// </summary>
    public static TexureResult LoadHeadIconAsync(string url, int width, int height)
    {
        return LoadAsync(url, width, height);
    }

    private static IEnumerator Download(string url, int width, int height, TexureResult result)
    {
        string address = url;
        if (width != -1 && height != -1)
        {
            address = string.Format(HttpUrlDef.Instance.Texture, width, height, WWW.EscapeURL(url));
        }

        WWW www = new WWW(address);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            result.texture2D = www.texture;
            result.texture = result.texture2D;
        }
        else
        {
            result.error = www.error;
            Debug.LogWarning("[TextureManager] " + address + " : " + www.error);
        }
        result.isDone = true;
    }
}
