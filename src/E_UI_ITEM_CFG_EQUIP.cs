// The config equip_pos - 1 (EquipTempleManager), in E_UI_ITEMS_EQUIP's order.
public enum E_UI_ITEM_CFG_EQUIP
{
    WEAPON = 0,
    HELMET = 1,
    CHEST = 2,
    GLOVE = 3,
    SHOE = 4,
    RING = 5,
    NECK = 6,
}
