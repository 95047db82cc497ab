// The config equip_pos - 1 (EquipTempleManager).
public enum E_UI_ITEM_CFG_EQUIP
{
    HELMET = 0,
    CHEST = 1,
    WEAPON = 2,
    GLOVE = 3,
    SHOE = 4,
    NECK = 6,
    RING = 7,
}
