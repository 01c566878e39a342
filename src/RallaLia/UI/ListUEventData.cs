/*
 * An event payload for list selections: the UI event plus the selected row's index, GameObject and
 * data item.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using LitJson;
namespace RallaLia.UI
{
    public class ListUEventData : UEventData
    {
        public int selectedIndex { get; set; }
        public GameObject selectedGo { get; set; }
        public WData selectedData { get; set; }
        /// <summary>
        /// The base class's parameterless constructor runs, so udata stays null and eventArg stays
        /// empty; the item is found in selectedData instead.
        /// </summary>
        public ListUEventData(BaseEventData bED, int selectedIndex, GameObject selectedGo, WData selectedData)
        {
            this.baseEventData = bED;
            this.selectedIndex = selectedIndex;
            this.selectedGo = selectedGo;
            this.selectedData = selectedData;
        }
    }
}
