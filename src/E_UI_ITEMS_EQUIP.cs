// Equip slots: config equip_pos - 1, a ring (5) worn in slot 5 or 6 and later positions one further on (BagManager.GetItemEquipSlot).
public enum E_UI_ITEMS_EQUIP
{
    None = -1,
    Head = 0,
    Clothes = 1,
    Weapon = 2,
    Gloves = 3,
    Shoes = 4,
    RingLeft = 5,
    RingRight = 6,
    Necklace = 7,
    Size = 8,
}
