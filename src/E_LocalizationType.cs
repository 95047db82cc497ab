/// <summary>
/// Localization languages numbered 0 to 5, with All as 6 after them.
/// </summary>
public enum E_LocalizationType
{
    Korean = 0,
    English = 1,
    Vietnamese = 2,
    Thailand = 3,
    Chinese = 4,
    TraditionalChinese = 5,
    All = 6,
}
