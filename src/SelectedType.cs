/// <summary>
/// Selection mode of a list renderer: one item at a time, several, or plain clicks.
/// </summary>
public enum SelectedType
{
    One,
    Multiple,
    Nomarl,
}
