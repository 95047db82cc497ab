/// <summary>
/// Hit result kinds, from None at 0 to Normal at 4.
/// </summary>
public enum ECriticalType
{
    None = 0,
    Default = 1,
    Critical = 2,
    ExCritical = 3,
    Normal = 4,
}
