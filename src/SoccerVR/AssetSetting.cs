namespace SoccerVR
{
    /// <summary>
    /// The asset loaders' settings. Only XLua's generated adapters name it, for its log mode and
    /// the log callback's message type.
    /// </summary>
    public class AssetSetting
    {
        public enum LogMode
        {
        }

        public enum LogType
        {
        }
    }
}
