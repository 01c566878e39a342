/// <summary>
/// Payload of a model's error callback; the models pass null, so it carries nothing yet.
/// </summary>
public class ErrorData
{
}
