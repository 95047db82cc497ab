/// <summary>
/// Hint kinds: crit 0, excellence blow 1, normal 2.
/// </summary>
public enum EHintType
{
    Crit = 0,
    ExcellenceBlow = 1,
    Normal = 2,
}
