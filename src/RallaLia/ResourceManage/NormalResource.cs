/*
 * Describes loadable resources: BaseResource holds a path and a name, and NormalResource adds a
 * type tag from NormalResType, which defaults to texture.
 */
using UnityEngine;

namespace RallaLia.ResourceManage
{
    public class BaseResource
    {
        public BaseResource(string path, string name)
        {
            Path = path;
            if (!string.IsNullOrEmpty(name))
            {
                Name = name;
            }
            else
            {
                // Without a name, the text after the last '/' is used, so "ui/icons/star" gives
                // "star". A path with no '/' makes LastIndexOf return -1, so the whole path is
                // used.
                Name = path.Substring(path.LastIndexOf('/') + 1);
            }
        }

        /// <summary>
        /// The path is set only in the constructor, while Name stays writable.
        /// </summary>
        public string Path { private set; get; }

        public string Name { set; get; }

        public override string ToString()
        {
            return string.Format("path : {0}", Path);
        }
    }

    public class NormalResource : BaseResource
    {
        public NormalResType Type { private set; get; }

        public NormalResource(string path, NormalResType type = NormalResType.NormalResType_Texture, string name = "") : base(path, name)
        {
            Type = type;
        }

        public override string ToString()
        {
            return string.Format("path : {0}", Path);
        }

		public enum NormalResType
		{
			NormalResType_Texture,
			NormalResType_Prefab,
			NormalResType_GameObject,
			NormalResType_Shader,
			NormalResType_Text,
			NormalResType_Material,
			NormalResType_StreamingAssets_Text,
			NormalResType_Device_Text,
			NormalResType_Bundle_Texture,
			NormalResType_Bundle_Prefab,
			NormalResType_Bundle_Material,
		}
	}
}
