/// <summary>
/// A list item that can be selected.
/// </summary>
public interface ISelect
{
    bool selected { get; set; }
}
