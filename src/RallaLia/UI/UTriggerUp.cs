using UnityEngine.EventSystems;
using UnityEngine;

namespace RallaLia.UI
{
	/// <summary>
	/// this component will be listening on event: onUp
	/// </summary>
	public class UTriggerUp : UTriggerBase,IPointerUpHandler
    {
        /// <summary>
        /// Returns the same text as UEventType.UP. If either changes, keep both in step.
        /// </summary>
        public override string GetDefaultEventName()
        {
            return "Up";
        }
		#region IPointerUpHandler impletement
		public virtual void OnPointerUp(PointerEventData eventData)
		{
			// Bubbles a pointer-up that carries this trigger's m_eventArg as its argument.
			BubbleEvent(UEventType.UP,new UEventData(eventData,m_eventArg));
		}
		#endregion
	}
}
