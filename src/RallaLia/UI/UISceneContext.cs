using System;
using RallaLia.ResourceManage;

namespace RallaLia.UI
{
    /// <summary>
    /// Context of a scene. HomeContext is the view the scene opens first, and back on it leaves the
    /// scene. SceneScript is the UIScene type on the scene's root, or null for a scene without one.
    /// </summary>
    public class UISceneContext : BaseContext
    {
        public BaseContext HomeContext { get; set; }

        public Type SceneScript { get; private set; }

        public UISceneContext(UIResource uiRes, Type sceneScript = null) : base(uiRes)
        {
            SceneScript = sceneScript;
        }
    }
}
