/*
 * The base payload for UI events: the EventSystem event plus either a string argument or a WData
 * item.
 */
using UnityEngine.EventSystems;
using UnityEngine;
namespace RallaLia.UI
{
    public class UEventData
    {
        public BaseEventData baseEventData;
        public WData udata;
        /// <summary>
        /// Starts empty rather than null, so constructors that do not set it leave an empty string.
        /// </summary>
        public string eventArg = string.Empty;

        public UEventData(BaseEventData bED)
        {
            baseEventData = bED;
        }
        public UEventData(BaseEventData bED, string eventArg)
        {
            baseEventData = bED;
            this.eventArg = eventArg;
        }
        /// <summary>
        /// Stores the WData in udata, not in eventArg, which stays an empty string.
        /// </summary>
        public UEventData(BaseEventData bED, WData eventArg)
        {
            baseEventData = bED;
            this.udata = eventArg;
        }
       
        public UEventData()
        {
        }
    }
}
