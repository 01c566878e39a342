/*
 * Drives one password input on the change-password screen. Start wires the clear button and the
 * text-change listener. Typing toggles the clear button and moves the shared text mark. A click
 * hands the shared on-screen keyboard to this field. The keyboard manager's keyboardInputField is
 * state shared with the other input controls, so a focus change recolors the field that held the
 * keyboard before and then highlights this one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using RallaLia.UIController;

public class InputTextControl_changepassword : MonoBehaviour, IPointerClickHandler  {
	public static InputTextControl_changepassword _instance;
	public InputField inputField;
	public GameObject deleteicon;
    public CurrentView currentView;
    /// <summary>
    /// Last text length seen. markMove runs only when the new length differs, so an edit that keeps
    /// the length, such as replacing one character, does not move the mark.
    /// </summary>
    private int lenth;

	// Use this for initialization
	void Start () {
		
		_instance = this;

		deleteicon.GetComponent<Button>().onClick.AddListener(OndeltebtnClick);
		deleteicon.SetActive (false);
		inputField.onValueChanged.AddListener(OnTextChange);        
	}
	protected void ChangeInputFieldColor(InputField ex, InputField value) {
		if(ex) {
			ex.gameObject.GetComponent<Image>().color = ColorDefine.backColor;
		}
		value.gameObject.GetComponent<Image>().color = new Color(0.34901962f, 0.3647059f, 0.7529412f, 1f);
	}
	void OndeltebtnClick()
	{
		inputField.text = string.Empty;
	}
	void OnTextChange(string s)
	{
		if (inputField.text == string.Empty)
		{
			deleteicon.SetActive(false);
		}
		else
		{
			deleteicon.SetActive(true);
		}
        if (s.Length != lenth)
        {
            TextMark._instance.markMove();
            lenth = s.Length;
        }
    }
	public void OnPointerClick(PointerEventData eventData)
    {
        currentView.SetStateShow("修改密码", Color.white);
        // Recoloring happens only when focus changes, but the keyboard shape, the length cap and
        // the mark are set again on every click.
        if (KeyboardManager_new._instance.keyboardInputField != inputField)
        {
            ChangeInputFieldColor(KeyboardManager_new._instance.keyboardInputField, inputField);
            KeyboardManager_new._instance.keyboardInputField = inputField;
        }
        KeyboardManager_new._instance.TransformKeyboardShape(KeyBoardType.Normal);
        // A field that had the keyboard before may have left a shorter cap.
        KeyboardManager_new._instance.MaxInputLength = InputTextControl_password.LegalMaxPasswordLength;
        KeyboardManager_new._instance.HideKeyboardANDSetCenter(false, 41);
        TextMark._instance.SetMark(this.transform.localPosition.y, inputField.textComponent);
    }
}
