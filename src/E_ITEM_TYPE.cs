/// <summary>
/// Item types with fixed values 0 to 9; RES (0) and RESOURCE (8) are separate values.
/// </summary>
public enum E_ITEM_TYPE
{
    RES = 0,
    WEAPON = 1,
    EQUIP = 2,
    ACCESSORY = 3,
    WING = 4,
    GEM = 5,
    QUEST = 6,
    MISC = 7,
    RESOURCE = 8,
    ELECOMS = 9,
}
