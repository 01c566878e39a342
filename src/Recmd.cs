/// <summary>
/// Groups the recommendation enums used by RecPos. Every value is explicit, so integer conversions
/// map by number. ResCategory and ResFrom have no member for 0, so an unset field of those types
/// holds an unnamed value.
/// </summary>
public class Recmd
{
    public enum PicSize
    {
        Big = 0,
        Normal = 1,
    }

    public enum PicTag
    {
        None = 0,
        Hot = 1,
        Rec = 2,
        Movie = 3,
        Panor = 4,
        Live = 5,
        Subject = 6,
        Tv = 7,
        Game = 8,
        App = 9,
    }

    public enum ResCategory
    {
        Unkown = -1,
        Panor = 1,
        Live = 2,
        Movie = 3,
        Short = 4,
        Movie3D = 5,
        Game = 6,
        ListPanor = 7,
        ListLive = 8,
        ListMovie = 9,
        ListShort = 10,
        ListMovie3D = 11,
        ListGame = 12,
    }

    public enum ResFrom
    {
        Others = -1,
        Lewo = 1,
        Mivetix = 2,
        Wasu = 3,
    }
}
