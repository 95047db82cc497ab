/// <summary>
/// Item on/off kinds: FIRST is 0 and NOTFIRST is 1.
/// </summary>
public enum E_ITEMONOFFTYPE
{
    FIRST = 0,
    NOTFIRST = 1,
}
