using UnityEngine.EventSystems;

namespace CustomEvent
{
    /// <summary>
    /// Any interaction of the user with an object, e.g. to keep it from closing by itself.
    /// </summary>
    public interface IInteractHandler : IEventSystemHandler
    {
        void OnInteract(BaseEventData eventData);
    }
}
