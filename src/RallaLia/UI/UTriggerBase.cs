using UnityEngine;

namespace RallaLia.UI
{
    /// <summary>
    /// Base of the UTrigger* components: turns a pointer or navigation event on this object into a
    /// UI event that bubbles up to the IUEventListeners above it.
    /// </summary>
    public abstract class UTriggerBase : MonoBehaviour
    {
        /// <summary>
        /// Set in the prefab; passed as the event's string argument.
        /// </summary>
        [SerializeField]
        protected string m_eventArg = string.Empty;

        public virtual string GetDefaultEventName()
        {
            return UEventType.NONE;
        }

        /// <summary>
        /// Offers the event to every IUEventListener on this object, then on each parent in turn,
        /// until one returns true.
        /// </summary>
        protected void BubbleEvent(string eventType, UEventData eventData)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                IUEventListener[] listeners = t.GetComponents<IUEventListener>();
                for (int i = 0; i < listeners.Length; i++)
                {
                    if (listeners[i].EventHandler(eventType, eventData, gameObject))
                    {
                        return;
                    }
                }
            }
        }
    }
}
