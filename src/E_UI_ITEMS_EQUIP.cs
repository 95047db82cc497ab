// Equip slots: config equip_pos - 1, the wing (5) kept aside and slot 6 skipped (BagManager.GetItemEquipSlot).
public enum E_UI_ITEMS_EQUIP
{
    None = -1,
    Head = 0,
    Clothes = 1,
    Weapon = 2,
    Gloves = 3,
    Shoes = 4,
    Necklace = 7,
    RingLeft = 8,
    RingRight = 9,
    Size = 10,
}
