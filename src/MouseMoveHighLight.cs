/*
 * A button that shows its "bg_highlight" child in the Normal state and hides it while Highlighted,
 * leaving it unchanged in the other states.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

    public class MouseMoveHighLight : UnityEngine.UI.Button
    {
        protected override void DoStateTransition(SelectionState state, bool instant)
        {
            // The base call runs first so the button's usual colour or sprite transition still
            // happens.
            base.DoStateTransition(state, instant);
            switch (state)
            {
                case SelectionState.Disabled:
                    break;
                case SelectionState.Highlighted:
                    Debug.Log("鼠标移出button上！");
                    // FindChild returns null when the child is absent, so buttons without it
                    // simply skip the toggle.
                    if (null != gameObject.transform.FindChild("bg_highlight"))
                    {
                        gameObject.transform.FindChild("bg_highlight").gameObject.SetActive(false);
                    }                                        
                    break;
                case SelectionState.Normal:
                    Debug.Log("鼠标移到button上！");
                    if (null != gameObject.transform.FindChild("bg_highlight"))
                    {
                        gameObject.transform.FindChild("bg_highlight").gameObject.SetActive(true);
                    }  
                    break;
                case SelectionState.Pressed:
                    break;
                default:
                    break;
            }
        }
    }
