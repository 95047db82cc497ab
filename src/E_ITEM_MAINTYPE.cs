// The item table's type column as the equipment slots read it: 0 none, 1..4 equipment
// (weapon, armour, jewellery, wing; EQUIP is the last), 2 armour.
public enum E_ITEM_MAINTYPE
{
    INVALID = 0,
    CLOTH = 2,
    EQUIP = 4,
}
