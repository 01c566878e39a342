/*
 * Shows a WData list as child GameObjects in one of two modes. When classItem is set, each refresh
 * destroys the old children and clones one new item per data entry. At a chosen index, specialItem
 * is cloned instead of classItem. When classItem is null, the BaseDataItem children already under
 * this object are collected once and reused: each gets an entry or is hidden. After filling,
 * SingleToggle mode groups the items' Toggles so that only one can be on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

[ExecuteInEditMode]
public class ListDataRenderer : MonoBehaviour {
    public enum SelectionType {
        None,
        SingleToggle,
        MultiselectToggle,
        Button
    }

    public GameObject classItem;
    public GameObject specialItem;
    public SelectionType sType;

    private WData listData;
    private List<GameObject> listItems = new List<GameObject>();
    private ToggleGroup toggleGroup;
    /// <summary>
    /// -1 means no special item; any value of 0 or below is never matched, because RefreshList
    /// requires the index to be greater than zero.
    /// </summary>
    private int specialIndex = -1;

    public int ItemCount {
        get {
            // Counts every tracked object, including items hidden in reuse mode, so 5 children
            // showing 3 entries report 5.
            return listItems != null ? listItems.Count : 0;
        }
    }

    public void SetListData(WData data) {
        // Passing the list already shown does nothing, even when its contents have changed since
        // then.
        if (listData == data) {
            return;
        }
        listData = data;
        specialIndex = -1;
        RefreshList();
    }

    public void SetListData(WData data, int spIdx) {
        if (listData == data) {
            return;
        }
        listData = data;
        specialIndex = spIdx;
        RefreshList();
    }

    private void RefreshList() {
        DestroyAll();

        if (listData != null) {
            if (classItem != null) {
                for (int i = 0, imax = listData.Count; i < imax; ++i) {
                    GameObject item;

                    if (specialIndex > 0 && specialIndex == i) {
                        item = Instantiate(specialItem, transform, false);
                    } else {
                        item = Instantiate(classItem, transform, false);
                    }
                    IData iData = item.GetComponent<IData>();
                    if (iData != null) {
                        iData.data = listData[i];
                    }
                    listItems.Add(item);
                }
            } else {
                // Children are gathered only while the list is empty; DestroyAll keeps the list in
                // reuse mode, so later refreshes keep the same objects.
                if (listItems.Count == 0) {
                    BaseDataItem[] any = GetComponentsInChildren<BaseDataItem>(true);
                    for (int i = 0; i < any.Length; ++i) {
                        if (any[i] != null) {
                            listItems.Add(any[i].gameObject);
                        }
                    }
                }
                for (int i = 0; i < listItems.Count; ++i) {
                    if (listItems[i] != null) {
                        // Extra children beyond the data count have their data cleared and are
                        // deactivated; for example 5 children with 3 entries hide items 3 and 4.
                        if (i < listData.Count) {
                            listItems[i].GetComponent<IData>().data = listData[i];
                            listItems[i].gameObject.SetActive(true);
                        } else {
                            listItems[i].GetComponent<IData>().data = null;
                            listItems[i].gameObject.SetActive(false);
                        }
                    }
                }
            }

            switch (sType) {
                case SelectionType.SingleToggle:
                    toggleGroup = GetComponent<ToggleGroup>();
                    if (toggleGroup == null) {
                        // A ToggleGroup is created on demand, so the SingleToggle mode works
                        // without one set up in the scene.
                        toggleGroup = gameObject.AddComponent<ToggleGroup>();
                    }
                    for (int i = 0; i < listItems.Count; ++i) {
                        if (listItems[i].GetComponent<Toggle>() != null) {
                            listItems[i].GetComponent<Toggle>().group = toggleGroup;
                        }
                    }
                    break;
                case SelectionType.MultiselectToggle:
                    break;
                case SelectionType.Button:
                    break;
            }
        }
    }

    public GameObject GetItemByIndex(int index) {
        if(listItems.Count <= index) {
            return null;
        }

        return listItems[index];
    }

    public void SetItemToggleOn(WData data) {
        if(sType != SelectionType.SingleToggle) {
            return;
        }
        for(int i = 0; i < listItems.Count; ++i) {
            if(listItems[i].GetComponent<BaseDataItem>().data == data) {
                // In SingleToggle mode every Toggle is in one group, so turning this one on turns
                // the rest off; only the first match is changed.
                listItems[i].GetComponent<Toggle>().isOn = true;
                return;
            }
        }
    }

    /// <summary>
    /// The callback runs once per tracked item, so it must be called again after each refresh to
    /// reach newly cloned items.
    /// </summary>
    public void SetItemEvent(UnityAction<GameObject> callback) {
        for(int i = 0; i < listItems.Count; ++i) {
            callback.Invoke(listItems[i]);
        }
    }

    public int GetIndexOfData(WData d) {
        return listData.ListData.IndexOf(d);
    }

    void DestroyAll() {
        if (classItem != null) {
            for (int i = 0, imax = listItems.Count; i < imax; ++i) {
                if (listItems[i] != null) {
                    // Unity's Destroy takes effect later in the frame, so the item is unparented
                    // first and leaves the child list right away.
                    listItems[i].transform.SetParent(null);
                }
                Destroy(listItems[i]);
            }
            listItems.Clear();
        } else {
            // Reused children are kept alive and only lose their data, since they belong to the
            // scene and not to this renderer.
            for (int i = 0, imax = listItems.Count; i < imax; ++i) {
                if (listItems[i] != null) {
                    listItems[i].GetComponent<IData>().data = null;
                }
            }
        }
    }
}
