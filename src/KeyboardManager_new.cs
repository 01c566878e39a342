/*
 * A second keyboard controller with the same caps-lock and punctuation toggles, backspace and
 * clear as the grid keyboard, plus two extra jobs. TransformKeyboardShape switches between a
 * number layout, with the middle part hidden and both side parts moved to fixed spots with the
 * root unrotated, and a normal layout, with the middle part shown, the sides at -220 and 220 and
 * the root tilted 15 degrees about X. HideKeyboardANDSetCenter fades the keyboard through its
 * CanvasGroup and moves inputobj vertically, leaving the object active, while HidePanel
 * deactivates it. The isNumberKeyboard flag records which layout is in place so a shape change
 * runs only once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class KeyboardManager_new : MonoBehaviour
{

    public static KeyboardManager_new _instance;
    [HideInInspector]
    public bool capsLockEnable;
    [HideInInspector]
    public bool punctuationEnable;
    public int MaxInputLength = -1;

    /// <summary>  
    /// 键盘上的输入框对象  
    /// </summary>  
    [SerializeField]
    public InputField keyboardInputField;
    /// <summary>  
    /// enter键对象  
    /// </summary>  
    public GameObject enterKeyobj;
    /// <summary>  
    /// 输入框对象  
    /// </summary>  
    public GameObject inputobj;
    /// <summary>  
    /// 中间键盘  
    /// </summary>  
    public GameObject middlePart;
    /// <summary>  
    /// 左边键盘  
    /// </summary>  
    public GameObject leftPart;
    /// <summary>  
    /// 右边键盘  
    /// </summary>  
    public GameObject rightPart;
    /// <summary>  
    /// 是否为数字键盘  
    /// </summary>  
    private bool isNumberKeyboard;

    /// <summary>
    /// Listeners are raised by both OnCapsLockEnable and OnPunctuationButtonClick after the flag
    /// changes.
    /// </summary>
    public delegate void OnCapsLockorPunctuationChanged();
    /// <summary>
    /// 当Punctuation或者Capslock状态发生改变的时候会调用的函数
    /// </summary>
    public event OnCapsLockorPunctuationChanged onCapsorPunctuationLockChangedEvent;

    private void Awake()
    {
        _instance = this;
    }
    /// <summary>  
    /// 设置键盘形态  
    /// </summary>  
    public void TransformKeyboardShape(KeyBoardType type)
    {
        // Runs only when the requested type differs from the recorded shape; since the flag starts
        // false, a first call with Normal does nothing and the authored layout is kept.
        if (type == KeyBoardType.Number && !isNumberKeyboard)
        {
            gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            middlePart.SetActive(false);
            leftPart.transform.localPosition = new Vector3(21.42f, 0, 0);
            leftPart.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            rightPart.transform.localPosition = new Vector3(30.92f, 0, 0);
            rightPart.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            isNumberKeyboard = true;
        }
        else if (type == KeyBoardType.Normal && isNumberKeyboard)
        {
            middlePart.SetActive(true);
            leftPart.transform.localPosition = new Vector3(-220, 0, 0);
            leftPart.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            rightPart.transform.localPosition = new Vector3(220, 0, 0);
            rightPart.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            // The 15 degree tilt is restored here because the number branch zeroes the root
            // rotation.
            gameObject.transform.localRotation = Quaternion.Euler(15f, 0, 0);
            isNumberKeyboard = false;
        }
    }

    /// <summary>  
    /// 更改状态  
    /// </summary>  
    /// <param name="center">键盘是否居中</param>  
    public void HideKeyboardANDSetCenter(bool center, float resetPos = 41)
    {
        // Only the y of inputobj changes; x is read once and written back in both branches.
        float x = inputobj.GetComponent<RectTransform>().anchoredPosition.x;
        if (center)
        {
            // Centering puts inputobj at y 0.
            inputobj.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, 0);
            //键盘居中的时候给键盘设置alpha==0和不挡射线
            gameObject.GetComponent<CanvasGroup>().alpha = 0;
            gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
        else
        {
            // Uncentered, inputobj sits at y resetPos, 41 by default, and the keyboard is shown
            // again and catches clicks.
            inputobj.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, resetPos);
            gameObject.GetComponent<CanvasGroup>().alpha = 1;
            gameObject.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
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
        if (onCapsorPunctuationLockChangedEvent != null)
        {
            onCapsorPunctuationLockChangedEvent();
        }
    }
    /// <summary>  
    /// 键盘退出  
    /// </summary>  
    public void OnCloseKeyboard()
    {
        // Closing only fades the keyboard and centers the input; the object stays active, and the
        // 0 is not read in the centering branch.
        HideKeyboardANDSetCenter(true, 0);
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
        // Only the exact empty string is skipped; other text loses its last character, so "ab"
        // becomes "a".
        if (st != string.Empty)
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
        // Backspace and clear act on this field from now on.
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
