using UnityEngine;

namespace VideoPlayer
{
    /// <summary>
    /// A drop-down panel that holds a picture-in-picture window.
    /// </summary>
    public class DropDownWindowControl : MonoBehaviour
    {
        /// <summary>
        /// The window becomes a child of the panel, keeping its local position and scale. open
        /// shows the panel dropped down; false keeps it folded (hidden).
        /// </summary>
        public void OnAddPipWindow (Transform pipWindow, bool open)
        {
            pipWindow.SetParent (transform, false);
            gameObject.SetActive (open);
        }
    }
}
