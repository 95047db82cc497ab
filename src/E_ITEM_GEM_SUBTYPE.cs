/// <summary>
/// Gem subtypes, one per stat, with fixed values 0 (HIT) to 7 (DEF).
/// </summary>
public enum E_ITEM_GEM_SUBTYPE
{
    HIT = 0,
    DODGE = 1,
    HP = 2,
    MP = 3,
    CRIT = 4,
    CRIT_ADD = 5,
    ATK = 6,
    DEF = 7,
}
