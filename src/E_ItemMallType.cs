// The mall table's StoreType: 0 honor exchange, 1 blue crystal (ItemMallConfig); the rest follow.
public enum E_ItemMallType
{
    Honor = 0,
    BlueCrystal = 1,
    RedCrystal = 2,
    Medal = 3,
    SuperWing = 4,
    SacredSeal = 5,
}
