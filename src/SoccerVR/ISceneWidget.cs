using UnityEngine;

namespace SoccerVR
{
    /// <summary>
    /// A part of a scene made by BaseScene.CreateSceneWidget: attached once it is added, detached
    /// when the scene unloads. One added by hand (AddComponent, with no CurScene) attaches itself
    /// before its first frame and detaches when it is destroyed.
    /// </summary>
    public abstract class ISceneWidget<TScene> : MonoBehaviour where TScene : BaseScene<TScene>
    {
        public TScene CurScene { get; internal set; }

        private bool byHand;

        private void Start()
        {
            byHand = CurScene == null;
            if (byHand)
            {
                OnAttach();
            }
        }

        private void OnDestroy()
        {
            if (byHand)
            {
                OnDetach();
            }
        }

        public virtual void OnAttach()
        {
        }

        public virtual void OnDetach()
        {
        }
    }
}
