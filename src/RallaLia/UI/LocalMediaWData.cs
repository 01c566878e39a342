/*
 * A local media item built from JSON, holding its title, id, picture path, file path and size in
 * bytes.
 */
using LitJson;
using System;
namespace RallaLia.UI
{
    public class LocalMediaWData : WData
    {
        public string Title;
        public string Id;
        public string ImgUrl;
        public string LocalPath;
        public Int64 Size;
        /// <summary>
        /// Always Local; ParseJson does not change it.
        /// </summary>
        public VideoFrom VideoFrom = VideoFrom.Local;
        /// <summary>
        /// Each key is read with a second argument to GetValue: "Test" for the strings and 0 for
        /// size.
        /// </summary>
        public override void ParseJson(LitJson.JsonData data)
        {
            Title = data.GetValue("name", "Test");
            Id = data.GetValue("id", "Test");
            ImgUrl = data.GetValue("picPath", "Test");
            LocalPath = data.GetValue("path", "Test");
            Size = data.GetValue("size", (Int64)0);
        }
    }
}
