/*
 * Sizes a grid-based on-screen keyboard from one key size and two gap values, and holds the
 * caps-lock and punctuation states for whichever InputField ShowPanel last handed it. Start, which
 * UpdateKeyboard reruns, writes the sizes into a main vertical grid whose cells are whole rows,
 * into five row grids whose cells are single keys, and into three wider keys. The two toggle
 * methods flip their flag and then raise onCapsorPunctuationLockChangedEvent so listeners can
 * redraw key labels. Backspace and clear edit keyboardInputField directly, so that field must be
 * set before they run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KeyboardManager : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake, so when several instances exist the last one to wake is the one reached
    /// through this field.
    /// </summary>
    public static KeyboardManager _instance;

    /// <summary>  
    /// 按键宽度  
    /// </summary>  
    public float cellWidth = 40;
    /// <summary>  
    /// 按键高度  
    /// </summary>  
    public float cellHeigh = 40;
    /// <summary>  
    /// 按键间隙  
    /// </summary>  
    public float cellSpacing_x = 2, cellSpacing_y = 2;
    public bool capsLockEnable;
    public bool punctuationEnable;
    public int InputLength = -1;
    public InputField keyboardInputField;
    /// <summary>  
    /// 字号，根据inputfield大小来计算  
    /// </summary>  
    public float keyWordSize;

    /// <summary>  
    /// 主面板  
    /// </summary>  
    public RectTransform layoutGroup;
    /// <summary>  
    /// 5个layoutGrop  
    /// </summary>  
    public List<GridLayoutGroup> layoutGroupList = new List<GridLayoutGroup>();
    /// <summary>  
    /// 主面板的layoutGridLayoutGroup  
    /// </summary>  
    public GridLayoutGroup mainlayoutGridLayoutGroup;
    /// <summary>  
    /// 功能按钮Rect  
    /// </summary>  
    public RectTransform abdButton, spaceButton, returnButton;

    public delegate void OnCapsLockorPunctuationChanged();
    /// <summary>
    /// 当Punctuation或者Capslock状态发生改变的时候会调用的函数
    /// </summary>
    public event OnCapsLockorPunctuationChanged onCapsorPunctuationLockChangedEvent;

    private void Awake()
    {
        _instance = this;
    }

    // Use this for initialization  
    void Start()
    {
        // Each main-grid cell is one whole row: ten key widths plus nine gaps, so the defaults
        // give 40*10 + 2*9 = 418 by 40.
        mainlayoutGridLayoutGroup.cellSize = new Vector2(cellWidth * 10 + cellSpacing_x * 9, cellHeigh);
        // The main grid only adds vertical gaps between rows; horizontal gaps come from the row
        // grids below.
        mainlayoutGridLayoutGroup.spacing = new Vector2(0, cellSpacing_y);
        // Indexes 0 to 4, so layoutGroupList must hold at least five grids or indexing throws
        // ArgumentOutOfRangeException.
        for (int i = 0; i < 5; i++)
        {
            layoutGroupList[i].cellSize = new Vector2(cellWidth, cellHeigh);
            layoutGroupList[i].spacing = new Vector2(cellSpacing_x, 0);
        }
        // One and a half keys plus one gap, 40*1.5 + 2 = 62 with the defaults; the return key gets
        // the same width.
        abdButton.sizeDelta = new Vector2(cellWidth * 1.5f + cellSpacing_x, cellHeigh);
        // Five keys and the four gaps between them, 40*5 + 2*4 = 208 with the defaults.
        spaceButton.sizeDelta = new Vector2(cellWidth * 5 + cellSpacing_x * 4, cellHeigh);
        returnButton.sizeDelta = new Vector2(cellWidth * 1.5f + cellSpacing_x, cellHeigh);
    }
    /// <summary>  
    /// 更新按键大小  
    /// </summary>  
    public void UpdateKeyboard()
    {
        // Reapplies every size from the current public fields, so changing cellWidth or spacing at
        // runtime has no effect until this is called.
        Start();
    }
    /// <summary>  
    /// 显示大写键盘  
    /// </summary>  
    public void OnCapsLockEnable()
    {
        if (capsLockEnable)
        {
            capsLockEnable = false;
        }
        else
        {
            capsLockEnable = true;
        }
        // An event with no subscribers is null, so raising it unchecked would throw.
        if (onCapsorPunctuationLockChangedEvent != null)
        {
            onCapsorPunctuationLockChangedEvent();
        }
    }
    /// <summary>  
    /// 显示标点符号  
    /// </summary>  
    public void OnPunctuationButtonClick()
    {
        if (!punctuationEnable)
        {
            punctuationEnable = true;
        }
        else
        {
            punctuationEnable = false;
        }
        if (onCapsorPunctuationLockChangedEvent != null)
        {
            onCapsorPunctuationLockChangedEvent();
        }
    }
    /// <summary>  
    /// 退格  
    /// </summary>  
    public void OnBackSpaceClicked()
    {
        string st = keyboardInputField.text;
        // Null or empty text is left as is; otherwise the last character is dropped, so "abc"
        // becomes "ab".
        if (!string.IsNullOrEmpty(st))
        {
            st = st.Substring(0, st.Length - 1);
            keyboardInputField.text = st;
        }
    }
    /// <summary>  
    /// 清空输入框  
    /// </summary>  
    public void ClearInputFieldText()
    {
        keyboardInputField.text = string.Empty;
    }

    /// <summary>
    /// 收到inputfileld的点击事件 显示Panel以及设置该Panel的某些属性
    /// </summary>
    /// <param name="inputField"></param>
    public void ShowPanel(InputField inputField)
    {
        // Later backspace and clear calls act on this field until another ShowPanel call replaces
        // it.
        keyboardInputField = inputField;
        gameObject.SetActive(true);
    }
    /// <summary>
    /// 关闭键盘
    /// </summary>
    public void HidePanel()
    {
        gameObject.SetActive(false);
    }
}
