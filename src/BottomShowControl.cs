using UnityEngine;

public class BottomShowControl : MonoBehaviour
{
    public GameObject normal_obj;
    public GameObject disable_obj;
    /// <summary>
    /// Shows exactly one of the two objects: normal when enabled, disabled otherwise.
    /// </summary>
    public void SetPageEnable(bool enable)
    {
        Debug.Log("enable is " + enable);
        normal_obj.SetActive(enable);
        disable_obj.SetActive(!enable);
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
