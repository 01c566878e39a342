namespace RallaLia.Data
{
    /// <summary>
    /// One play address of a movie the host app sends (an entry of "path"): quality code
    /// ("bittype", e.g. SD/HD), its URL and the render type of that source.
    /// </summary>
    public class PlayModelApp
    {
        public string Quality;
        public string Url;
        public string renderType;
    }
}
