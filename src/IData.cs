/// <summary>
/// A list item that shows one record.
/// </summary>
public interface IData
{
    WData data { get; set; }
}
