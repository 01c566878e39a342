/*
 * Deactivates its own GameObject on Awake, hiding it once it loads.
 */
using UnityEngine;

public class BraribexAdSwitch : MonoBehaviour
{
    private GameObject Obj;
    private void Awake()
    {
        Obj = this.gameObject;
        Obj.SetActive(false);
    }
}
