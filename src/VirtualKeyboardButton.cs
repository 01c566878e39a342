/*
 * Drives one key of an on-screen keyboard. At Start it subscribes to KeyboardManager's lock-change
 * event, then picks its sprite and the text it types from its kind and the current caps and
 * punctuation locks. On click it appends that text to the manager's input field unless the length
 * limit is reached. Lock keys only swap their sprite here.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class VirtualKeyboardButton : MonoBehaviour {

    [SerializeField]
    private ButtonKeyKind buttonKeyKind;

    [SerializeField]
    private Image keyImage;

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
            return KeyboardManager._instance.keyboardInputField;
        }
    }

    private void Awake()
    {
 
    }
    // Use this for initialization
    void Start () {
        keyButton = GetComponent<UnityEngine.UI.Button>();
        // Start needs KeyboardManager._instance to be set already. The handler keeps this key in
        // step with later lock changes.
        KeyboardManager._instance.onCapsorPunctuationLockChangedEvent += UpdateKeyboard;

        UpdateKeyboard();
        keyButton.onClick.AddListener(OnClick);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// A number key uses entry 0. A letter uses 0 with no lock, 1 with caps lock and 2 with
    /// punctuation lock, which wins over caps. Lock keys use sprite 0 when off and 1 when on. The
    /// lists must be long enough for the kind.
    /// </summary>
    public void UpdateKeyboard()
    {
        bool isCapLock = KeyboardManager._instance.capsLockEnable;
        bool isPunctuation = KeyboardManager._instance.punctuationEnable;
        switch (buttonKeyKind)
        {
            case ButtonKeyKind.number:
                keyImage.sprite = keyImageSprite[0];
                currentKey = keyWord[0];
                break;
            case ButtonKeyKind.letter:
                if (!isPunctuation)
                {
                    if(!isCapLock)
                    {
                        keyImage.sprite = keyImageSprite[0];
                        currentKey = keyWord[0];
                    }
                    else
                    {
                        keyImage.sprite = keyImageSprite[1];
                        currentKey = keyWord[1];
                    }
                }
                else
                {
                    keyImage.sprite =keyImageSprite[2];  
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
        // A negative InputLength means no limit. Otherwise, e.g. with a limit of 6 and 6
        // characters already typed, the key adds nothing.
        if (KeyboardManager._instance.InputLength < 0 || inputField.text.Length < KeyboardManager._instance.InputLength)
        {
            inputField.text = inputField.text + currentKey;
        }
    }
}
