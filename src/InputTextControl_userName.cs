/*
 * Phone-number user-name field on the login view, paired with InputTextControl_password. Each text
 * change toggles the clear button, reruns the login-button check that needs both fields valid, and
 * moves the shared text mark. PhoneNumberCheck both returns its result and updates the red
 * rectangle and the view's status text, so calling it from the password control shows an error as
 * focus moves. A click hides any error and makes this field the keyboard target, with number-only
 * keys and an 11-character cap.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine.UI;
using System.Text.RegularExpressions;

public class InputTextControl_userName : MonoBehaviour , IPointerClickHandler {
	public static InputTextControl_userName _instance;
	public InputField inputField;
	public GameObject deleteicon;
	public GameObject redRectangle;
	public const int LegalUserLength = 11;
	/// <summary>
	/// Last text length seen; the mark moves only when the length changes.
	/// </summary>
	private int lenth;
	// Use this for initialization
	void Start () {
		_instance = this;
		inputField = this.GetComponent<InputField> ();
		deleteicon.GetComponent<Button> ().onClick.AddListener (OndeltebtnClick);
		deleteicon.SetActive (false);
		inputField.onValueChanged.AddListener(OnTextChange);
		redRectangle.SetActive (false);
		gameObject.GetComponent<Image> ().color = new Color(0.34901962f, 0.3647059f, 0.7529412f, 1f);
		KeyboardManager_new._instance.MaxInputLength = LegalUserLength;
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
	//手机号合法返回true
	public bool PhoneNumberCheck()
	{
		// For example, "13812345678" passes. "12812345678" fails because 2 is not in the
		// second-character set, which turns on the red rectangle.
		bool PhoneNumberMatchOk =Regex.IsMatch(inputField.text, @"^[1]+[3,5,7,8]+\d{9}");
		if (!PhoneNumberMatchOk) {
			redRectangle.SetActive (true);
			UserLoginView._instance.SetStateShow ("手机号格式有误",Color.red);

		} else 
		{
			redRectangle.SetActive (false);
			UserLoginView._instance.SetStateShow ("登录", Color.white);
		}
		return PhoneNumberMatchOk;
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
		if (inputField.text.Length ==LegalUserLength && PhoneNumberCheck() && InputTextControl_password._instance.inputField.text.Length >= InputTextControl_password.LegalMinPasswordLength) {
			LightFlag = true;
		}
		UserLoginView._instance.LightButtons (LightFlag);
	}
	public void OnPointerClick(PointerEventData eventData)
	{
		redRectangle.SetActive (false);
		UserLoginView._instance.SetStateShow ("登录", Color.white);
		// Only a change of focus recolors: the previous field goes back to the background color
		// and this one takes the highlight.
		if (KeyboardManager_new._instance.keyboardInputField != inputField)
		{
			OnInputFieldChanged(KeyboardManager_new._instance.keyboardInputField, inputField);
			KeyboardManager_new._instance.keyboardInputField = inputField;
		}
		KeyboardManager_new._instance.TransformKeyboardShape(KeyBoardType.OnlyNumber);
		KeyboardManager_new._instance.HideKeyboardANDSetCenter(false, 41);
        TextMark._instance.SetMark(this.transform.localPosition.y, inputField.textComponent);
        KeyboardManager_new._instance.MaxInputLength = LegalUserLength;
    }
}
