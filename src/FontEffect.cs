/*
 * Fades a UI Text in while sliding it from where it sits when Play is called toward a target
 * position fixed once in Awake. Awake hides the text and picks the target, either DestGameObject's
 * local position or an offset along Direction. Play records the start position and runs Execute
 * through the Task held in mTask. Stop moves the text back, calls Stop on that Task, drops it and
 * hides the text. Moving the object or changing Direction after Awake does not move the target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FontEffect : MonoBehaviour
{
    public Vector3 Direction = Vector3.up;
    public float TimeSpeed = 1.0f;
    public float MoveSpeed;
    public GameObject DestGameObject;

    private Vector3 InitPos = Vector3.zero;
    private Vector3 DestPos = Vector3.zero;
    private Task mTask;
    private UnityEngine.UI.Text _text;

    private void Awake()
    {
        _text = GetComponent<UnityEngine.UI.Text>();



        if (null != _text)
        {
            _text.enabled = false;
            // The offset length is the text's preferred height when Direction is mostly vertical,
            // otherwise its preferred width, plus 10; e.g. Direction up with a preferred height of
            // 30 gives v = 40.
            float v = ((Mathf.Abs(Direction.y) > Mathf.Abs(Direction.x)) ? _text.preferredHeight : _text.preferredWidth) + 10;
            DestPos = (null != DestGameObject) ? DestGameObject.transform.localPosition : (this.transform.localPosition + v * Direction);
        }
    }
    public void Play()
    {
        InitPos = this.transform.localPosition;
        if (mTask == null)
        {
            mTask = new Task(Execute(), false, false);
        }
        if (null != mTask)
        {
            if (!mTask.Running)
            {
                mTask.Start(this, false);
            }
        }
    }
    public void Stop()
    {
        this.transform.localPosition = InitPos;
        if (null != mTask)
        {
            mTask.Stop();
            mTask = null;
            if (null != _text)
            {
                _text.enabled = false;
            }
        }
    }
    private IEnumerator Execute()
    {
        _text = GetComponent<UnityEngine.UI.Text>();
        if (null != _text)
        {
            float startTime = Time.time;
            float change = 0f;
            _text.enabled = true;
            Color col = _text.color;
            _text.color = new Color(col.r, col.g, col.b, 0f);
            for (change = (Time.time - startTime) * TimeSpeed; change < 1.0f; change = (Time.time - startTime) * TimeSpeed)
            {
                // change runs from 0 to 1 over 1/TimeSpeed seconds, so TimeSpeed 2 takes half a
                // second; Lerp clamps its factor, so MoveSpeed 2 reaches DestPos halfway through
                // the fade and MoveSpeed 0 leaves the text at InitPos.
                transform.localPosition = Vector3.Lerp(InitPos, DestPos, change * MoveSpeed);
                _text.color = new Color(col.r, col.g, col.b, change);
                yield return null;
            }
            yield break;
        }
    }
}
