using System.Collections.Generic;
using LitJson;

/// <summary>
/// 互动剧 (dynamic program, dynaprogram/findByCode). The player maps the whole reply
/// {code, data} with JsonMapper.ToObject, which fills only the story in data; ShopWindowModel
/// parses data with ParseJson, which also fills the program fields for the detail page.
/// </summary>
public class CinemaInteractData : FilmDetailData
{
    public StoryData data;

    public class StoryData
    {
        /// <summary>
        /// 0 shows the choices as a list, 1 as hotspots.
        /// </summary>
        public int interactMode;
        public NODES startNode;
        public List<NODES> nodes = new List<NODES>();
        /// <summary>
        /// In seconds.
        /// </summary>
        public int duration;
        public string centerPic;
        public string radius;
    }

    public override void ParseJson(JsonData jdata)
    {
        base.ParseJson(jdata);
        data = JsonMapper.ToObject<StoryData>(jdata.ToJson());
    }

    /// <summary>
    /// An interactive show that starts with the start node's medias.
    /// </summary>
    public override VideoDetail GetDetail()
    {
        VideoDetail detail = base.GetDetail();
        detail.IsInteractShow = true;
        detail.Medias.Clear();
        detail.Url = null;
        for (int i = 0; i < data.startNode.mediaDtos.Count; i++)
        {
            NODES.MediaDto dto = data.startNode.mediaDtos[i];
            VideoDetail.Media media = new VideoDetail.Media();
            media.Format = dto.renderType.ToUpper();
            media.BitRate = dto.resolution.ToUpper();
            media.Url = dto.playUrl;
            detail.Medias.Add(media);
            if (dto.source == "vr" || dto.source == "moguv")
            {
                detail.Url = dto.playUrl;
            }
        }
        detail.playMediaIndex = detail.Medias.Count - 1;
        return detail;
    }
}
