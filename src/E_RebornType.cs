/// <summary>
/// Reborn places: Ectype is 0 and Union is 1.
/// </summary>
public enum E_RebornType
{
    Ectype = 0,
    Union = 1,
}
