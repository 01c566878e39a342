namespace RallaLia.ResourceManage
{
    public class UIResource : BaseResource
    {
        public UIResType Type { private set; get; }

        /// <summary>
        /// A view is a prefab path; a scene is a bare scene name. The name is derived from the path
        /// when left empty.
        /// </summary>
        public UIResource(string path, UIResType type, string name = "") : base(path, name)
        {
            Type = type;
        }

        public enum UIResType
        {
            UIResType_View,
            UIResType_Scene,
        }
    }
}
