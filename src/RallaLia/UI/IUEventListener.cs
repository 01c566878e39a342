using UnityEngine;

namespace RallaLia.UI
{
    public interface IUEventListener
    {
        /// <summary>
        /// eventGameObject is the object whose trigger raised the event. Returning true stops the
        /// event from bubbling further up.
        /// </summary>
        bool EventHandler(string eventType, UEventData eventData, GameObject eventGameObject);
    }
}
