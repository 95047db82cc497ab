/// <summary>
/// Three show sources: direct, the equip button or the close button.
/// </summary>
public enum ERapidShowType
{
    Direct = 0,
    FromEquipBtn = 1,
    FromCloseBtn = 2,
}
