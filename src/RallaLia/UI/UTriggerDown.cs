using UnityEngine.EventSystems;
using UnityEngine;

namespace RallaLia.UI
{
	/// <summary>
	/// this component will be listening on event: onDown
	/// </summary>
	public class UTriggerDown : UTriggerBase,IPointerDownHandler
    {
        /// <summary>
        /// Returns the same text as UEventType.DOWN. If either changes, keep both in step.
        /// </summary>
        public override string GetDefaultEventName()
        {
            return "Down";
        }
		
		#region IPointerDownHandler impletement
		public virtual void OnPointerDown(PointerEventData eventData)
		{
			// Bubbles a pointer-down that carries this trigger's m_eventArg as its string
			// argument.
			BubbleEvent(UEventType.DOWN,new UEventData(eventData,m_eventArg));
		}
		#endregion
	}
}
