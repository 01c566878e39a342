using UnityEngine.EventSystems;
using UnityEngine;

namespace RallaLia.UI
{
	/// <summary>
	/// this component will be listening on event: onMove
	/// </summary>
	public class UTriggerMove : UTriggerBase,IMoveHandler
    {
        /// <summary>
        /// Returns the same text as UEventType.MOVE. If either changes, keep both in step.
        /// </summary>
        public override string GetDefaultEventName()
        {
            return "Move";
        }
		#region IMoveHandler impletement
		public virtual void OnMove(AxisEventData eventData)
		{
			// Bubbles an axis move event that carries this trigger's m_eventArg as its argument.
			BubbleEvent(UEventType.MOVE,new UEventData(eventData,m_eventArg));
		}
		#endregion
	}
}
