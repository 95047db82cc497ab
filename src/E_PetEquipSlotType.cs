/// <summary>
/// Pet equip slots: None 0, One to Three 1 to 3, then implicitly Virtual 4 and Unknow 5.
/// </summary>
public enum E_PetEquipSlotType
{
    None = 0,
    One = 1,
    Two = 2,
    Three = 3,
    Virtual,
    Unknow,
}
