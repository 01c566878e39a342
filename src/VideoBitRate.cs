/// <summary>
/// String constants naming video bit-rate labels.
/// </summary>
public class VideoBitRate
    {
        public const string BITRATE_2K = "2K";
        public const string BITRATE_4K = "4K";
        public const string BITRATE_8P = "8P";
    }
