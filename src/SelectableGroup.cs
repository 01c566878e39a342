/*
 * Keeps a set of Selectable3D members so that exactly one of them ends up selected. Members
 * register themselves in their Awake, which runs before this Start. DisposeGroup selects one
 * member and deselects the rest.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelectableGroup : MonoBehaviour
{
    List<Selectable3D> group = new List<Selectable3D>();
    public void AddToGroup(Selectable3D slt3d)
    {
        if (slt3d && !group.Contains(slt3d))
        {
            group.Add(slt3d);
        }
    }

    void Start()
    {
        if (group.Count > 0)
        {
            int count = 0;
            group.ForEach(e =>
            {
                if (e.IsSelected)
                {
                    ++count;
                }
            });
            // With zero or several preset selections, the first member wins. With exactly one,
            // that member is selected again so its message is broadcast and the others are forced
            // off.
            if (count == 0 || count > 1)
            {
                DisposeGroup(group[0]);
            }
            else
            {
                int findIndex = group.FindIndex(e =>
                {
                    return e.IsSelected == true;
                });
                if (findIndex >= 0)
                {
                    DisposeGroup(group[findIndex]);
                }
            }
        }
    }

    public void DisposeGroup(Selectable3D stl3d)
    {
        // The chosen member is selected, which broadcasts its message, before the others are
        // deselected.
        stl3d.SetSelected(true);
        group.ForEach(e =>
        {
            if (e != stl3d)
            {
                e.SetSelected(false);
            }
        });
    }
}
