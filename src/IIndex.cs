/// <summary>
/// A list item that knows its index in the list.
/// </summary>
public interface IIndex
{
    int index { get; set; }
}
