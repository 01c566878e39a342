/// <summary>
/// The network singleton made at start-up (VRApplication.InitNet). Requests and their callbacks go
/// through HttpRequester, so it has no work of its own.
/// </summary>
public class HttpDispatcher : Singleton<HttpDispatcher>
{
}
