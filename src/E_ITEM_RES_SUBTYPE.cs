/// <summary>
/// Resource item subtypes: blue crystal 0, gold 1, red crystal 2.
/// </summary>
public enum E_ITEM_RES_SUBTYPE
{
    BLUE_CRYSTAL = 0,
    GOLD = 1,
    RED_CRYSTAL = 2,
}
