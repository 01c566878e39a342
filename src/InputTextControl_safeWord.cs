/*
 * Safe-code field on the same view as InputTextControl_phoneNum, extending InputTextControlBase.
 * Each text change validates the code, shows or clears the format error on currentView, and sets
 * two buttons. Next step needs a valid code and a valid phone number; send-safe-code needs a valid
 * phone number while the time limit is not running. A click clears an earlier safe-code error,
 * rechecks the phone number and switches to a number keyboard with a six-character cap.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine.UI;


public class InputTextControl_safeWord : InputTextControlBase, IPointerClickHandler  {
	public static InputTextControl_safeWord _instance;
    public const int LegalSafeWordLength = 6;
	
	
	// Use this for initialization
	public void Start () {
        base.Start();
        _instance = this;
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
	public void OnTextChange(string s)
    {
        base.OnTextChange(s);
        bool StrAllIsInt = StrIsInt(inputField.text);
        if (!StrAllIsInt)
        {
            currentView.SetStateShow("安全码格式不正确", Color.red);
        }
        else if (inputField.text.Length > LegalSafeWordLength)
        {
            currentView.SetStateShow("安全码格式不正确", Color.red);
        }
        else if (inputField.text.Length < LegalSafeWordLength && currentView.GetState() == TextState.IlegalSafeCode)
        {
            currentView.SetStateShow(currentView.GetViewTitle(), Color.white);
        }
        //按钮的亮灭状态
        bool LightA = false;
        bool LightB = false;
        if (ValidSafeCodeCheck() && InputTextControl_phoneNum._instance.PhoneNumberCheck())
        {
            LightA = true;
        }
        // When it fails, PhoneNumberCheck also writes the red phone error to the view. It is
        // called twice in this method.
        if (InputTextControl_phoneNum._instance.PhoneNumberCheck() && (!currentView.WithinTimeLimit()))
        {
            LightB = true;
        }
        currentView.LightButtons(ButtonName.NextStep, LightA);
        currentView.LightButtons(ButtonName.SendSafeCode, LightB);
    }
	//当安全码合法时返回true
	public bool ValidSafeCodeCheck()
	{
		bool retval = false;
        if (inputField.text.Length == LegalSafeWordLength && StrIsInt(inputField.text))
        {
            retval = true;
        }	
		return retval;
	}
    //判断字符串是否全是数字
    public static bool StrIsInt(string Str)
    {
        // An empty string counts as not numeric, so clearing the field shows the format error.
        // Char.IsNumber accepts any Unicode numeric character, not only 0 to 9.
        bool StrAllIsInt = true;
        if (Str != string.Empty)
        {
            for (int i = 0; i < Str.Length; i++)
            {
                if (!Char.IsNumber(Str, i))
                {
                    StrAllIsInt = false;
                    break;
                }
            }
        }
        else
        {
            StrAllIsInt = false;
        }
        return StrAllIsInt;
    }
	
	public void OnPointerClick(PointerEventData eventData)
	{
        base.OnPointerClick(eventData);
        if (currentView.GetState() == TextState.IlegalSafeCode)
        {
            currentView.SetStateShow(currentView.GetViewTitle(), Color.white);
        }
        InputTextControl_phoneNum._instance.PhoneNumberCheck();
        KeyboardManager_new._instance.TransformKeyboardShape(KeyBoardType.OnlyNumber);
        KeyboardManager_new._instance.MaxInputLength = LegalSafeWordLength;
    }
}
