namespace SoccerVR
{
    /// <summary>
    /// An asset's description as the Lua bridge hands it on (a value type: XLua reads it with
    /// ObjectTranslator.Get). Only XLua's generated adapters name it; no script reads its parts.
    /// </summary>
    public struct AssetInfo
    {
    }
}
