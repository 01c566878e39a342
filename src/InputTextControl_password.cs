/*
 * Handles the password field on the login view, paired with InputTextControl_userName through
 * their static _instance fields; each side lights the login button only when both fields are
 * valid. Text changes toggle the clear button, rerun that check and move the shared text mark. A
 * click gives the shared keyboard to this field and recolors the fields. It also validates the
 * phone number, so a phone-number error shows as focus leaves that field.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine.UI;


public class InputTextControl_password : MonoBehaviour , IPointerClickHandler {
	public InputField inputField;
	public GameObject deleteicon;
	public static InputTextControl_password _instance;
	/// <summary>
	/// The minimum is what lights the login button. The maximum is the keyboard cap, which the
	/// change-password field also uses.
	/// </summary>
	public const int LegalMinPasswordLength = 6;
	public const int LegalMaxPasswordLength = 20;
	private int lenth;
	// Use this for initialization
	protected void Start () {
		_instance = this;
		this.inputField = this.GetComponent<InputField> ();
		deleteicon.GetComponent<Button> ().onClick.AddListener (OndeltebtnClick);
		deleteicon.SetActive (false);
		inputField.onValueChanged.AddListener(OnTextChange);
		gameObject.GetComponent<Image> ().color = ColorDefine.backColor;
	}
	protected void OnInputFieldChanged(InputField ex, InputField value) {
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
		LightButtonCheck ();
		if (s.Length != lenth)
		{
			TextMark._instance.markMove();
			lenth = s.Length;
		}
	}
	void LightButtonCheck()
	{
		bool LightFlag = false;
		// Example: a 6-character password with an 11-character user name lights the button. A
		// 5-character password or a 10-digit name dims it.
		if (inputField.text.Length >= LegalMinPasswordLength && InputTextControl_userName._instance.inputField.text.Length == InputTextControl_userName.LegalUserLength) {
			LightFlag = true;
		}
		UserLoginView._instance.LightButtons (LightFlag);
	}
	public void OnPointerClick(PointerEventData eventData)
	{
		

		KeyboardManager_new._instance.HideKeyboardANDSetCenter(false, 41);
		if (KeyboardManager_new._instance.keyboardInputField != inputField)
		{
			OnInputFieldChanged(KeyboardManager_new._instance.keyboardInputField, inputField);
			KeyboardManager_new._instance.keyboardInputField = inputField;
		}
		InputTextControl_userName._instance.PhoneNumberCheck ();
		KeyboardManager_new._instance.TransformKeyboardShape(KeyBoardType.Normal);
		KeyboardManager_new._instance.MaxInputLength = LegalMaxPasswordLength;
		TextMark._instance.SetMark(this.transform.localPosition.y, inputField.textComponent);
	}
}
