/*
 * Names the UI event types as strings; the trigger components bubble these values, for example
 * CLICK with "Click".
 */
using UnityEngine;
namespace RallaLia.UI
{
    public class UEventType
    {
        /// <summary>
        /// These are public static fields, not constants, so any code can reassign them at runtime.
        /// </summary>
        public static string NONE = "None";
        public static string CLICK = "Click";
        public static string SELECTED = "Selected";
        public static string ITEM_CLICK = "ItemClick";
        public static string DOWN = "Down";
        public static string UP = "Up";
        public static string MOVE = "Move";
        public static string SUBMIT = "Submit";
        public static string ENTER = "Enter";
        public static string EXIT = "Exit";
    }
}
