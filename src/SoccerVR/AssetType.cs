namespace SoccerVR
{
    /// <summary>
    /// The kind of an asset, as the Lua bridge passes it. Only XLua's generated adapters name it.
    /// </summary>
    public enum AssetType
    {
    }
}
