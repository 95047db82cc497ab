/// <summary>
/// Cross battle status values: closed at 0, opening at 1.
/// </summary>
public enum ECrossBattleStatusType
{
    ECBST_CLOSED = 0,
    ECBST_OPENING,
}
