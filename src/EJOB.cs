/// <summary>
/// Job values: ARCHR 0, WIZARD 1, SPEARMM 2, ASSASSIN 3.
/// </summary>
public enum EJOB
{
    ARCHR = 0,
    WIZARD = 1,
    SPEARMM = 2,
    ASSASSIN = 3,
}
