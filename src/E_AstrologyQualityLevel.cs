public enum E_AstrologyQualityLevel
{
    GENERAL = 0,
    GOOD,
    SPECIAL,
    EXCELLENT,
}
