/*
 * Groups objects by parent so that showing one hides the others. Each instance registers in a
 * static dictionary under its parent's hash code, and SetActive hides every member of that group
 * before activating itself. ShowToHide toggles between those two actions.
 */
using System.Collections.Generic;
using UnityEngine;

public class HierarchyProperty : MonoBehaviour
{
    
    private HierarchyProperty node_ ;
    /// <summary>
    /// Keyed by the parent Transform's hash code and static, so groups are shared by every instance
    /// in the process.
    /// </summary>
    public static Dictionary<int,List<HierarchyProperty>> S_HierarchyList = new Dictionary<int, List<HierarchyProperty>>();
    private List<HierarchyProperty> listData_ ;
    void Awake()
    {
       
        node_ = this;
        // An object with no parent joins no group.
        if (null != gameObject.transform.parent && null != node_)
        {
            List<HierarchyProperty> lst = null;
            int gameObj_p = gameObject.transform.parent.GetHashCode();
            if (S_HierarchyList.TryGetValue(gameObj_p, out lst))
            {
                lst.Add(node_);
            }
            else
            {
                lst = new List<HierarchyProperty>();
                lst.Add(node_);
                S_HierarchyList[gameObj_p] = lst;
            }
        }
	
    }

    public void SetActive()
    {        
		if (null != node_) {
			Hide ();
			gameObject.SetActive (true);
		}
    }


    /// <summary>
    /// Returns true when the object was hidden and is now shown, and false when it and its siblings
    /// were hidden.
    /// </summary>
    public bool ShowToHide()
    {
        if (!gameObject.activeSelf) 
        {
            SetActive();
            return true;
        }       
        else
        {
            Hide();
            return false;
        }         
    }

    public List<HierarchyProperty> listData
    {
        get
        {
            int gameObj_p = gameObject.transform.parent.GetHashCode();
            // Looked up again on each access; the result is null when the parent has no group.
            S_HierarchyList.TryGetValue(gameObj_p, out listData_);
            return listData_;
        }
       
    }

    public void Hide()
    {
		if (null != node_) {
			var lst = listData;
			for (var i = 0; i < lst.Count; i++) {
				if (null != lst [i]) {
					lst [i].gameObject.SetActive (false);
				}
			}
		}
    }

    void OnDestroy()
    {
    }

}
