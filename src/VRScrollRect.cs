using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ScrollRect for the VR lists, with vScrollingNeeded public so a list can show its page buttons
/// only while the content is taller than the viewport.
/// </summary>
public class VRScrollRect : ScrollRect
{
    /// <summary>
    /// True while the content overflows the viewport vertically (bounds as of the last update).
    /// </summary>
    public bool vScrollingNeeded
    {
        get
        {
            return m_ContentBounds.size.y > m_ViewBounds.size.y + 0.01f;
        }
    }
}
