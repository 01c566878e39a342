using UnityEngine;

namespace SoccerVR
{
    /// <summary>
    /// A scene's window root. A window of type T comes from the prefab Prefabs\UI\&lt;name&gt;, the
    /// type's name without its "Window" ending (NavigationWindow: Prefabs\UI\Navigation), and
    /// starts hidden.
    /// </summary>
    public class UIManager : MonoBehaviour
    {
        private const string PrefabFolder = "Prefabs\\UI\\";

        public IScene scene;

        public T CreateWindow<T>() where T : UIWindow
        {
            T win = Instantiate<T>();
            win.Create();
            return win;
        }

        public T CreateWindow<T>(object param) where T : UIWindow
        {
            T win = Instantiate<T>();
            win.Create(param);
            return win;
        }

        /// <summary>
        /// Sends msg (a WindowMsgDef) to every window of the scene, hidden ones too: those made here
        /// and those the scene holds itself (the floating video menu).
        /// </summary>
        public void BroadcastWindowMessage(int msg)
        {
            UIWindow[] targets = ((Component)scene).GetComponentsInChildren<UIWindow>(true);
            for (int i = 0; i < targets.Length; ++i)
            {
                if (targets[i] != null)
                {
                    targets[i].ReceiveMessage(msg, null);
                }
            }
        }

        private T Instantiate<T>() where T : UIWindow
        {
            string name = typeof(T).Name;
            if (name.EndsWith("Window"))
            {
                name = name.Substring(0, name.Length - "Window".Length);
            }
            GameObject go = UITools.AddChild(gameObject, AssetManager.Load<GameObject>(PrefabFolder + name));
            T win = go.GetComponent<T>();
            win.scene = scene;
            return win;
        }
    }
}
