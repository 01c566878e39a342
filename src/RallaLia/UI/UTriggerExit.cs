using UnityEngine.EventSystems;
using UnityEngine;

namespace RallaLia.UI
{
	/// <summary>
	/// this component will be listening on event: onExit
	/// </summary>
	public class UTriggerExit : UTriggerBase,IPointerExitHandler
    {
        /// <summary>
        /// Returns the same text as UEventType.EXIT. If either changes, keep both in step.
        /// </summary>
        public override string GetDefaultEventName()
        {
            return "Exit";
        }
		#region IPointerExitHandler impletement
		public virtual void OnPointerExit(PointerEventData eventData)
		{
			// Bubbles a pointer-exit that carries this trigger's m_eventArg as its argument.
			BubbleEvent(UEventType.EXIT,new UEventData(eventData,m_eventArg));
		}
		#endregion
	}
}
