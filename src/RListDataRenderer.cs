/*
 * Wraps a WData list for JList, passing Count and the indexer through to it, and exposes an event
 * that listeners subscribe to for item-level notifications.
 */
using UnityEngine.Events;

public class RListDataRenderer {
    /// <summary>
    /// JList's RendererDataEventHandler acts only on this type string, and only then refreshes the
    /// item at the given index.
    /// </summary>
    public const string UPDATA_ITEM = "update_item";
    private WData m_listData;
    /// <summary>
    /// A new instance starts with its own empty event, and JList adds its handler through
    /// onDataListener.
    /// </summary>
    private ListRendererEvent _listener = new ListRendererEvent();
    public ListRendererEvent onDataListener {
        get { return _listener; }
        set { _listener = value; }
    }

    public RListDataRenderer(WData list) {
        m_listData = list;
    }

    public int Count {
        get {
            return m_listData.Count;
        }
    }

    public WData this[int index] {
        get {
            return m_listData[index];
        }
    }

    public int IndexOf(WData item) {
        return -1;
    }


    public void UpdateItem(int index) {

    }
    public WData GetRange(int start, int end) {
        return null;
    }

    public WData GetItemByIndex(int index) {
        return null;
    }
}
