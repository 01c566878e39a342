using UnityEngine.EventSystems;

namespace CustomEvent
{
    /// <summary>
    /// The pointer resting on or moving over an object (the progress bar previews the time under it).
    /// </summary>
    public interface IHoverHandler : IEventSystemHandler
    {
        void OnHover(PointerEventData eventData);
    }
}
