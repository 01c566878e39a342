/// <summary>
/// Data holder for one recommendation slot, combining display text, a resource key, the Recmd enums
/// and a page index.
/// </summary>
public class RecPos  
    {
        public string Id;
        public string Title;
        public string ImgUrl;
        public string Intro;
        public string ResKey;

        public Recmd.ResFrom ResFrom;
        public Recmd.ResCategory ResCategory;
        public Recmd.PicSize PicSize;
        public Recmd.PicTag PicTag;

        public int PageIdx;
        public string LivingStatus;

    }
