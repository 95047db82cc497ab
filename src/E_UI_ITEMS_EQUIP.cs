// Equip slots: config equip_pos - 1 (weapon 1, head 2, clothes 3, gloves 4, shoes 5: the temple's
// equipPos), a ring (5) worn in slot 5 or 6 and later positions one further on
// (BagManager.GetItemEquipSlot).
public enum E_UI_ITEMS_EQUIP
{
    None = -1,
    Weapon = 0,
    Head = 1,
    Clothes = 2,
    Gloves = 3,
    Shoes = 4,
    RingLeft = 5,
    RingRight = 6,
    Necklace = 7,
    Size = 8,
}
