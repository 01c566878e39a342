/// <summary>
/// Layouts asked of KeyboardManager_new.TransformKeyboardShape. Normal is the full keyboard,
/// Number the numeric one; OnlyNumber is what the phone and code fields ask for.
/// </summary>
public enum KeyBoardType
{
    Normal,
    Number,
    OnlyNumber
}
