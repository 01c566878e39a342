using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using RallaLia.ResourceManage;

namespace RallaLia.UI
{
    /// <summary>
    /// Keeps a stack of scene contexts and, for the scene on top, a stack of view contexts. A view
    /// context instantiates its prefab under ViewRoot(); a scene context loads the scene named by
    /// its resource. Showing another scene closes the current scene's views and remembers them, so
    /// that the scene can rebuild them with RestoreView when it is entered again.
    /// </summary>
    public class ContextManager : Singleton<ContextManager>
    {
        /// <summary>
        /// Child of the scene's root that holds the views.
        /// </summary>
        private const string VIEW_ROOT = "ViewRoot";

        private class ViewEntry
        {
            public BaseContext context;
            public BaseView view;
            public bool paused;
        }

        private class SceneEntry
        {
            public BaseContext context;
            public UIScene scene;
            /// <summary>
            /// Views that were open when another scene was shown over this one, bottom first.
            /// </summary>
            public List<BaseContext> savedViews = new List<BaseContext>();
        }

        private List<SceneEntry> sceneStack = new List<SceneEntry>();
        private List<ViewEntry> viewStack = new List<ViewEntry>();

        /// <summary>
        /// When set, OnBack calls it instead of closing anything.
        /// </summary>
        public Action OnCustomBack { get; set; }

        /// <summary>
        /// Called by OnBack when the last scene would be left.
        /// </summary>
        public Action OnScnenStackWillEmpty { get; set; }

        public BaseContext ActiveScene
        {
            get { return sceneStack.Count > 0 ? TopScene.context : null; }
        }

        /// <summary>
        /// The view on top, or the active scene when no view is open.
        /// </summary>
        public BaseContext ActiveContext
        {
            get { return viewStack.Count > 0 ? TopView.context : ActiveScene; }
        }

        private SceneEntry TopScene
        {
            get { return sceneStack[sceneStack.Count - 1]; }
        }

        private ViewEntry TopView
        {
            get { return viewStack[viewStack.Count - 1]; }
        }

        /// <summary>
        /// The views' parent in the active scene, or null when the scene has no root of its name.
        /// </summary>
        public Transform ViewRoot()
        {
            GameObject sceneRoot = GameObject.Find("/" + SceneManager.GetActiveScene().name);
            if (sceneRoot == null)
            {
                return null;
            }
            return sceneRoot.transform.Find(VIEW_ROOT);
        }

        public void Show(BaseContext context)
        {
            if (context.UIRes.Type == UIResource.UIResType.UIResType_Scene)
            {
                ShowScene(context);
            }
            else
            {
                ShowView(context);
            }
        }

        /// <summary>
        /// Closes the view on top and resumes the one below if it was paused. A view closed so
        /// keeps no recover snapshot: only a view closed by a scene change is rebuilt from one.
        /// </summary>
        public void PopView()
        {
            ViewEntry top = TopView;
            viewStack.RemoveAt(viewStack.Count - 1);
            top.view.OnExit(top.context);
            top.context.PopBundle(GlobalDefine.CONTEXT_BUNDLE_KEY_DETAILVIEW_RECOVERDATA);
            top.context.PopBundle(GlobalDefine.CONTEXT_BUNDLE_KEY_HISTORY_RECOVERDATA);
            if (viewStack.Count > 0 && TopView.paused)
            {
                TopView.paused = false;
                TopView.view.OnResume(TopView.context);
            }
        }

        /// <summary>
        /// Closes the view on top and shows context in its place; the view below stays as it was.
        /// </summary>
        public void ReplaceView(BaseContext context)
        {
            ViewEntry top = TopView;
            viewStack.RemoveAt(viewStack.Count - 1);
            top.view.OnExit(top.context);
            Show(context);
        }

        /// <summary>
        /// Closes the dialog on top. A dialog did not pause the view below, so nothing resumes.
        /// </summary>
        public void HideDialog()
        {
            PopView();
        }

        /// <summary>
        /// OnCustomBack when set. Otherwise closes the view on top, unless it is the scene's home
        /// view or there is none; then the scene is left for the one below, and when it is the last
        /// scene OnScnenStackWillEmpty decides.
        /// </summary>
        public void OnBack()
        {
            if (OnCustomBack != null)
            {
                OnCustomBack();
                return;
            }

            UISceneContext sceneContext = ActiveScene as UISceneContext;
            BaseContext home = sceneContext != null ? sceneContext.HomeContext : null;
            if (viewStack.Count > 0 && TopView.context != home)
            {
                PopView();
            }
            else if (sceneStack.Count > 1)
            {
                PopScene();
            }
            else if (OnScnenStackWillEmpty != null)
            {
                OnScnenStackWillEmpty();
            }
        }

