using UnityEngine;

namespace SoccerVR
{
    /// <summary>
    /// A part of a scene made by BaseScene.CreateSceneWidget: attached once it is added, detached
    /// when the scene unloads.
    /// </summary>
    public abstract class ISceneWidget<TScene> : MonoBehaviour where TScene : BaseScene<TScene>
    {
        public TScene CurScene { get; internal set; }

        public virtual void OnAttach()
        {
        }

        public virtual void OnDetach()
        {
        }
    }
}
