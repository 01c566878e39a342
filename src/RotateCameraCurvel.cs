/*
 * Turns this object every tenth of a second to follow the head's yaw, pausing while a pointer is
 * over it. A coroutine started on enable and stopped on disable drives the loop, and pointer enter
 * and exit toggle the flag it checks. Each tick also reopens the reticle if it is hidden and
 * disables any enabled mesh colliders on direct children.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class RotateCameraCurvel : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler {
	GameObject head;
	Vector3 rotDegree;
	private bool IsOperate;
    float smoothing = 50.0f;
    Coroutine updateRoutine;
	private void Awake() {
        head = RallaLia.VrInterface.GetHead();
    }

    void OnEnable() {
        this.IsOperate = true;
        updateRoutine = StartCoroutine(MoveUpdateAnimator());
    }

    void OnDisable() {
        if (updateRoutine != null)
        {
            StopCoroutine(updateRoutine);
            updateRoutine = null;
        }
    }

    IEnumerator MoveUpdateAnimator() {
        while (true)
        {
            if (IsOperate)
            {
                DoUpdate();
            }
           
            if (!SynSingleton<MovieMgr>.Instance.CurrentUserData.recticle.GetRecticleShow)
            {
                SynSingleton<MovieMgr>.Instance.CurrentUserData.recticle.OpenRecticle();
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    void DoUpdate() {
        rotDegree = head.transform.rotation.eulerAngles;
        // Keeps only yaw so the object stays level, and head pitch and roll are dropped.
        rotDegree.x = rotDegree.z = 0;
        // The factor is deltaTime times 50, clamped to 1 by Lerp: at 0.01 s per frame it moves
        // halfway, and at 0.02 s or more it snaps fully.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(rotDegree), Time.deltaTime * smoothing);

        for (int i = 0; i < transform.childCount; i++)
        {
            if (null != transform.GetChild(i).GetComponent<MeshCollider>())
                if (transform.GetChild(i).GetComponent<MeshCollider>().enabled)
                    transform.GetChild(i).GetComponent<MeshCollider>().enabled = false;
        }
    }

    public void OnPointerEnter(PointerEventData data)
    {
        IsOperate = false;
    }
    public void OnPointerExit(PointerEventData data)
    {
        IsOperate = true;
    }
}
