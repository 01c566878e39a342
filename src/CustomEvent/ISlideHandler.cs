using UnityEngine.EventSystems;

namespace CustomEvent
{
    /// <summary>
    /// A left/right slide of the controller over an object.
    /// </summary>
    public interface ISlideHandler : IEventSystemHandler
    {
        void OnSlide(AxisEventData eventData);
    }
}
