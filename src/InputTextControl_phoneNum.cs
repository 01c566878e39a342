/*
 * Phone-number field that adds format checking to InputTextControlBase's Start, OnTextChange and
 * OnPointerClick, each of which runs first. It controls currentView's send-safe-code button.
 * InputTextControl_safeWord calls PhoneNumberCheck through _instance, so both fields drive the
 * same buttons.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine.UI;
using System.Text.RegularExpressions;


public class InputTextControl_phoneNum : InputTextControlBase, IPointerClickHandler
{
    public static InputTextControl_phoneNum _instance;
    public GameObject getSafeCodeBtn;
    public const int LegalUserLength = 11;
	
    public void Start()
    {
        base.Start();
        _instance = this;
        inputField.onValueChanged.AddListener(OnTextChange);
    }
    public bool PhoneNumberCheck()
    {
        // The match starts at the beginning of the text. For example, "13812345678" passes as 1,
        // then 3, then nine digits. Any failure writes the red format message to the view.
        bool PhoneNumberMatchOk = Regex.IsMatch(inputField.text, @"^[1]+[3,5,7,8]+\d{9}");
        if (!PhoneNumberMatchOk)
        {
            currentView.SetStateShow("手机号格式有误", Color.red);
        }
        return PhoneNumberMatchOk;
    }
    public void OnTextChange(string s)
    {
        base.OnTextChange(s);
        LightButtonCheck();
    }
    void LightButtonCheck()
    {
        bool LightFlag = false;
        // Send-safe-code lights only when the text has 11 characters, the format is valid and
        // currentView.WithinTimeLimit() is false.
        if (inputField.text.Length == LegalUserLength && PhoneNumberCheck() && (!currentView.WithinTimeLimit()))
        {
            LightFlag = true;
        }
        currentView.LightButtons(ButtonName.SendSafeCode, LightFlag);
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        if (currentView.GetState() == TextState.IlegalPhoneNumber)
        {
            currentView.SetStateShow(currentView.GetViewTitle(), Color.white);
        }
        KeyboardManager_new._instance.TransformKeyboardShape(KeyBoardType.OnlyNumber);
        KeyboardManager_new._instance.MaxInputLength = LegalUserLength;
    }
}
