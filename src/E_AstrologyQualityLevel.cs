/// <summary>
/// Astrology quality levels start at 1: GENERAL is 1 and EXCELLENT is 4.
/// </summary>
public enum E_AstrologyQualityLevel
{
    GENERAL = 1,
    GOOD,
    SPECIAL,
    EXCELLENT,
}
