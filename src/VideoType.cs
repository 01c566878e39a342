/// <summary>
/// Data holder pairing a title and id with a source value.
/// </summary>
public class VideoType
    {
        public string Title;
        public string Id;
        public VideoFrom From;


    }
