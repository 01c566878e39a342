using UnityEngine.EventSystems;
using UnityEngine;

namespace RallaLia.UI
{
	/// <summary>
	/// this component will be listening on event: onSubmit
	/// </summary>
	public class UTriggerSubmit : UTriggerBase,ISubmitHandler
    {
        /// <summary>
        /// Returns the same text as UEventType.SUBMIT. If either changes, keep both in step.
        /// </summary>
        public override string GetDefaultEventName()
        {
            return "Submit";
        }
		#region ISubmitHandler impletement
		public virtual void OnSubmit(BaseEventData eventData)
		{
			// Bubbles a submit event that carries this trigger's m_eventArg as its argument.
			BubbleEvent(UEventType.SUBMIT,new UEventData(eventData,m_eventArg));
		}
		#endregion

	}
}
