namespace SoccerVR
{
    /// <summary>
    /// A pool of spawned objects. Only XLua's generated adapters name it (as a value they return).
    /// </summary>
    public class SpawnPool
    {
    }
}
