/// <summary>
/// Cross battle player states 0 to 3, from normal through ECBPST_GETHUO.
/// </summary>
public enum ECrossBattlePlayerStatusType
{
    ECBPST_NORMAL = 0,
    ECBPST_TRANSIT,
    ECBPST_ITEM,
    ECBPST_GETHUO,
}
