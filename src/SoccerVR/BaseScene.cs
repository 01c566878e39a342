using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SoccerVR
{
    /// <summary>
    /// A scene's script, on the scene's root. SceneManager runs it in this order: Preload (before
    /// anything is waited for), Wait (data and checks, as a coroutine), Loaded; Unload when another
    /// scene replaces it or the viewer is left; SceneReturn on the back key.
    /// </summary>
    public abstract class BaseScene : MonoBehaviour, IScene
    {
        private MsgDispather<object> events = new MsgDispather<object>();
        private UIManager uiRoot;
        private SceneConfig config;
        protected List<MonoBehaviour> widgets = new List<MonoBehaviour>();
        protected List<Action> detachers = new List<Action>();

        public MsgDispather<object> Events
        {
            get { return events; }
        }

        /// <summary>
        /// Made on first use: a child object "UIRoot" that holds the scene's windows.
        /// </summary>
        public UIManager UIRoot
        {
            get
            {
                if (uiRoot == null)
                {
                    GameObject go = new GameObject("UIRoot");
                    go.transform.SetParent(transform, false);
                    uiRoot = go.AddComponent<UIManager>();
                    uiRoot.scene = this;
                }
                return uiRoot;
            }
        }

        /// <summary>
        /// The window layouts of this scene, read on first use from the asset Config\&lt;scene type&gt;.
        /// </summary>
        public SceneConfig Config
        {
            get
            {
                if (config == null)
                {
                    config = SceneConfig.Load("Config\\" + GetType().Name);
                }
                return config;
            }
        }

        /// <summary>
        /// The first widget of type T, or default when there is none.
        /// </summary>
        public T Get<T>()
        {
            for (int i = 0; i < widgets.Count; ++i)
            {
                if (widgets[i] is T)
                {
                    return (T)(object)widgets[i];
                }
            }
            return default(T);
        }

        // A scene's script that is enabled is the current scene, also in a scene opened by itself
        // (and whatever Awake the scene has).
        private void OnEnable()
        {
            SceneManager.current = this;
        }

        public abstract IEnumerator Wait();

        protected abstract void OnPreload();

        protected abstract void OnLoaded();

        protected abstract void OnUnload();

        protected abstract void OnSceneReturn();

        protected virtual void Preload(object bundle = null)
        {
            OnPreload();
        }

        protected void Loaded()
        {
            OnLoaded();
        }

        /// <summary>
        /// OnUnload, then every widget is detached, newest first.
        /// </summary>
        protected void Unload()
        {
            OnUnload();
            for (int i = detachers.Count - 1; i >= 0; --i)
            {
                detachers[i]();
            }
            detachers.Clear();
            widgets.Clear();
        }

        internal void RunPreload(object bundle) { Preload(bundle); }

        internal void RunLoaded() { Loaded(); }

        internal void RunUnload() { Unload(); }

        internal void RunSceneReturn() { OnSceneReturn(); }

        /// <summary>
        /// Runs action at the next frame, unless the scene is gone by then.
        /// </summary>
        public void InvokeNextFrame(Action action)
        {
            StartCoroutine(NextFrame(action));
        }

        private IEnumerator NextFrame(Action action)
        {
            yield return null;
            action();
        }
    }

    public abstract class BaseScene<TScene> : BaseScene where TScene : BaseScene<TScene>
    {
        /// <summary>
        /// Loads the scene sceneName, whose script is TScene.
        /// </summary>
        public static void Goto(string sceneName)
        {
            SceneManager.Goto(sceneName, typeof(TScene), null);
        }

        /// <summary>
        /// Adds widget T to the scene's object and attaches it; it is detached on Unload.
        /// </summary>
        public T CreateSceneWidget<T>() where T : ISceneWidget<TScene>
        {
            T widget = gameObject.AddComponent<T>();
            widget.CurScene = (TScene)this;
            widgets.Add(widget);
            detachers.Add(widget.OnDetach);
            widget.OnAttach();
            return widget;
        }
    }

    /// <summary>
    /// A scene that is given a bundle of type TBundle when it is entered.
    /// </summary>
    public abstract class BaseScene<TScene, TBundle> : BaseScene<TScene> where TScene : BaseScene<TScene>
    {
        public static void Goto(string sceneName, TBundle bundle)
        {
            SceneManager.Goto(sceneName, typeof(TScene), bundle);
        }

        protected abstract void OnPreload(TBundle bundle);

        protected sealed override void OnPreload()
        {
        }

        protected override void Preload(object bundle = null)
        {
            OnPreload((TBundle)bundle);
        }
    }
}
