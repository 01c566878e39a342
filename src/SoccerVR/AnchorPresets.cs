namespace SoccerVR
{
    /// <summary>
    /// Where a RectTransform is anchored. Only XLua's generated adapters name it.
    /// </summary>
    public enum AnchorPresets
    {
    }
}
