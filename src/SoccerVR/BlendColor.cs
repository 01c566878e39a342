namespace SoccerVR
{
    /// <summary>
    /// A colour blend. Only XLua's generated adapters name it, for the type of its blend mode.
    /// </summary>
    public class BlendColor
    {
        public enum BlendMode
        {
        }
    }
}
