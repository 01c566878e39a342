/*
 * Applies a fixed sorting order once at start, either through an override-sorting Canvas (added if
 * missing) or on the Renderers of this object and its children.
 */
using UnityEngine;

public class UIDepth : MonoBehaviour {
    public int order = 0;
    public bool isUI = true;
    private void Start()
    {
        if (isUI)
        {
            Canvas canvas = GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = gameObject.AddComponent<Canvas>();
            }

            canvas.overrideSorting = true;
            canvas.sortingOrder = order;
        }
        else
        {
            // Includes this object's own renderers, and inactive children are skipped.
            Renderer[] nsw= GetComponentsInChildren<Renderer>();
            foreach (Renderer r in nsw) {
                r.sortingOrder = order;
            }
        }
       
    }
}
