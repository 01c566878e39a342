using System.Collections.Generic;

/// <summary>
/// 互动剧的一个节点: a branch movie, mapped by LitJson from the dynamic program reply. Numbers the
/// player parses itself (tipTime, xyz) come as strings.
/// </summary>
public class NODES
{
    public string code;
    public string title;
    /// <summary>
    /// 互动提示语
    /// </summary>
    public string tip;
    /// <summary>
    /// When the choice shows; the player keeps a tenth of it. Null means never.
    /// </summary>
    public string tipTime;
    /// <summary>
    /// Codes of the next nodes, joined by '-'.
    /// </summary>
    public string childrenCode;
    /// <summary>
    /// The child played when the viewer chooses nothing.
    /// </summary>
    public string defaultItem;
    /// <summary>
    /// "0" or null hides the default child among the choices.
    /// </summary>
    public string defaultVisible;
    public string smallPic;
    /// <summary>
    /// Hotspot position in hotspot mode; z is also its scale.
    /// </summary>
    public XYZ xyz;
    public List<MediaDto> mediaDtos = new List<MediaDto>();

    public class XYZ
    {
        public string x;
        public string y;
        public string z;
    }

    public class MediaDto
    {
        public string renderType;
        public string resolution;
        public string playUrl;
        /// <summary>
        /// "vr" or "moguv" is the one played.
        /// </summary>
        public string source;
    }
}
