// Stand-in for UnityEngine.CanvasGroup (engine stand-in, not Unity): alpha and interactability for a subtree; the Selectables below it are told of changes.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        float m_Alpha = 1f;
        bool m_Interactable = true;
        bool m_BlocksRaycasts = true;
        bool m_IgnoreParentGroups;

        /// <summary>
        /// Only stored here and fades nothing, whereas Unity applies it to the UI elements below
        /// the group.
        /// </summary>
        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }

        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                if (m_Interactable == value) return;
                m_Interactable = value;
                NotifyChildren();
            }
        }

        public bool blocksRaycasts
        {
            get { return m_BlocksRaycasts; }
            set { m_BlocksRaycasts = value; }
        }

        public bool ignoreParentGroups
        {
            get { return m_IgnoreParentGroups; }
            set
            {
                if (m_IgnoreParentGroups == value) return;
                m_IgnoreParentGroups = value;
                NotifyChildren();
            }
        }

        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            return blocksRaycasts;
        }

        void NotifyChildren()
        {
            if (gameObject == null) return;
            foreach (UIBehaviour b in gameObject.GetComponentsInChildren<UIBehaviour>(true)) b.CanvasGroupChanged();
        }

        // Whether the groups above the object let it be interacted with.
        internal static bool AllowsInteraction(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                foreach (CanvasGroup g in t.gameObject.GetComponents<CanvasGroup>())
                {
                    if (!g.enabled) continue;
                    if (!g.interactable) return false;
                    if (g.ignoreParentGroups) return true;
                }
            }
            return true;
        }
    }
}
