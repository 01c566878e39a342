/// <summary>
/// Notification keys that switch the room's light reflection (DynamicCubeMap) on and off.
/// </summary>
public static class ReflectEvent
{
    public const int LIGHTON = 2100;
    public const int LIGHTOFF = 2101;
}
