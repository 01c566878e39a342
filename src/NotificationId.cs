/// <summary>
/// Notification keys of the reflection map, posted and observed as (int)NotificationId.X.
/// ChangeReflector carries the GameObject that becomes the light source.
/// </summary>
public enum NotificationId
{
    LightOn = 2200,
    LightOff = 2201,
    ChangeReflector = 2202,
}