        /// <summary>
        /// True when the active scene has views saved from before another scene was shown.
        /// </summary>
        public bool ShouldRestoreViews()
        {
            return sceneStack.Count > 0 && TopScene.savedViews.Count > 0;
        }

        /// <summary>
        /// After delay milliseconds, shows the active scene's saved views again, bottom first. The
        /// saved list is cleared unless keepSaved is set.
        /// </summary>
        public void RestoreView(int delay, bool keepSaved)
        {
            SceneEntry entry = TopScene;
            List<BaseContext> views = new List<BaseContext>(entry.savedViews);
            if (!keepSaved)
            {
                entry.savedViews.Clear();
            }
            StartCoroutine(ShowSavedViews(entry, views, delay / 1000f));
        }

        /// <summary>
        /// Closes every view and scene and loads the Splash scene with an empty stack.
        /// </summary>
        public void BackToSplash()
        {
            CloseViews(null);
            if (sceneStack.Count > 0 && TopScene.scene != null)
            {
                TopScene.scene.OnExit(TopScene.context);
            }
            sceneStack.Clear();
            SceneManager.LoadScene(ResourceDefine.scene_Splash.Name);
        }

        private void ShowView(BaseContext context)
        {
            GameObject go = Instantiate(VRResourceManager.Instance.Load(context.UIRes), ViewRoot(), false) as GameObject;
            go.name = context.UIRes.Name;
            ViewEntry entry = new ViewEntry();
            entry.context = context;
            entry.view = go.GetComponent<BaseView>();
            // A dialog is drawn over the view below, which keeps running.
            if (viewStack.Count > 0 && !TopView.paused && !(entry.view is UITransitionDialog))
            {
                TopView.paused = true;
                TopView.view.OnPause(TopView.context);
            }
            viewStack.Add(entry);
            entry.view.OnEnter(context);
        }

        private void ShowScene(BaseContext context)
        {
            if (sceneStack.Count > 0)
            {
                SceneEntry current = TopScene;
                CloseViews(current.savedViews);
                if (current.scene != null)
                {
                    current.scene.OnExit(current.context);
                }
            }
            else
            {
                CloseViews(null);
            }
            SceneEntry entry = new SceneEntry();
            entry.context = context;
            sceneStack.Add(entry);
            EnterScene(entry);
        }

        /// <summary>
        /// Leaves the scene on top for good and enters the one below it.
        /// </summary>
        private void PopScene()
        {
            CloseViews(null);
            SceneEntry top = TopScene;
            sceneStack.RemoveAt(sceneStack.Count - 1);
            if (top.scene != null)
            {
                top.scene.OnExit(top.context);
            }
            EnterScene(TopScene);
        }

        private void EnterScene(SceneEntry entry)
        {
            string sceneName = entry.context.UIRes.Name;
            SceneManager.LoadScene(sceneName);
            entry.scene = null;
            UISceneContext sceneContext = entry.context as UISceneContext;
            if (sceneContext != null && sceneContext.SceneScript != null)
            {
                // The scene's root carries its UIScene, as the scene itself does in the player.
                entry.scene = GameObject.Find("/" + sceneName).AddComponent(sceneContext.SceneScript) as UIScene;
                entry.scene.OnWillLoad(entry.context);
                entry.scene.OnEnter(entry.context);
            }
        }

        /// <summary>
        /// Exits the open views, top first. With saved given, their contexts are kept in it bottom
        /// first.
        /// </summary>
        private void CloseViews(List<BaseContext> saved)
        {
            List<ViewEntry> views = new List<ViewEntry>(viewStack);
            viewStack.Clear();
            if (saved != null)
            {
                saved.Clear();
                for (int i = 0; i < views.Count; i++)
                {
                    saved.Add(views[i].context);
                }
            }
            for (int i = views.Count - 1; i >= 0; i--)
            {
                views[i].view.OnExit(views[i].context);
            }
        }

        private IEnumerator ShowSavedViews(SceneEntry entry, List<BaseContext> views, float delay)
        {
            yield return new WaitForSeconds(delay);
            // The scene may have been left while waiting; its views are not shown in another one.
            if (sceneStack.Count == 0 || TopScene != entry)
            {
                yield break;
            }
            for (int i = 0; i < views.Count; i++)
            {
                Show(views[i]);
            }
        }
    }
}
