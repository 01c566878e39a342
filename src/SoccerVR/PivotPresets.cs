namespace SoccerVR
{
    /// <summary>
    /// Where a RectTransform's pivot sits. Only XLua's generated adapters name it.
    /// </summary>
    public enum PivotPresets
    {
    }
}
