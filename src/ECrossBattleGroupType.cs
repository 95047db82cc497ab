/// <summary>
/// Cross battle sides, blue 0 and red 1, each with a longer alias.
/// </summary>
public enum ECrossBattleGroupType
{
    ECBGT_BLUE = 0,
    ECBGT_RED = 1,
    ECrossBattleGroupType_Blue = ECBGT_BLUE,
    ECrossBattleGroupType_Red = ECBGT_RED,
}
