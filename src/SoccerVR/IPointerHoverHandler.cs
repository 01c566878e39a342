using UnityEngine.EventSystems;

namespace SoccerVR
{
    /// <summary>
    /// Gets the pointer each frame while the gaze stays on the object.
    /// </summary>
    public interface IPointerHoverHandler : IEventSystemHandler
    {
        void OnHover(PointerEventData eventData);
    }
}
