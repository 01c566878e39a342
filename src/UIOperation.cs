/*
 * Feeds mouse drags to a 3D scroll view. Awake registers three handlers with the CameraOperation
 * singleton, Update lets it process input every frame, and OnDestroy releases the handlers. Only
 * movement with button 0 acts: it passes the vertical mouse axis through UIScrollViewOperation to
 * UIScrollView3D.Move.
 */
using UnityEngine;
using VR_UI_SYSTEM;

public class UIOperation : MonoBehaviour {
    /// <summary>
    /// 滚轮
    /// </summary>
    public UIScrollView3D scrollView;

    private UIScrollViewOperation operation;

    private Vector3 opt = Vector3.zero;
    private Vector3 npt = Vector3.zero;

    void Awake()
    {
        operation = new UIScrollViewOperation(scrollView);

        CameraOperation.getInstance().AddOperationFunc(OnMouseDown);
        CameraOperation.getInstance().AddOperationFunc(OnMouseUp);
        CameraOperation.getInstance().AddOperationFunc(OnMouseMove);
    }

	public void OnMouseDown(int Button ,Vector3[] points) {
		
	}

	public void OnMouseMove(int Button ,Vector3[] points) {
        if (Button == 0) {
            operation.Move(Input.GetAxis("Mouse Y"));
        }
	}

	public void OnMouseUp(int Button ,Vector3[] points) {
		
	}

	void Update () {
        CameraOperation.getInstance().OnUpdate();
	}

	void OnDestroy() {
        CameraOperation.getInstance().ReleaseOperationFunc();
	}
}
