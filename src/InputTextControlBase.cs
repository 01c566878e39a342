using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Shared part of the input fields of the SMS-code screens (ViewUIInteract): the delete icon, the
/// caret (TextMark) and routing the shared keyboard to the field that was clicked. Subclasses hook
/// onValueChanged to their own OnTextChange, set the keyboard shape and length cap, and report
/// to currentView; they call these through base.
/// </summary>
public class InputTextControlBase : MonoBehaviour
{
    public InputField inputField;
    public GameObject deleteicon;
    public CurrentView currentView;
    private int lenth;

    public void Start()
    {
        deleteicon.GetComponent<Button>().onClick.AddListener(OnDeleteBtnClick);
        deleteicon.SetActive(false);
    }

    void OnDeleteBtnClick()
    {
        inputField.text = string.Empty;
    }

    /// <summary>
    /// Marks the field that has the keyboard and dims the one that had it.
    /// </summary>
    void ChangeInputFieldColor(InputField ex, InputField value)
    {
        if (ex)
        {
            ex.gameObject.GetComponent<Image>().color = ColorDefine.backColor;
        }
        value.gameObject.GetComponent<Image>().color = new Color(0.34901962f, 0.3647059f, 0.7529412f, 1f);
    }

    /// <summary>
    /// The delete icon shows while the field has text; the caret moves when the length changes.
    /// </summary>
    public void OnTextChange(string s)
    {
        deleteicon.SetActive(inputField.text != string.Empty);
        if (s.Length != lenth)
        {
            TextMark._instance.markMove();
            lenth = s.Length;
        }
    }

    /// <summary>
    /// Points the shared keyboard at this field (recolouring only when focus moves from another
    /// field), shows the keyboard and puts the caret on this field's row.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (KeyboardManager_new._instance.keyboardInputField != inputField)
        {
            ChangeInputFieldColor(KeyboardManager_new._instance.keyboardInputField, inputField);
            KeyboardManager_new._instance.keyboardInputField = inputField;
        }
        KeyboardManager_new._instance.HideKeyboardANDSetCenter(false, 41);
        TextMark._instance.SetMark(this.transform.localPosition.y, inputField.textComponent);
    }
}
