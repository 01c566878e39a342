/*
 * Creates a bilinear, clamped ETC_RGB4 texture without mipmaps, sized w by h and 0 by 0 by
 * default.
 */
using UnityEngine;

public static class TextureUtil
{
    public static Texture2D CreateEmptyTexture(int w = 0,int h =0)
    {
        Texture2D texture2D = null;
        texture2D = new Texture2D(w,h,TextureFormat.ETC_RGB4,false);
        texture2D.filterMode = FilterMode.Bilinear;
        texture2D.wrapMode = TextureWrapMode.Clamp;
        return texture2D;



    }
}
