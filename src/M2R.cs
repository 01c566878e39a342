/// <summary>
/// Recenter messages, posted to NotificationCenter under (int)value. The values stay clear of
/// NotificationDefine's keys and of the literal keys posted in code.
/// </summary>
public enum M2R
{
    RecteringPos = 2000,
    RecteringView = 2001,
}
