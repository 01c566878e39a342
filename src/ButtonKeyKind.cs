/// <summary>
/// What a virtual keyboard key does: types a number or a letter (keyWord entries), switches the
/// punctuation or caps lock, or types a space.
/// </summary>
public enum ButtonKeyKind
{
    number,
    letter,
    punctuationLock,
    capsLock,
    space
}
