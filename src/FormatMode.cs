/// <summary>
/// Frame layout of a video: flat, side-by-side 3D, top-bottom 3D, or half.
/// </summary>
public enum FormatMode
{
    FM_2D,
    FM_3DLR,
    FM_3DUD,
    FM_HALF,
}
