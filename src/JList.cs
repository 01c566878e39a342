/*
 * Virtualised scroll list: one empty placeholder is made for each data entry, and a pooled real
 * item is attached only to placeholders that overlap the visible viewport. SetListDataRenderer
 * rebuilds the placeholders and selection. Each scroll change reruns the visibility check, which
 * fills newly visible placeholders and returns hidden items to the pool. Click events on items
 * feed SelectItem, which applies the SType rules to _selectList and refreshes the selection flag
 * on any real items that are showing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UEvent = UnityEngine.Events.UnityEvent;
using System;
using RallaLia.UI;

public class JList : MonoBehaviour, IUEventListener {
    private GameObjectPool _objectPool;
    private RListDataRenderer _dataRenderer;
    /// <summary>
    /// Only events with this type name are treated as item selection in EventHandler.
    /// </summary>
    private string ITEM_SELECT_EVENT = "click";


    [SerializeField]
    private ScrollRect _scrollRect;

    [SerializeField]
    private GameObject _classItem;

    public Action<int> OnSelectValueChange;

    /// <summary>
    /// root
    /// </summary>
    public RectTransform Root;

    /// <summary>
    /// viewport
    /// </summary>
    public RectTransform ViewPort;

    /// <summary>
    /// selectcontrol
    /// </summary>
    public SelectType SType;

    /// <summary>
    /// The clicked object must carry an IIndex component. The method always returns false, whatever
    /// the event type.
    /// </summary>
    public bool EventHandler(string eventType, UEventData eventData, GameObject eventGameObject) {
        if(eventType == ITEM_SELECT_EVENT) {
            int index = eventGameObject.GetComponent<IIndex>().index;
            SelectItem(index);
        }
        return false;
    }

    /// <summary>
    /// scrollrect
    /// </summary>
    public ScrollRect SRect {
        set {
            _scrollRect = value;
        }
    }

    
    /// <summary>
    /// classItem
    /// </summary>
    public GameObject ClassItem {
        set {
            _classItem = value;
        }
    }

    private List<int> _selectList = new List<int>();
    private List<GameObject> _itemEmpty = new List<GameObject>();
    private Dictionary<int, GameObject> _itemList = new Dictionary<int, GameObject>();

    /// <summary>
    /// Order matters: old real items and placeholders are cleared first, then one placeholder is
    /// built per entry of the new renderer, and only then is visibility checked. Passing the
    /// current renderer again does nothing.
    /// </summary>
    public void SetListDataRenderer(RListDataRenderer list) {
        if(list == _dataRenderer) return;
        _dataRenderer = list;
        _dataRenderer.onDataListener.AddListener(RendererDataEventHandler);
        RemoveAllItems();
        _selectList.Clear();
        CreateEmptyObject();
        CheckRealItemInTheView();
    }

    /// <summary>
    /// A normalized position of 1 is the top vertically and the right end horizontally, while 0 in
    /// MoveToLower is the bottom and left end.
    /// </summary>
    public void MoveToTop() {
        _scrollRect.horizontalNormalizedPosition = 1f;
        _scrollRect.verticalNormalizedPosition = 1;
    }

    public void MoveToLower() {
        _scrollRect.horizontalNormalizedPosition = 0;
        _scrollRect.verticalNormalizedPosition = 0;
    }

    public List<int> GetSelectList() {
        return _selectList;
    }

    public enum SelectType {
        None,
        Single,
        MultiSelect
    }

    /// <summary>
    /// With Single, clicking the selected index deselects it. Otherwise the selection is replaced,
    /// and the indices that lost selection are refreshed. With MultiSelect, each click toggles the
    /// index. None ignores clicks.
    /// </summary>
    public void SelectItem(int index) {
        GameObject obj = _itemList.ContainsKey(index) ? _itemList[index] : null;


        switch(SType) {
            case SelectType.None:
                break;
            case SelectType.Single:
                if(_selectList.Contains(index)) {
                    _selectList.Clear();
                } else {
                    List<int> prevSelect = new List<int>(_selectList);
                    _selectList.Clear();
                    _selectList.Add(index);
                    foreach(var prev in prevSelect) {
                        UpdateItemSelect(prev);
                    }
                }
                // The clicked index and any earlier selection are refreshed.
                UpdateItemSelect(index);
                break;
            case SelectType.MultiSelect:
                if(!_selectList.Contains(index)) {
                    _selectList.Add(index);
                } else {
                    _selectList.Remove(index);
                }
                UpdateItemSelect(index);
                break;
        }

    }

    /// <summary>
    /// Only items that are currently realised are updated. Off-screen indices get their flag from
    /// _selectList when CreateRealItemAddUpdateItemInfo builds them.
    /// </summary>
    private void UpdateItemSelect(int index) {
        GameObject obj = null;
        if(!_itemList.ContainsKey(index)) return;
        obj = _itemList[index];
        obj.GetComponent<ISelect>().selected = _selectList.Contains(index);
    }

    /// <summary>
    /// The pool takes _classItem as it is at Awake, so setting ClassItem later does not change the
    /// template the pool clones.
    /// </summary>
    private void Awake() {
        _scrollRect.onValueChanged.AddListener(ScrollRectValueChange);
        _objectPool = GameObjectPool.CreatePool(_classItem);
    }

    private void RendererDataEventHandler(string type, int index) {
        switch(type) {
            case RListDataRenderer.UPDATA_ITEM:
                UpdateItemData(index);
                break;
        }
    }

    /// <summary>
    /// The layout rebuild runs right away so the placeholders have their final positions and sizes
    /// before CheckRealItemInTheView reads them. The pivot is at the top-left.
    /// </summary>
    private void CreateEmptyObject() {
        for(int i = 0; i < _dataRenderer.Count; i++) {
            GameObject g = new GameObject();
            RectTransform trans = g.AddComponent<RectTransform>();
            trans.pivot = new Vector2(0, 1f);
            _itemEmpty.Add(g);
            g.transform.SetParent(Root, false);
        }
        LayoutRebuilder.ForceRebuildLayoutImmediate(Root);
    }

    private void UpdateItemData(int index) {
        var rendererData = _dataRenderer.GetItemByIndex(index);
        if(_itemList.ContainsKey(index) && rendererData != null) {
            var obj = _itemList[index];
            var data = obj.GetComponent<IData>();
            data.data = rendererData;
        }
    }

    private void ScrollRectValueChange(Vector2 value) {
        CheckRealItemInTheView();
    }

    /// <summary>
    /// Both rects are compared in content space with y growing downward. The mask starts at the
    /// scroll offset: x is the negated content x, and y is the content y. Example: if Root is at
    /// (0,300) and the viewport is 400×600, the mask is (0,300,400,600), covering y 300 to 900. A
    /// placeholder at (0,-800) with size 400×100 becomes (0,800,400,100), which overlaps, so it
    /// gets a real item.
    /// </summary>
    private void CheckRealItemInTheView() {
        int count = _itemEmpty.Count;
        var viewRect = ViewPort.rect;
        float x = Root.anchoredPosition.x > 0 ? 0 : -Root.anchoredPosition.x;
        float y = Root.anchoredPosition.y > 0 ? Root.anchoredPosition.y : 0;
        var mask = new Rect(x, y, viewRect.width, viewRect.height);
        for(int i = 0; i < count; i++) {
            var go = _itemEmpty[i];
            var rect = go.GetComponent<RectTransform>();
            var mateRect = new Rect(new Vector2(rect.anchoredPosition.x, -rect.anchoredPosition.y), rect.sizeDelta);
            if(mask.Overlaps(mateRect)) {
                // A placeholder with no child has no real item yet, so it is filled from the pool.
                if(go.transform.childCount == 0) {
                    var tmp = CreateRealItemAddUpdateItemInfo(i);
                    tmp.transform.SetParent(go.transform, false);
                    _itemList[i] = tmp;
                }
            } else {
                // The item is unparented before release so it leaves the placeholder, and its
                // index is removed from _itemList.
                if(go.transform.childCount != 0) {
                    var tmp = go.transform.GetChild(0).gameObject;
                    tmp.transform.SetParent(null, false);
                    _objectPool.ReleaseItem(tmp);
                    _itemList.Remove(i);
                }
            }
        }


    }

    /// <summary>
    /// Each component is optional. Setting data, selected state and index on every fetch overwrites
    /// whatever a recycled object kept from its last use.
    /// </summary>
    private GameObject CreateRealItemAddUpdateItemInfo(int index) {
        GameObject newObj = _objectPool.GetItem();
        var IData = newObj.GetComponent<IData>();
        var ISelect = newObj.GetComponent<ISelect>();
        var IIndex = newObj.GetComponent<IIndex>();
        WData data = _dataRenderer[index];
        bool selected = _selectList.Contains(index);
        if(IData != null) {
            IData.data = data;
        }
        if(ISelect != null) {
            ISelect.selected = selected;
        }
        if(IIndex != null) {
            IIndex.index = index;
        }
        return newObj;
    }

    /// <summary>
    /// Pooled items are unparented and released first, then every placeholder under Root is
    /// destroyed.
    /// </summary>
    private void RemoveAllItems() {
        // Real items go back to the pool before the placeholders holding them are destroyed, so
        // they are not destroyed with their parents.
        foreach(var i in _itemList.Keys) {
            var tmp = _itemList[i];
            tmp.transform.SetParent(null, false);
            _objectPool.ReleaseItem(tmp);
        }

        // Unparenting removes the child from Root, so index 0 always holds the next child until
        // Root is empty.
        while(Root.childCount != 0) {
            var child = Root.GetChild(0).gameObject;
            child.transform.SetParent(null, false);
            Destroy(child);
        }
        _itemEmpty.Clear();
        _itemList.Clear();
    }
}
