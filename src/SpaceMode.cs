/// <summary>
/// The room a movie plays in. The seven theatres are 3..9 (IMAX first): the theatre picker saves
/// the chosen one as an int in PlayerPrefs "SpaceMode", and MovieHelper.GetFormatMode takes a saved
/// 3..9 as is and falls back to IMAX otherwise.
/// </summary>
public enum SpaceMode
{
    SM_NULL = 0,
    SM_DEFAULT = 1,
    SM_Pano = 2,
    SM_IMAX = 3,
    SM_HOME = 4,
    SM_OUTDOOR = 5,
    SM_CHURCH = 6,
    SM_SWIMMINGPOOL = 7,
    SM_GALLEY = 8,
    SM_SUBWAY = 9,
    SM_SPHERE = 10,
    SM_SEMISPHERE = 11,
}
