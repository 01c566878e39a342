using UnityEngine;

public class RenderQueueOperator : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // 3100 draws after the default transparent queue of 3000, putting this on top of standard
        // transparent UI.
        GetComponent<Renderer>().material.renderQueue = 3100;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
