using UnityEngine;

/// <summary>
/// Colour conversions for the quaternary colour blocks.
/// </summary>
public static class QuaternaryColorTool
{
    /// <summary>
    /// 0xRRGGBB to an opaque colour; 0x55AAFF gives (1/3, 2/3, 1).
    /// </summary>
    public static Color FormHexColorToUnityColor(int hex)
    {
        return new Color32((byte)(hex >> 16), (byte)(hex >> 8), (byte)hex, 255);
    }
}
