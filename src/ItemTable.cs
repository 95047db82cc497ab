/// <summary>
/// The item table's type and quality columns.
/// </summary>
public class ItemTable
{
    // type: 1 weapon, 2 armour, 3 jewellery, 5 gem (BagManager.PreHandleItemBagPosition)
    public enum eType
    {
        WEAPON = 1,
        EQUIP = 2,
        JEWELRY = 3,
        INLAY = 5,
    }

    // quality: 0 white .. 3 purple
    public enum eColor
    {
        PURPLE = 3,
    }
}
