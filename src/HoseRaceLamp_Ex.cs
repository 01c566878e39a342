/*
 * Scrolls a UI Text by its own length inside a parent Mask, driven by a plain coroutine, and only
 * while the text is wider than the mask. Awake caches the RectTransform, start position, Mask and
 * Text; Start sets the rect's sizeDelta from MinRect, Execute widens it to MaxRect for scrolling
 * and Stop shrinks it back. Every enable resets the position and calls Play, which starts a fresh
 * Execute loop. The isOk flag, cleared by Stop, OnDisable and OnDestroy, ends that loop.
 * HandleTextChange rebuilds the path after the text changes.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 文字滚动效果
/// </summary>
public class HoseRaceLamp_Ex : MonoBehaviour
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

    #endregion
    #region private member
    private Vector3 _InitPos = Vector3.zero;
    private float item_width;
    private float _End = 0;
    private float _Start = 0;
    private float distance;
    private UnityEngine.UI.Text _text;
    private CanvasGroup[] groups;
    private bool DirectionRet;
    private Vector3 CurrentPos = Vector3.zero;
    private float CurrentDistance = 1f;
    private Rect MinRect;
    private Rect MaxRect;
    private Vector3 SrcPos;
    private Vector3 DestPos;




    /// <summary>
    /// Call after changing the text: Execute fixed its path when it started, so a longer text needs
    /// SrcPos, DestPos and CurrentDistance rebuilt from the new width. Nothing happens without a
    /// Mask or when the text fits, and startTime is left alone, so the running loop keeps its
    /// elapsed time on the new path.
    /// </summary>
    public void HandleTextChange()
    {
        if (null != m_Mask)
        {
            if (_text.preferredWidth > m_Mask.gameObject.GetComponent<RectTransform>().sizeDelta.x)
            {
                // Shifts the text right of m_startPos by half its preferred width; e.g. a text 500
                // wide in a mask 300 wide starts 250 units right.
                this.transform.localPosition = new Vector3(m_startPos.x + _text.preferredWidth / 2, this.transform.localPosition.y, this.transform.localPosition.z);
                rectTransform.sizeDelta = new Vector2(MaxRect.width, MaxRect.height);
                _text.horizontalOverflow = HorizontalWrapMode.Overflow;

                _End = item_width / (_EndMutilty + _Diff);
                distance = (DirectionRet ? _text.preferredWidth : _text.preferredHeight);
                SrcPos = this.transform.localPosition;
                DestPos = this.transform.localPosition + ScrollDirection * distance;
                CurrentPos = this.transform.localPosition;
                CurrentDistance = Vector3.Distance(CurrentPos, DestPos);
            }
        }
    }
    #endregion
    private RectTransform rectTransform;
    private Material material;
    private Vector3 m_startPos;
    private UnityEngine.UI.Mask m_Mask;
    void Awake()
    {
        _End = _Start = 0;
        rectTransform = GetComponent<RectTransform>();
        m_startPos = this.transform.localPosition;
        if (null != GetComponentInParent<UnityEngine.UI.Mask>())
        {
            m_Mask = GetComponentInParent<UnityEngine.UI.Mask>();
        }
        DirectionRet = (Mathf.Abs(ScrollDirection.x) > Mathf.Abs(ScrollDirection.y));
        _text = GetComponent<UnityEngine.UI.Text>();
    }
    void Start()
    {
        this.transform.localPosition = m_startPos;

        UnityEngine.UI.Text t = GetComponent<UnityEngine.UI.Text>();
        if (IsHide)
        {
            t.enabled = false;
        }
        item_width = DirectionRet ? rectTransform.rect.width : rectTransform.rect.height;
        // This local is not the distance field; with a rect 800 wide, _EndMutilty 8 and _Diff 0 it
        // is 100, which becomes MinRect's width.
        float distance = item_width / (_EndMutilty + _Diff);


        MinRect = new Rect(transform.position.x - distance * 0.5f, transform.position.y, distance, rectTransform.rect.height);
        MaxRect = new Rect(transform.position.x - item_width * 0.5f, transform.position.y, item_width, rectTransform.rect.height);

        // Only the widths and heights of MinRect and MaxRect are read later; in the example
        // sizeDelta becomes (-100, height).
        rectTransform.sizeDelta = new Vector2(-MinRect.width, MinRect.height);

        isOk = true;

        if (null != m_Mask)
        {
            if (_text.preferredWidth > m_Mask.gameObject.GetComponent<RectTransform>().sizeDelta.x)
            {
                this.transform.localPosition = new Vector3(m_startPos.x + _text.preferredWidth / 2, this.transform.localPosition.y, this.transform.localPosition.z);
            }
        }
    }
    bool isOk = true;
    void OnEnable()
    {
        this.transform.localPosition = m_startPos;
        if (null != m_Mask)
        {
            if (_text.preferredWidth > m_Mask.gameObject.GetComponent<RectTransform>().sizeDelta.x)
            {
                this.transform.localPosition = new Vector3(m_startPos.x + _text.preferredWidth / 2, this.transform.localPosition.y, this.transform.localPosition.z);
            }
        }
        // On first activation Unity calls OnEnable before Start, so this Play reaches Execute's
        // setup while MaxRect and item_width are still unset; Start's sizeDelta assignment comes
        // after it.
        Play();
    }
    void OnDisable()
    {
        isOk = false;
        if (null != _text)
        {
            _text.horizontalOverflow = HorizontalWrapMode.Wrap;
        }
    }

    void OnDestroy()
    {
        isOk = false;
        if (null != _text)
        {
            _text.horizontalOverflow = HorizontalWrapMode.Wrap;
        }
    }
    public void Play()
    {
        // _InitPos is always the Awake-time position, so Stop returns the text there rather than
        // to where Play found it.
        _InitPos = m_startPos;
        if (GetComponentInParent<UnityEngine.UI.Mask>() != null)
        {
            GetComponentInParent<UnityEngine.UI.Image>().enabled = true;
            GetComponentInParent<UnityEngine.UI.Mask>().enabled = true;
        }
        isOk = true;
        // Ends any earlier scroll loop before starting a new one.
        StopAllCoroutines();
        StartCoroutine(Execute());
    }
    public void Stop()
    {
        if (GetComponentInParent<UnityEngine.UI.Mask>() != null)
        {
            GetComponentInParent<UnityEngine.UI.Image>().enabled = false;
            GetComponentInParent<UnityEngine.UI.Mask>().enabled = false;
        }
        // Clearing isOk ends Execute's loop the next time it checks the flag, after the current
        // frame's yield.
        isOk = false;
        if (null != _text)
        {
            _text.horizontalOverflow = HorizontalWrapMode.Wrap;
            rectTransform.sizeDelta = new Vector2(-MinRect.width, MinRect.height);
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
    IEnumerator Execute()
    {
        SrcPos = Vector3.zero;
        DestPos = Vector3.zero;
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
                _text.horizontalOverflow = HorizontalWrapMode.Overflow;
                _End = item_width / (_EndMutilty + _Diff);
                distance = (DirectionRet ? _text.preferredWidth : _text.preferredHeight);
                RectTransform rectTransform_parent = transform.parent.GetComponent<RectTransform>();
                // Widens the rect to MaxRect's size for scrolling; Stop sets it back to the
                // MinRect size.
                rectTransform.sizeDelta = new Vector2(MaxRect.width, MaxRect.height);

                // The path starts wherever the text is now, usually the shifted start from
                // OnEnable, and runs the text's own length along ScrollDirection.
                SrcPos = this.transform.localPosition;
                DestPos = this.transform.localPosition + ScrollDirection * distance;
                CurrentPos = this.transform.localPosition;
                CurrentDistance = Vector3.Distance(CurrentPos, DestPos);

            }
        }
        yield return new WaitForSeconds(0.3f);
        float startTime = Time.time;

        {
            while (isOk)
            {
                // Scrolling happens only while the text is wider than the mask's sizeDelta.x,
                // checked every frame, so text edits take effect without a restart.
                if (null != m_Mask && _text.preferredWidth > m_Mask.gameObject.GetComponent<RectTransform>().sizeDelta.x)
                {
                    if (null != _text)
                    {
                        // Dividing by CurrentDistance makes the speed Speed * 200 units per
                        // second; the default 0.2 moves 40 units a second, so a 500-unit path
                        // takes 12.5 seconds.
                        float change = (Time.time - startTime) * Speed * 1.0f / (CurrentDistance) * 200;
                        transform.localPosition = Vector3.Lerp(CurrentPos, DestPos, change);
                        if (change >= 1.0f)
                        {
                            CurrentPos = SrcPos;
                            CurrentDistance = Vector3.Distance(CurrentPos, DestPos);
                            startTime = Time.time;
                        }
                    }
                }
                else{
                    // While the text fits, the timer keeps restarting and the text stays at
                    // m_startPos, so once it becomes too wide scrolling begins from CurrentPos at
                    // zero elapsed time.
                    startTime = Time.time;
                    this.transform.localPosition = m_startPos;
                }
                yield return null;
            }
        }


    }
}
