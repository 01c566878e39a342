/*
 * Arranges this object's children as rows on a drum that turns about its local x axis, and scrolls
 * the drum with momentum. Awake places each group of Row children on one row, stepping DiffAngle
 * degrees per row around a circle of radius Height + AlignHeight, and sets each item's alpha from
 * its depth. Move sets an angular speed. Each Update turns every item by that speed, keeps the
 * travelled angle within the content range plus Deviation, refreshes alpha, toggles rows near the
 * wrap point, syncs both scrollbars and decays the speed. Callbacks receive whole rows as they
 * fade, appear or disappear.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[RequireComponent(typeof(Image))]
public class UIScrollView3D : MonoBehaviour {
    public delegate void ScrollbarCallBack(List<VR_UI_SYSTEM.UIItem> pList);

    /// <summary>
    /// 行数
    /// </summary>
    public int Row;
    /// <summary>
    /// 横坐标偏移
    /// </summary>
    public float AlignWidth;
    /// <summary>
    /// 纵坐标偏移
    /// </summary>
    public float AlignHeight;
    /// <summary>
    /// 初始角度
    /// </summary>
    public float InitAngle = -90f;
    /// <summary>
    /// 旋转偏移量
    /// </summary>
    public float Deviation = 50f;
    /// <summary>
    /// 夹角大小
    /// </summary>
    public float DiffAngle = 30f;
    /// <summary>
    /// 右侧滚动条
    /// </summary>
    public Scrollbar _ScrollBar1;
    /// <summary>
    /// 左侧滚动条
    /// </summary>
    public Scrollbar _ScrollBar2;
    /// <summary>
    /// 滚动速度
    /// </summary>
    public float MoveSpeed = 3f;
    /// <summary>
    /// 透明度计算偏移
    /// </summary>
    public float BeginAlpha = 200f;

    private Transform[] childs;
    /// <summary>
    /// Holds one list per row, in placement order. Update and AddItem address rows by this index.
    /// </summary>
    private List<List<VR_UI_SYSTEM.UIItem>> _list;

    /// <summary>
    /// These hold the size of the last item measured, and they set the spacing and radius for every
    /// row.
    /// </summary>
    private float Width;
    private float Height;

    /// <summary>
    /// direction is the sign of the last Move input. aSpeed is the current angular speed in degrees
    /// per frame, before MoveSpeed scaling.
    /// </summary>
    private float direction;
    private float aSpeed;

    /// <summary>
    /// TotalAngle is how far the drum has been scrolled. _TotalAngle is the angle the content
    /// spans, DiffAngle per row. _Angle is where the next row is placed, reduced modulo 360.
    /// </summary>
    private float TotalAngle;
    private float _TotalAngle;
    private float _Angle;
    private int childCount;

    public ScrollbarCallBack ItemAppear;
    public ScrollbarCallBack ItemDisappear;
    public ScrollbarCallBack ItemAlpha;

    void Awake()
    {
        _list = new List<List<VR_UI_SYSTEM.UIItem>>();
        _Angle = InitAngle;
        childCount = transform.childCount;

        if (childCount > 0)
        {
            childs = new Transform[childCount];

            if(childs != null)
            {
                for(int j = 0; j < childCount; j++)
                {
                    childs[j] = transform.GetChild(j);
                }
            }

            // Rows needed, e.g. 7 children with Row 3 give 3 rows holding 3, 3 and 1 items.
            int size = childCount / Row + 1;

            for (int i = 0; i < size; i++)
            {
                List<VR_UI_SYSTEM.UIItem> rows = new List<VR_UI_SYSTEM.UIItem>();

                if (rows != null)
                {
                    for (int j = 0; j < Row; j++)
                    {
                        
                        int index = i * Row + j;

                        if(index < childs.Length)
                        {
                            RectTransform rectTransform = childs[index].GetComponent<RectTransform>();
                            Width = rectTransform.rect.width;
                            Height = rectTransform.rect.height;

                            childs[index].rotation = Quaternion.identity;
                            // x centres the row: with Row 3, Width 100 and AlignWidth 10, the
                            // items sit at -110, 0 and 110. y and z put the row at _Angle on the
                            // circle, so the first row, at -90 degrees, lands at z = -(Height +
                            // AlignHeight).
                            childs[index].localPosition = new Vector3(- (Row - 1f) / 2f * (Width + AlignWidth) + j * (Width + AlignWidth), Mathf.Cos(_Angle * (Mathf.PI / 180f)) * (AlignHeight + Height), Mathf.Sin(_Angle * (Mathf.PI / 180f)) * (AlignHeight + Height));

                            VR_UI_SYSTEM.UIItem uiItem = new VR_UI_SYSTEM.UIItem(childs[index]);
                            // diff is 0 for an item at z = +radius and twice the radius for an
                            // item at z = -radius.
                            float diff = Mathf.Abs((Vector3.forward * (Height + AlignHeight)).z - childs[index].localPosition.z);

                            if (uiItem != null)
                            {
                                // Rows placed within the first full turn get a depth alpha. Later
                                // rows would overlap earlier ones and start disabled, so with
                                // DiffAngle 30, rows 0 to 11 show and row 12 onward is hidden.
                                // Alpha example with radius 500 and BeginAlpha 200: at z = -500,
                                // diff 1000 gives (1000 - 500 - 200) / 500 = 0.6; at z = 0 the
                                // floor of 1 gives 0.002.
                                if (_TotalAngle < 360)
                                {
                                    //计算显示 0 - 1
                                    float alpha = Mathf.Max(diff - (AlignHeight + Height) - BeginAlpha, 1f) / (AlignHeight + Height);

                                    uiItem.SetAlpha(alpha);
                                }
                                else {
                                    uiItem.enabled = false;
                                }
                            }
                            rows.Add(uiItem);
                        }
                    }
                    // The angles advance once per row, after all its items are placed.
                    _TotalAngle += DiffAngle;
                    _Angle += DiffAngle;
                    _Angle %= 360f;
                }

                if (rows != null && _list != null)
                {
                    _list.Add(rows);
                }
            }
        }

        if (null != _ScrollBar1 && null != _ScrollBar2)
        {
            // The bars sit at ±(Row / 2 + 1.5) item pitches, with integer division, so Row 3 and
            // pitch 110 give x = ±275. Their height is four radii, and the thumb size is one row's
            // share, e.g. 30 / 90 for three rows.
            _ScrollBar1.transform.localPosition = new Vector3((Row / 2 + 1.5f) * (Width + AlignWidth), 0, 0);
            RectTransform rectTransform = _ScrollBar1.GetComponent<RectTransform>();
            rectTransform.sizeDelta = new Vector2(10f, 4f * (AlignHeight + Height));
            _ScrollBar1.size = DiffAngle / _TotalAngle;

            _ScrollBar2.transform.localPosition = new Vector3(-(Row / 2 + 1.5f) * (Width + AlignWidth), 0, 0);
            rectTransform = _ScrollBar2.GetComponent<RectTransform>();
            rectTransform.sizeDelta = new Vector2(10f, 4f * (AlignHeight + Height));
            _ScrollBar2.size = DiffAngle / _TotalAngle;

            // The bars start faded out and only fade in on Move.
            AlphaAnimation(0);
        }
    }

    private void AddItem(Transform pItem) {
        // The slot comes from the current count: with 7 items and Row 3, the new item goes to row
        // 2, column 1. Position and alpha follow the same formulas as Awake, at the current
        // _Angle.
        int row = childCount % Row;
        int index = childCount / Row;

        if(_list != null)
        {
            // When index equals the row count there is no row yet, so the null branch below
            // creates one.
            List<VR_UI_SYSTEM.UIItem> rows = index < _list.Count ? _list[index] : null;
            if (rows == null)
            {
                rows = new List<VR_UI_SYSTEM.UIItem>();
                _list.Add(rows);
            }

            RectTransform rectTransform = pItem.GetComponent<RectTransform>();
            Width = rectTransform.rect.width;
            Height = rectTransform.rect.height;

            pItem.rotation = Quaternion.identity;
            pItem.localPosition = new Vector3(-(Row - 1f) / 2f * (Width + AlignWidth) + row * (Width + AlignWidth), Mathf.Cos(_Angle * (Mathf.PI / 180f)) * (AlignHeight + Height), Mathf.Sin(_Angle * (Mathf.PI / 180f)) * (AlignHeight + Height));

            VR_UI_SYSTEM.UIItem uiItem = new VR_UI_SYSTEM.UIItem(pItem);
            float diff = Mathf.Abs((Vector3.forward * (Height + AlignHeight)).z - pItem.localPosition.z);

            if (uiItem != null)
            {
                if (_TotalAngle < 360)
                {
                    //计算显示 0 - 1
                    float alpha = Mathf.Max(diff - (AlignHeight + Height) - BeginAlpha, 1f) / (AlignHeight + Height);
                    uiItem.SetAlpha(alpha);
                }
                else {
                    uiItem.enabled = false;
                }
            }

            rows.Add(uiItem);
            _TotalAngle += DiffAngle;
            _Angle += DiffAngle;
            _Angle %= 360f;
            childCount++;
        }
    }

    // Update is called once per frame
    void Update () {
        // The frame step is aSpeed times MoveSpeed degrees. A step that would carry TotalAngle
        // outside -Deviation to _TotalAngle + Deviation is dropped and the speed zeroed, e.g. a
        // content span of 90 with Deviation 50 allows -50 to 140.
        float _aSpeed = aSpeed * MoveSpeed;
        float tmp = TotalAngle;

        tmp += _aSpeed;

        if (tmp < -Deviation || tmp > _TotalAngle + Deviation)
        {
            _aSpeed = 0;
            aSpeed = 0;
        }
        else
        {
            TotalAngle = tmp;
        }

        for (int i = 0; i < _list.Count; i++) {
            List<VR_UI_SYSTEM.UIItem> lists = _list[i];
            float alpha = 0;

            for (int j = 0; j < lists.Count; j++) {
                // RotateAround moves each item around the view's right axis through its position.
                // Resetting localRotation keeps items facing forward, so only their position
                // changes.
                lists[j]._transform.RotateAround(transform.position, transform.right, _aSpeed);
                lists[j]._transform.localRotation = Quaternion.identity;

                float diff = Mathf.Abs((Vector3.forward * (Height + AlignHeight)).z - lists[j]._transform.localPosition.z);
                VR_UI_SYSTEM.UIItem uiItem = lists[j];

                // Disabled items keep their old alpha. The row's alpha ends as that of its last
                // enabled item, or 0 if none is enabled, and ItemAlpha fires for any row below
                // 0.5.
                if (uiItem != null && uiItem.enabled == true)
                {
                    alpha = Mathf.Max(diff - (AlignHeight + Height) - BeginAlpha, 1f) / (AlignHeight + Height);
                    uiItem.SetAlpha(alpha);
                }
            }

            if (alpha < 0.5f && ItemAlpha != null)
            {
                ItemAlpha(lists);
            }
        }

        // Rows are toggled only once TotalAngle + InitAngle passes 360. With InitAngle -90 and
        // DiffAngle 30, TotalAngle 480 gives angle 390: the first index is (390 - 360) / 30 = 1,
        // for rows coming back round, and the second is 390 / 30 = 13, for rows moving ahead.
        float angle = TotalAngle + InitAngle;

        if(angle > 360)
        {
            int index = (int)((angle - 360) / DiffAngle);

            if(index >= 0 && index < _list.Count)
            {
                // With negative speed, rows index - 2 to index + 1 are re-enabled, given fresh
                // alpha and each reported to ItemAppear.
                if (aSpeed < 0)
                {
                    for(int i = index - 2; i < index + 2; i ++)
                    {
                        if(i >= 0 && i < _list.Count)
                        {
                            List<VR_UI_SYSTEM.UIItem> lists = _list[i];

                            for (int j = 0; j < lists.Count; j++)
                            {
                                lists[j].enabled = aSpeed < 0;

                                float diff = Mathf.Abs((Vector3.forward * (Height + AlignHeight)).z - lists[j]._transform.localPosition.z);

                                //计算显示 0 - 1
                                float alpha = Mathf.Max(diff - (AlignHeight + Height) - BeginAlpha, 1f) / (AlignHeight + Height);

                                lists[j].SetAlpha(alpha);
                            }

                            if (aSpeed < 0)
                            {
                                if (ItemAppear != null)
                                {
                                    ItemAppear(lists);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // In this branch aSpeed is zero or positive, so row index is disabled.
                    List<VR_UI_SYSTEM.UIItem> lists = _list[index];
                    for (int i = 0; i < lists.Count; i++)
                    {
                        lists[i].enabled = aSpeed < 0;

                        float diff = Mathf.Abs((Vector3.forward * (Height + AlignHeight)).z - lists[i]._transform.localPosition.z);

                        //计算显示 0 - 1
                        float alpha = Mathf.Max(diff - (AlignHeight + Height) - BeginAlpha, 1f) / (AlignHeight + Height);

                        lists[i].SetAlpha(alpha);
                    }

                    if (aSpeed < 0)
                    {
                        if (ItemAppear != null)
                        {
                            ItemAppear(lists);
                        }
                        else if (ItemDisappear != null)
                        {
                            ItemDisappear(lists);
                        }
                    }
                }
            }

            index = (int)(angle / DiffAngle);

            if (index >= 0 && index < _list.Count)
            {
                // With positive speed, rows index - 2 to index + 1 are re-enabled and reported to
                // ItemAppear; otherwise row index is disabled.
                if (aSpeed > 0)
                {
                    for (int i = index - 2; i < index + 2; i ++)
                    {
                        if(i >= 0 && i < _list.Count)
                        {
                            List<VR_UI_SYSTEM.UIItem> lists = _list[i];

                            for (int j = 0; j < lists.Count; j++)
                            {
                                lists[j].enabled = aSpeed > 0;

                                float diff = Mathf.Abs((Vector3.forward * (Height + AlignHeight)).z - lists[j]._transform.localPosition.z);

                                //计算显示 0 - 1
                                float alpha = Mathf.Max(diff - (AlignHeight + Height) - BeginAlpha, 1f) / (AlignHeight + Height);

                                lists[j].SetAlpha(alpha);
                            }

                            if (aSpeed > 0)
                            {
                                if (ItemAppear != null)
                                {
                                    ItemAppear(lists);
                                }
                            }
                        }
                    }
                }
                else
                {
                    List<VR_UI_SYSTEM.UIItem> lists = _list[index];
                    for (int i = 0; i < lists.Count; i++)
                    {
                        lists[i].enabled = aSpeed > 0;

                        float diff = Mathf.Abs((Vector3.forward * (Height + AlignHeight)).z - lists[i]._transform.localPosition.z);

                        //计算显示 0 - 1
                        float alpha = Mathf.Max(diff - (AlignHeight + Height) - BeginAlpha, 1f) / (AlignHeight + Height);

                        lists[i].SetAlpha(alpha);
                    }

                    if (aSpeed > 0)
                    {
                        if (ItemAppear != null)
                        {
                            ItemAppear(lists);
                        }
                        else if (ItemDisappear != null)
                        {
                            ItemDisappear(lists);
                        }
                    }
                }
            }
        }

        if (null != _ScrollBar1 && null != _ScrollBar2) {
            // Both bars show the same position, tmp / _TotalAngle, e.g. 45 of 90 gives 0.5.
            _ScrollBar1.value = _ScrollBar2.value = tmp / _TotalAngle;
        }

        // direction < 0 means Move got a negative input, which made aSpeed positive. Mathf.Sign
        // returns 1 for zero, so zero input counts as positive. The speed decays by 0.04 per frame
        // toward zero: 0.05 becomes 0.01, then -0.03, then 0 on the next frame. Once stopped, the
        // bars fade out.
        if (direction < 0)
        {
            if (aSpeed > 0)
            {
                aSpeed -= 0.04f;
            }
            else
            {
                aSpeed = 0;
                AlphaAnimation(0);
            }
        }
        else if (aSpeed < 0)
        {
            aSpeed += 0.04f;
        }
        else {
            aSpeed = 0;
            AlphaAnimation(0);
        }
    }

    /// <summary>
    /// Fades every Image under both bars, inactive ones included, to the given alpha over 0.1
    /// seconds of scaled time.
    /// </summary>
    private void AlphaAnimation(float alpha) {
        if (null != _ScrollBar1 && null != _ScrollBar2)
        {
            Image[] _Image = _ScrollBar1.GetComponentsInChildren<Image>(true);

            for (int i = 0; i < _Image.Length; i++)
            {
                _Image[i].CrossFadeAlpha(alpha, 0.1f, false);
            }

            _Image = _ScrollBar2.GetComponentsInChildren<Image>(true);

            for (int i = 0; i < _Image.Length; i++)
            {
                _Image[i].CrossFadeAlpha(alpha, 0.1f, false);
            }
        }
    }

    /// <summary>
    /// The input is negated into aSpeed, while direction keeps the input's sign so that the decay
    /// in Update works toward zero. The bars fade in while moving.
    /// </summary>
    public void Move(float aSpeed) {
        this.aSpeed = -aSpeed;
        direction = Mathf.Sign(aSpeed);

        AlphaAnimation(1);
    } 
}
