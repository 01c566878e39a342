/*
 * A UnityEvent carrying an event type name and an item index.
 */
using UnityEngine.Events;
public class ListRendererEvent : UnityEvent<string, int> {
}
