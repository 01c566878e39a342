using UnityEngine.EventSystems;
using UnityEngine;

namespace RallaLia.UI
{
	/// <summary>
	/// this component will be listening on event: onEnter
	/// </summary>
	public class UTriggerEnter : UTriggerBase,IPointerEnterHandler
    {
        /// <summary>
        /// Returns the same text as UEventType.ENTER. If either changes, keep both in step.
        /// </summary>
        public override string GetDefaultEventName()
        {
            return "Enter";
        }
		#region IPointerEnterHandler impletement
		public virtual void OnPointerEnter(PointerEventData eventData)
		{
			// Bubbles a pointer-enter that carries this trigger's m_eventArg as its string
			// argument.
			BubbleEvent(UEventType.ENTER,new UEventData(eventData,m_eventArg));
		}
		#endregion

	}
}
