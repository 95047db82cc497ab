/// <summary>
/// Astrology equip slot indexes; only All, set to -1, is declared.
/// </summary>
public enum E_AstrologyEquipSlotIndex
{
    All = -1,
}
