/// <summary>
/// Indexes of actor properties, from 0 through 6 in declared order.
/// </summary>
public enum ACTOR_PROP_INDEX
{
    ATK = 0,
    DMG_REDUCE = 1,
    HIT = 2,
    DODGE = 3,
    CRI = 4,
    CRI_ADD = 5,
    MAX_HP = 6,
}
