/*
 * Provides a lazily created singleton that keeps one current window under WinRoot and a stack of
 * hidden windows. Show with hide pushes the current window; CloseCurrent hides the current one and
 * pops the previous one back. Restore parks the current window, inactive, under the canvas itself.
 * Recovery re-shows the first parked child and returns false, or returns true when none is parked.
 */
using UnityEngine;
using System.Collections.Generic;
using RallaLia.UI;

public class UICanvas : MonoBehaviour
{

    public Transform WinRoot;
    private static UICanvas _instance;

    private Stack<GameObject> _childs = new Stack<GameObject>();

    private GameObject _current;

    public static UICanvas Instance
    {
        get
        {
            if (_instance == null)
            {
                // Created on first access and marked DontDestroyOnLoad, so the window stack
                // survives scene loads.
                GameObject go = new GameObject("uiCanvas");
                _instance = go.AddComponent<UICanvas>();
                DontDestroyOnLoad(go);
            }
            return _instance;
        }
    }

    private void InitWinRoot() {
        if (WinRoot == null) {
           // Looked up by name on each Show until WinRoot is set.
           WinRoot =  GameObject.Find("WindowRoot").transform;
        }
    }


    public void Restore() {

        if (_current != null)
        {
            // A parked window stays a child of the canvas until Recovery moves it back under
            // WinRoot through Show.
            _current.transform.SetParent(gameObject.transform, false);
            _current.SetActive(false);
            _current = null;
        }
       
    }

   public bool Recovery() {
        if (gameObject.transform.childCount > 0)
        {
            Transform trans = gameObject.transform.GetChild(0);
            trans.gameObject.SetActive(true);
            Show(trans.gameObject);
            return false;
        }
        return true;
    }

    public void Show(GameObject obj,bool hide = false)
    {
        InitWinRoot();
        if (WinRoot == null) return;
        // With hide, the current window is hidden and pushed; CloseCurrent later pops and re-shows it.
        if (hide &&  _current != null)
        {
            _current.SetActive(false); 
            _childs.Push(_current);
        }
        
        _current = obj;
        obj.transform.SetParent(WinRoot, false);
    }

    public void ShowCurrent() {
        if (_current == null) return;
        _current.SetActive(true);
    }

    public bool CloseCurrent()
    {
        // Returns false when no window is current; HistoryRoot then keeps its panel.
        if (_current == null) return false;
        _current.SetActive(false);
        _current = null;

        if (_childs.Count > 0) {
            GameObject popobj = _childs.Pop();
            if (popobj != null)
            {
                popobj.SetActive(true);
                // The popped window is shown without hide, so nothing else is pushed.
                Show(popobj);
            }    
        }

        return true;
    }

}
