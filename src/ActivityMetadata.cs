/// <summary>
/// The header of every activity log: the device, the app version and the signed-in user.
/// ActivityLogMgr fills it; userId is 0 while nobody is signed in.
/// </summary>
public class ActivityMetadata
{
    public string deviceId;
    public long userId;
    public string appVersion;
    public int appVersionCode;
    public string systemName;
    public string systemVersion;
    public string deviceModel;
}
