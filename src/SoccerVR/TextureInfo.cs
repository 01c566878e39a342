namespace SoccerVR
{
    /// <summary>
    /// The viewer's description of a texture. Only XLua's generated adapters name it; the launcher's
    /// TextureInfo is another class in the global namespace.
    /// </summary>
    public class TextureInfo
    {
    }
}
