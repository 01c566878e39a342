/// <summary>
/// The buttons a CurrentView lights: NextStep is the login/confirm button (with the keyboard's
/// enter key), SendSafeCode the button that sends the SMS code.
/// </summary>
public enum ButtonName
{
    NextStep,
    SendSafeCode
}
