/// <summary>
/// Layouts asked of KeyboardManager_new.TransformKeyboardShape. Normal is the full keyboard,
/// Number the numeric one; OnlyNumber, what the phone and code fields ask for, is the numeric one.
/// </summary>
public enum KeyBoardType
{
    Normal,
    Number,
    OnlyNumber = Number
}
