/*
 * Works like the sprite-based key, but number and letter keys show their character in keyText
 * instead of a sprite. A space key types keyWord[0] without changing its look. The key follows
 * KeyboardManager_new's caps and punctuation locks and appends its text to that manager's input
 * field on click.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class VirtualKeyboardButton_new : MonoBehaviour
{

    [SerializeField]
    private ButtonKeyKind buttonKeyKind;

    [SerializeField]
    private Image keyImage;

    [SerializeField]
    private Text keyText;

    [SerializeField]
    private List<Sprite> keyImageSprite;

    [SerializeField]
    private List<string> keyWord;

    private UnityEngine.UI.Button keyButton;
    public string currentKey;

    private InputField inputField
    {
        get
        {
            return KeyboardManager_new._instance.keyboardInputField;
        }
    }


    private void Awake()
    {

    }
    // Use this for initialization
    void Start()
    {
        keyButton = GetComponent<UnityEngine.UI.Button>();
        // KeyboardManager_new._instance must exist by Start. The subscription refreshes this key
        // whenever either lock changes.
        KeyboardManager_new._instance.onCapsorPunctuationLockChangedEvent += UpdateKeyboard;

        UpdateKeyboard();
        keyButton.onClick.AddListener(OnClick);
    }

    public void UpdateKeyboard()
    {
        bool isCapLock = KeyboardManager_new._instance.capsLockEnable;
        bool isPunctuation = KeyboardManager_new._instance.punctuationEnable;
        // Number keys read keyWord[0]. Letter keys read 0 with no lock, 1 with caps lock and 2
        // with punctuation lock, which takes priority over caps. Lock keys switch between sprite 0
        // when off and sprite 1 when on.
        switch (buttonKeyKind)
        {
            case ButtonKeyKind.space:
                currentKey = keyWord[0];
                break;
          
            case ButtonKeyKind.number:
                keyText.text = keyWord[0];
                currentKey = keyWord[0];
                break;
            case ButtonKeyKind.letter:
                if (!isPunctuation)
                {
                    if (!isCapLock)
                    {
                        keyText.text = keyWord[0];
                        currentKey = keyWord[0];
                    }
                    else
                    {
                        keyText.text = keyWord[1];
                        currentKey = keyWord[1];
                    }
                }
                else
                {
                    keyText.text = keyWord[2];
                    currentKey = keyWord[2];
                }
                break;
            case ButtonKeyKind.punctuationLock:
                if (!isPunctuation)
                {
                    keyImage.sprite = keyImageSprite[0];
                }
                else
                {
                    keyImage.sprite = keyImageSprite[1];
                }
                break;
            case ButtonKeyKind.capsLock:
                if (!isCapLock)
                {
                    keyImage.sprite = keyImageSprite[0];
                }
                else
                {
                    keyImage.sprite = keyImageSprite[1];
                }
                break;
        }
    }

    public void OnClick()
    {
        // A negative MaxInputLength means no limit. Otherwise, e.g. with a maximum of 8 and 8
        // characters present, the click is ignored.
        if (KeyboardManager_new._instance.MaxInputLength < 0 || inputField.text.Length < KeyboardManager_new._instance.MaxInputLength)
        {
            inputField.text = inputField.text + currentKey;
        }
    }
}
