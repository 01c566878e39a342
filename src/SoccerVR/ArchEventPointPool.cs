/*
 * Clones event icon templates by name. Awake indexes each child of ObjectQueue by its name, and
 * AddEventPoint instantiates the matching template under a given parent. A name that is not
 * indexed throws KeyNotFoundException.
 */
using UnityEngine;

namespace SoccerVR
{
public class ArchEventPointPool : MonoBehaviour
{
    public Transform ObjectQueue;
    System.Collections.Generic.Dictionary<string, GameObject> ObjectDict = new System.Collections.Generic.Dictionary<string, GameObject>();

    void Awake()
    {
        for (int i = 0; i < ObjectQueue.childCount; i++)
        {
            // Children sharing a name keep only the last one.
            ObjectDict[ObjectQueue.GetChild(i).name] = ObjectQueue.GetChild(i).gameObject;
        }
    }

    public GameObject AddEventPoint(Transform root, string name)
    {
        GameObject addGo = ObjectDict[name];
        addGo = Instantiate(addGo);
        // Assigning parent keeps the world transform, so the local scale is reset to one
        // afterwards.
        addGo.transform.parent = root;

        addGo.transform.localScale = Vector3.one;
        return addGo;
    }
}
}
