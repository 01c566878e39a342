/*
 * Controls the exchange-code field, whose legal length is six characters. Each text change toggles
 * the clear button, lights or dims the exchange view's buttons, and moves the shared text mark
 * when the length changes. A click makes this field the keyboard's target, sets the length cap,
 * shows the keyboard through its CanvasGroup and places the mark. Start also sets the cap, so the
 * cap is in place before any click.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine.UI;


public class InputTextControl_exchangeCode : MonoBehaviour , IPointerClickHandler {
	public static InputTextControl_exchangeCode _instance;
	public InputField inputField;
	public GameObject deleteicon;
	public const int LegalLength = 6;
	private int lenth;

	// Use this for initialization
	void Start () {
		_instance = this;
		this.inputField = this.GetComponent<InputField> ();
		deleteicon.GetComponent<Button> ().onClick.AddListener (OndeltebtnClick);
		deleteicon.SetActive (false);
		inputField.onValueChanged.AddListener(OnTextChange);
		KeyboardManager_new._instance.MaxInputLength = LegalLength;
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
		//改变光标位置
		if (s.Length != lenth)
		{
			TextMark._instance.markMove();
			lenth = s.Length;
		}
	}
	/// <summary>
	/// The buttons light only at exactly LegalLength characters. Any other length, including 0 or
	/// 5, also clears the view's status text to an empty white line.
	/// </summary>
	void LightButtonCheck()
	{
		bool LightFlag = false;
		if (inputField.text.Length == LegalLength)
		{
			LightFlag = true;
		}
		else {
			ExchangeCodeInputView._instance.SetStateShow (string.Empty, Color.white);
		}
		ExchangeCodeInputView._instance.LightButtons (LightFlag);
	}
	public void OnPointerClick(PointerEventData eventData)
	{
		// Points the shared keyboard at this field and its cap, as the other fields do on focus.
		KeyboardManager_new._instance.keyboardInputField = inputField;
		KeyboardManager_new._instance.MaxInputLength = LegalLength;
		KeyboardManager_new._instance.HideKeyboardANDSetCenter(false, 41);
		KeyboardManager_new._instance.gameObject.GetComponent<CanvasGroup>().alpha = 1;
		KeyboardManager_new._instance.gameObject.GetComponent<CanvasGroup>().blocksRaycasts = true;
		TextMark._instance.SetMark(this.transform.localPosition.y, inputField.textComponent);
	}
}
