/// <summary>
/// Pages the common menu opens (Helper.QuickOpenMenu). The value doubles as
/// MenuPlatform.LevelFailureQuickMark, which the bag reads: BAG (2) opens its wing page, PET (8)
/// its guardian page.
/// </summary>
public enum E_COMMON_UI
{
    STRENGTH = 0,
    UNION = 1,
    BAG = 2,
    ASTROLOGY = 3,
    MAYA = 4,
    SKILL = 5,
    TEMPLE = 6,
    ROLETITLE = 7,
    PET = 8,
    TREASURE_HOUSE = 9,
    ARTIFACT = 10,
}
