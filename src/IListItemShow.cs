/// <summary>
/// A list item that the list shows or hides.
/// </summary>
public interface IListItemShow
{
    bool Show { get; set; }
}
