using UnityEngine.EventSystems;
using UnityEngine;

namespace RallaLia.UI
{
	/// <summary>
	/// this component will be listening on event: onClick
	/// </summary>
	public class UTriggerClick : UTriggerBase,IPointerClickHandler
    {
        /// <summary>
        /// Returns the same text as UEventType.CLICK. If either changes, keep both in step.
        /// </summary>
        public override string GetDefaultEventName()
        {
            return "Click";
        }
		#region IPointerClickHandler impletement
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			// Bubbles a click that carries this trigger's m_eventArg as its string argument.
			BubbleEvent(UEventType.CLICK,new UEventData(eventData,m_eventArg));
		}
		#endregion
	}
}
