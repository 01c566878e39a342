/*
 * A listener component whose EventHandler returns false for every event, whatever its type, data
 * or source object.
 */
using System;
using UnityEngine;

namespace RallaLia.UI
{
    public class UEventListener : MonoBehaviour,IUEventListener
    {
        public bool EventHandler(string eventType,UEventData eventData,GameObject eventGameObject)
        {
            return false;
        }
    }
}
