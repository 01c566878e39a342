/*
 * Full record of a video: price, trial and package flags, descriptive text, live state, local file
 * data, shop-window container fields and a list of media variants. GetBriefInDetail copies a
 * subset into a VideoBrief, including the chargeable and live fields that VideoBrief.GetDetail
 * leaves out. GetVideoFormat looks up the format of the variant whose URL equals the current Url.
 */
using System;
using System.Collections.Generic;

public class VideoDetail
{
    public bool IsPayment;
    public float VedioPrice;
    public long VedioTryTime;

    public bool IsVideoPackage;

    public string Title;
    public string Id;
    public string ImgUrl;
    public string Url;
    public int playMediaIndex;

    public string Score;
    public string Intro;
    public string Tag;
    public string Area;
    public string Years;
    public string Length;
    public VideoFrom VideoFrom;
    public bool IsInteractShow;

    public bool Chargeable;
    public LiveStatus LivingStatus;
    public DateTime BeginTime;

    public string LocalPath;
    public string Size;
    public string loadsize;



    public string ContainerCode;
    public string linkValueInContainer;
    /// <summary>
    /// Defaults to ShowPlace when no container type is assigned.
    /// </summary>
    public ShopWindowType ContainerStype = ShopWindowType.ShowPlace;

    public const string VideoFlag = "&flag=.";

    public List<Media> Medias = new List<Media>();

    public struct Media
    {
        public string Type;
        public string BitRate;
        public string Format;
        public string Url;
        public string BitType;
    }


    public VideoBrief GetBriefInDetail()
    {
        VideoBrief brief = new VideoBrief();

        brief.Title = Title;
        brief.Id = Id;
        brief.Score = Score;
        brief.ImgUrl = ImgUrl;
        brief.VideoFrom = VideoFrom;
        brief.LocalPath = LocalPath;
        brief.Size = Size;

        brief.LivingStatus = LivingStatus;
        brief.BeginTime = BeginTime;
        brief.Chargeable = Chargeable;
        return brief;
    }


    public string GetVideoFormat()
    {

        if (Url == null)
        {
            return string.Empty;
        }

        // For Url "a" and Medias holding {Url "a", Format "360_2D"}, this returns "360_2D". A null
        // Url or no matching variant returns an empty string, and the first match wins.
        if (Medias.Count > 0 && Medias.Exists(x => { return x.Url == Url; }))
        {
            return Medias.Find(x => { return x.Url == Url; }).Format;
        }
        return string.Empty;
    }
}
