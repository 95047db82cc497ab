/// <summary>
/// Equip slot types with fixed values 0 (weapon) to 4 (footwear).
/// </summary>
public enum EquipType
{
    weapon = 0,
    head = 1,
    front = 2,
    gloves = 3,
    footwear = 4,
}
