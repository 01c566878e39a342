/*
 * Base for the windows: subclasses override the Create overloads and ReceiveMessage only as
 * needed, since their defaults do nothing, and must implement OnShow and OnHide, which Show and
 * Hide call right after switching the object's active state. The other methods set the transform
 * in its parent's local space.
 */
using UnityEngine;

namespace SoccerVR
{
    /// <summary>
    /// A window made by UIManager.CreateWindow: Create once, then Show/Hide, messages from
    /// UIManager.BroadcastWindowMessage, and its place set from a UIConfig.
    /// </summary>
    public abstract class UIWindow : MonoBehaviour
    {
        /// <summary>
        /// The scene whose UIRoot made this window.
        /// </summary>
        public IScene scene;

        public virtual void Create()
        {
        }

        public virtual void Create(object param)
        {
        }

        public virtual void ReceiveMessage(int msg, object param)
        {
        }

        public void Show()
        {
            // Activated before OnShow, so OnShow runs on an active object and can start
            // coroutines.
            gameObject.SetActive(true);
            OnShow();
        }

        public void Hide()
        {
            // Deactivated before OnHide, so OnHide already sees the window hidden.
            gameObject.SetActive(false);
            OnHide();
        }

        protected abstract void OnShow();

        protected abstract void OnHide();

        public void AppliedFrom(UIConfig config)
        {
            transform.localPosition = config.LocalPos;
            transform.localEulerAngles = config.LocalEuler;
            transform.localScale = config.LocalScale;
        }

        public void SetLocalPosition(Vector3 pos)
        {
            transform.localPosition = pos;
        }

        public void SetLocalScale(Vector3 scale)
        {
            transform.localScale = scale;
        }

        public void SetParent(Transform parent)
        {
            // With worldPositionStays false, the local values kept from AppliedFrom or the setters
            // stay relative to the new parent.
            transform.SetParent(parent, false);
        }

        public void SetAsFirstSibling()
        {
            transform.SetAsFirstSibling();
        }

        public void SetAsLastSibling()
        {
            transform.SetAsLastSibling();
        }
    }
}
