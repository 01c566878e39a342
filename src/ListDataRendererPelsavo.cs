/*
 * Builds one UI item per WData entry under this object's transform by cloning itemClass and
 * binding its entry through IData, keeping ItemList, m_data and the child order aligned by
 * position. setData or AddItem create items, and DeleteItem, UpdateItem and RemoveAllChild change
 * them afterwards. EventHandler forwards clicks of SelectedEventType to SetSelectedItem. There,
 * selectedType decides whether positions are picked singly, toggled up to maxSelected, or only
 * reported, and UIEvent listeners are told the position, item and entry.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using UnityEngine.UI;
using System;
using RallaLia.UI;

/// <summary>
/// 数据绑定组件
/// 
/// 主要是在内部添加Item列表，将数据一一绑定上去
/// 
/// </summary>
public class ListDataRendererPelsavo : MonoBehaviour,IUEventListener {

    /// <summary>
    /// 要显示的Item
    /// </summary>
    public GameObject itemClass;
    /// <summary>
    /// 是否可选中
    /// </summary>
    public SelectedType selectedType;
    /// <summary>
    /// Cap on SelectedIndexs.Count in Multiple mode; once it is reached, clicks on unselected items
    /// are ignored.
    /// </summary>
    public int maxSelected = 99999;
    /// <summary>
    /// 选中type
    /// </summary>
	public string SelectedEventType = UEventType.CLICK;


	public delegate void UUIEvent(string eventType, ListUEventData eventData);

	private UUIEvent _uiEvent;

	/// <summary>
	/// event
	/// </summary>
	public event UUIEvent UIEvent{
		add{ _uiEvent += value; }
		remove{ _uiEvent -= value; }
	}
    //父对象RectTransform
    private RectTransform ParentRect;

    //子对象列表
    private List<GameObject> _itemList;
    public List<GameObject> ItemList
    {
        get
        {
            // Created lazily so RemoveAllChild can reset the list by setting the field to null.
            if (_itemList == null) { _itemList = new List<GameObject>(); }
            return _itemList;
        }
    }

    public void SelectAll()
    {
        // Only Multiple mode supports this; the list is rebuilt to hold each position from 0 to
        // ItemList.Count - 1 once, without applying maxSelected.
        if (selectedType != SelectedType.Multiple) { return; }
        SelectedIndexs.Clear();
        for (int i = 0; i < ItemList.Count; i++)
        {
            GameObject gb = ItemList[i];
            ISelect sl = gb.GetComponent<ISelect>();
            if (sl != null)
            {
                sl.selected = true;
            }
            SelectedIndexs.Add(i);
        }
    }

    private List<int> _selectedIndexList;

    /// <summary>
    /// Positions of the selected items. After a reset to null, the list is rebuilt from the ISelect
    /// components on this object's own transform, keeping the indices of those that report
    /// selected.
    /// </summary>
    public List<int> SelectedIndexs
    {
        get
        {
            if (_selectedIndexList == null)
            {
                ISelect[] sls = transform.GetComponents<ISelect>();
                _selectedIndexList = new List<int>();

                for (int i = 0; i < sls.Length; i++)
                {
                    if (sls[i].selected == true)
                    {
                        _selectedIndexList.Add(i);
                    }
                }
            }
            return _selectedIndexList;
        }
    }

    private WData m_data;

    private void Awake()
    {
        ParentRect = transform.GetComponent<RectTransform>();
    }

    /// <summary>
    /// The same WData instance is not rebuilt: only entries past ItemList.Count get items, so 3
    /// items and 5 entries creates items 3 and 4. Any other instance clears every child and
    /// rebuilds.
    /// </summary>
    public void setData(WData data) {
        if (this.m_data == data)
        {
            if (m_data.Count > ItemList.Count)
            {
                InitOthers();
            }
            return;
        }
        m_data = data;
        ItemInit();
    }

    private void InitOthers() {
        int count = ItemList.Count;
        for (int i = count, len = m_data.Count; i < len; i++)
        {
            GameObject itemObj = GameObject.Instantiate(itemClass) as GameObject;
            IData d = itemObj.GetComponent<IData>();
            IIndex idx = itemObj.GetComponent<IIndex>();
            if (idx != null)
            {
                idx.index = i;
            }
            d.data = m_data[i];
            // worldPositionStays false keeps the prefab's local layout values instead of adjusting
            // them to preserve its world position.
            itemObj.transform.SetParent(this.gameObject.transform, false);
            ItemList.Add(itemObj);
        }
    }


    public object getData() { return m_data; }

    /// <summary>
    /// 获得一个子Item
    /// </summary>
    /// <param name="index">在列表中的位置</param>
    /// <returns></returns>
    public GameObject GetItem(int index) {
        if (index >= 0 && index < ItemList.Count)
        {
            return ItemList[index];
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// 通过数据，添加一个Item
    /// </summary>
    /// <param name="data"></param>
    public void AddItem(WData data, int index = -1) {
        if (m_data == null) m_data = new WData();

        GameObject itemObj = GameObject.Instantiate(itemClass) as GameObject;
        IData d = itemObj.GetComponent<IData>();
        d.data = data;
        // The new object is tracked in ItemList at the same position as its data entry.
        if (index == -1)
        {
            ItemList.Add(itemObj);
        }
        else
        {
            ItemList.Insert(index, itemObj);
        }
        
        itemObj.transform.SetParent(this.gameObject.transform, false);

        // With index -1, both the entry and the child are appended. Otherwise ItemList.Insert and
        // m_data.AddToIndex get index, and SetSiblingIndex runs after SetParent because sibling
        // order is relative to the new parent.
        if (index == -1)
        {
            m_data.AddWData(data);
        }else{
            m_data.AddToIndex(data,index);
            itemObj.transform.SetSiblingIndex(index);
        }
    }
    //<summary>
    //通过Index删除一个Item
    //</summary>
    //<param name="Index"></param>
    public void DeleteItem(int Index) {
        GameObject tg = GetItem(Index);
        if (tg == null) return;
        // The data entry goes too, and selections behind it move up one with their items.
        ItemList.RemoveAt(Index);
        m_data.ListData.RemoveAt(Index);
        SelectedIndexs.Remove(Index);
        // Example: with selections [1, 4], deleting 2 removes nothing and turns 4 into 3, giving
        // [1, 3].
        for (int i = 0; i < SelectedIndexs.Count; i++) { if (SelectedIndexs[i] > Index) SelectedIndexs[i]--; }
        // Detaching first takes the child out of the hierarchy at once, because Destroy only takes
        // effect at the end of the frame.
        tg.transform.SetParent(null);
        Destroy(tg);
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="Index"></param>
    /// <param name="data"></param>
    public void UpdateItem(int Index, WData data) {
        GameObject tg = GetItem(Index);
        if (tg == null) return;
        // Only the item component receives the new data; m_data is left unchanged.
        tg.GetComponent<IData>().data = data;
    }

    /// <summary>
    /// 只处理选中事件，其他事件，抛出
    /// </summary>
    /// <param name="eventType"></param>
    /// <param name="eventData"></param>
    /// <param name="eventGameObject"></param>
    public bool EventHandler(string eventType, UEventData eventData, GameObject eventGameObject)
    {
        // Returns true only for SelectedEventType, after applying the selection; other event types
        // return false without any change.
        if (eventType == SelectedEventType)
        {
            SetSelectedItem(eventGameObject);
            return true;
        }
        return false;
    }

    public void UnSelectAll() {
        for (int i = 0; i < ItemList.Count; i++)
        {
            ISelect iss = ItemList[i].GetComponent<ISelect>();
            iss.selected = false;
        }
        SelectedIndexs.Clear();
    }
    /// <summary>
    /// 设置一个Item是否被选中
    /// </summary>
    /// <param name="go"></param>
    public void SetSelectedItem(GameObject go) {
        ISelect iss = go.GetComponent<ISelect>();

        if (iss == null) { return; }
        if (selectedType == SelectedType.One)
        {
            // In One mode, clicking the item that is already selected changes nothing; it cannot
            // be deselected this way.
            if (iss.selected == false)
            {
                if (SelectedIndexs.Count > 0)
                {
                    // The single slot SelectedIndexs[0] is reused: the previous item is switched
                    // off and its position is overwritten by the clicked one.
                    int lastSelectedIndex = SelectedIndexs[0];
                    ItemList[lastSelectedIndex].GetComponent<ISelect>().selected = false;
                    SelectedIndexs[0] = ItemList.IndexOf(go);

                    if (_uiEvent != null){
                        int index = SelectedIndexs[0];
                        var ga = GetItem(index);
                        var da = m_data[index];
                        this._uiEvent(UEventType.SELECTED, new ListUEventData(null, index, ga, da));
                    }
                }
                else
                {
					int index = ItemList.IndexOf(go);

                    SelectedIndexs.Add(index);

					if (this._uiEvent != null) {
						var da = m_data [index];
						this._uiEvent (UEventType.SELECTED, new ListUEventData (null, index, go, da));
					}
                }
                iss.selected = true;
            }
        }
        else if (selectedType == SelectedType.Multiple)
        {
            // Deselecting also raises SELECTED, so listeners get the same event type in both
            // directions.
            if (iss.selected == true)
            {
                iss.selected = false;

				int index = ItemList.IndexOf (go);
                SelectedIndexs.Remove(index);

				if (this._uiEvent != null) {
					var da = m_data [index];
					this._uiEvent (UEventType.SELECTED, new ListUEventData (null, index, go, da));
				}
            }
			else if(SelectedIndexs.Count < maxSelected){
                iss.selected = true;

				int index = ItemList.IndexOf (go);
				SelectedIndexs.Add (index);
                
				if (this._uiEvent != null) {
					var da = m_data [index];
					this._uiEvent (UEventType.SELECTED, new ListUEventData (null, index, go, da));
				}
            }
        }
		else if (selectedType == SelectedType.Nomarl)
		{
			// Nomarl mode keeps no selection state and only reports the click as ITEM_CLICK.
			if (this._uiEvent != null) {
                int index = ItemList.IndexOf(go);
                var da = m_data[index];
                this._uiEvent(UEventType.ITEM_CLICK, new ListUEventData(null, index, go, da));
			}
		}
    }


    /// <summary>
    /// 通过数据，初始化Item
    /// </summary>
    private void ItemInit()
	{
        // Existing children are removed first, so a null itemClass or m_data leaves the container
        // empty.
        RemoveAllChild();
        if (itemClass != null && m_data != null)
        {
            for (int i = 0; i < m_data.Count; i++)
            {
                GameObject itemObj = GameObject.Instantiate(itemClass) as GameObject;
                IData d = itemObj.GetComponent<IData>();
                IIndex idx = itemObj.GetComponent<IIndex>();
                if (idx != null)
                {
                    idx.index = i;
                }
                d.data = m_data[i];
                itemObj.transform.SetParent(this.gameObject.transform, false);
                ItemList.Add(itemObj);
            }
        }        
    }

    /// <summary>
    /// Removes every child of this transform, not only those in ItemList, and nulls both lists so
    /// their getters rebuild them.
    /// </summary>
    public void RemoveAllChild()
    {
        Transform parent = this.gameObject.transform;
        while (parent.childCount > 0)
        {
            Transform child = parent.GetChild(0);
            // Without detaching, childCount would not drop until the deferred Destroy ran, and
            // this loop would never end.
            child.SetParent(null);
            GameObject.Destroy(child.gameObject);
        }
        _itemList = null;
        _selectedIndexList = null;
    }
}
