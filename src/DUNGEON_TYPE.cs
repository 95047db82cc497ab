/// <summary>
/// Dungeon states: fought, can fight, not open, currently fighting.
/// </summary>
public enum DUNGEON_TYPE
{
    COMBATED = 0,
    CAN_COMBAT = 1,
    NOT_OPEN = 2,
    COMBATING = 3,
}
