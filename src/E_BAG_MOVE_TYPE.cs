/// <summary>
/// Bag move directions: bag to bag 0, bag to equip 1, equip to bag 2.
/// </summary>
public enum E_BAG_MOVE_TYPE
{
    BAG_TO_BAG = 0,
    BAG_TO_EQUIP = 1,
    EQUIP_TO_BAG = 2,
}
