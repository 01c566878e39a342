/*
 * Scene test that creates the application singleton, then adds an EventRegist component on a new
 * child object at the scene object's origin. All BaseScene lifecycle hooks are empty, and Wait
 * finishes at once.
 */
using UnityEngine;
using System.Collections;
using SoccerVR;

public class EventRigstTest : BaseScene<EventRigstTest> {

    public override IEnumerator Wait()
    {
        yield break;
    }

    protected override void OnLoaded()
    {
    }

    protected override void OnPreload()
    {
        
    }

    protected override void OnSceneReturn()
    {
    }

    protected override void OnUnload()
    {
    }

    // Use this for initialization
    void Start () {
        VRApplication.CreateSingleton();
        var uiRoot = this.UIRoot; //触发创建一下AUIRoot
        GameObject child = new GameObject("EventRigst");
        child.transform.parent = this.transform;
        child.transform.localPosition = Vector3.zero;
        // EventRegist is added last, after the singleton exists and the UI root has been read.
        child.AddComponent<EventRegist>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
