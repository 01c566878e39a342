/// <summary>
/// Shared read-only string keys for level, living-level, dead-level and fade-out objects.
/// </summary>
public class GameObjectKeyName
{
    public static readonly string Level = "level";
    public static readonly string LevelLiving = "level_living";
    public static readonly string LevelDead = "level_dead";
    public static readonly string FadeOut = "fadeOut";
}
