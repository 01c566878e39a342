using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace SoccerVR
{
    /// <summary>
    /// Raises OnClick when the object is clicked.
    /// </summary>
    public class UIClickHandler : MonoBehaviour, IPointerClickHandler
    {
        public UnityEvent OnClick = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            OnClick.Invoke();
        }
    }
}
