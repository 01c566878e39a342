/*
 * Scrolls a UI Text along ScrollDirection by its own length, over and over, inside its parent's
 * rect. Start and Execute measure the parent along the main axis of ScrollDirection, and Execute
 * ends without scrolling when IsLimited is set and the text already fits. Play and Stop switch the
 * Mask and Image found on this object or its parents on and off, and start or stop Execute through
 * the Task held in mTask. With IsAutoRun, OnEnable creates that Task and OnDisable stops and drops
 * it. Once scrolling starts the loop never ends by itself, so Stop, OnDisable or OnDestroy must
 * stop the Task.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 文字滚动效果
/// </summary>
public class HoseRaceLamp : MonoBehaviour
{
    #region publc member

    public float Speed = 0.2f;
    public float _EndMutilty = 8f;
    public float _Diff = 0;
    public Vector3 ScrollDirection = Vector3.left;
    public float WaitForTimeLong = 2;
    public bool loop = true;
    public bool IsLimited = true;
    public bool IsHide = false;
    public bool IsAutoRun = false;
    #endregion
    #region private member
    private Vector3 _InitPos = Vector3.zero;
    private float item_width;
    private float _End = 0;
    private float distance;
    private UnityEngine.UI.Text _text;
    private CanvasGroup[] groups;
    private Task mTask;
    private bool DirectionRet;
    private Vector3 CurrentPos = Vector3.zero;
    private float CurrentDistance = 1f;
    RectTransform rectTransform_parent;
    #endregion

    void Awake()
    {
        _End = 0;

    }
    void Start()
    {
        rectTransform_parent = transform.parent.GetComponent<RectTransform>();
        // True when ScrollDirection is mainly horizontal; widths are then measured, otherwise
        // heights.
        DirectionRet = (Mathf.Abs(ScrollDirection.x) > Mathf.Abs(ScrollDirection.y));
        UnityEngine.UI.Text t = GetComponent<UnityEngine.UI.Text>();
        if (IsHide)
        {
            t.enabled = false;
        }
        item_width = DirectionRet ? rectTransform_parent.rect.width : rectTransform_parent.rect.height;
        float distance = item_width / (_EndMutilty + _Diff);
        _InitPos = this.transform.localPosition;
        Debug.Log("item_width = " + item_width + " parent name = " + rectTransform_parent.name + " name = " + GetComponent<RectTransform>().name);


    }

    void OnEnable()
    {
        if (IsAutoRun)
        {
            _text = null;
            if (mTask == null)
            {
                mTask = new Task(Execute(), false, true);
            }
        }
    }
    void OnDisable()
    {
        if (IsAutoRun)
        {
            _text = null;
            if (mTask != null)
            {
                mTask.Stop();
                mTask = null;
            }
        }
    }

    void OnDestroy()
    {
        if (mTask != null)
        {
            mTask.Stop();
            mTask = null;
        }
    }
    public void Play()
    {
        _InitPos = this.transform.localPosition;
        // GetComponentInParent also checks this object, so the first Mask and Image on the path up
        // to the root are the ones switched.
        if (GetComponentInParent<UnityEngine.UI.Mask>() != null)
        {
            GetComponentInParent<UnityEngine.UI.Image>().enabled = true;
            GetComponentInParent<UnityEngine.UI.Mask>().enabled = true;
        }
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
        if (GetComponentInParent<UnityEngine.UI.Mask>() != null)
        {
            GetComponentInParent<UnityEngine.UI.Image>().enabled = false;
            GetComponentInParent<UnityEngine.UI.Mask>().enabled = false;
        }
        if (mTask != null)
        {
            mTask.Stop();
            mTask = null;
            // Restoring the text happens only inside the mTask check, so calling Stop with no Task
            // leaves overflow and position as they are.
            if (null != _text)
            {
                _text.horizontalOverflow = HorizontalWrapMode.Wrap;
                this.transform.localPosition = _InitPos;
                if (IsHide)
                {
                    _text.enabled = false;
                }
                if (null != _text.material)
                {
                    _text.material = null;
                }
            }
            if (groups != null)
            {
                groups = null;
            }
        }
    }
    IEnumerator Execute()
    {
        Vector3 SrcPos = Vector3.zero;
        Vector3 DestPos = Vector3.zero;
        if (null != this)
        {
            _text = GetComponent<UnityEngine.UI.Text>();
            if (null != _text)
            {
                float w = 0;
                if (IsHide)
                {
                    _text.enabled = true;
                    w = (DirectionRet ? _text.preferredWidth : _text.preferredHeight);
                }
                // Overflow stops the text wrapping at the rect edge, so it stays on one line while
                // it scrolls.
                _text.horizontalOverflow = HorizontalWrapMode.Overflow;

                rectTransform_parent = transform.parent.GetComponent<RectTransform>();
                item_width = DirectionRet ? rectTransform_parent.rect.width : rectTransform_parent.rect.height;

                Debug.Log("item_width = " + item_width + " name = " + rectTransform_parent.name);
                 _End = item_width / (_EndMutilty + _Diff);
                distance = (DirectionRet ? _text.preferredWidth : _text.preferredHeight);
                Debug.Log("_text.preferredWidth = " + _text.preferredWidth + " _End = " + item_width);
                if (IsLimited)
                {
                    //长度大于 限制
                    if (distance <= item_width || item_width < 0)
                    {
                        yield break;
                    }
                }

                // With IsAutoRun the path starts at _InitPos, which Start or Play recorded;
                // otherwise at wherever the text is when Execute runs.
                SrcPos = ((IsAutoRun) ? _InitPos : this.transform.localPosition);
                // The path is the text's own length times ScrollDirection's length, so a text 400
                // wide with Vector3.left ends 400 units left of the start.
                DestPos = ((IsAutoRun) ? _InitPos : this.transform.localPosition) + ScrollDirection * distance;
                CurrentPos = ((IsAutoRun) ? _InitPos : this.transform.localPosition);
                CurrentDistance = Vector3.Distance(CurrentPos, DestPos);

            }
        }
        yield return new WaitForSeconds(0.3f);
        float startTime = Time.time;
        {
            while (true)
            {
                if (null != _text)
                {
                    // Dividing by the path length makes the speed Speed * 200 units per second
                    // whatever the length; the default 0.2 gives 40, so a 400-unit path takes 10
                    // seconds.
                    float change = (Time.time - startTime) * Speed * 1.0f / (CurrentDistance) * 200;
                    transform.localPosition = Vector3.Lerp(CurrentPos, DestPos, change);
                    // At the end the text jumps back to SrcPos and the timer restarts, giving an
                    // endless loop.
                    if (change >= 1.0f)
                    {
                        CurrentPos = SrcPos;
                        CurrentDistance = Vector3.Distance(CurrentPos, DestPos);
                        startTime = Time.time;
                    }
                }
                yield return null;
            }
        }


    }
}
