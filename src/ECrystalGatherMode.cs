/// <summary>
/// Crystal gather modes 0 to 3: none, union, any, peace.
/// </summary>
public enum ECrystalGatherMode
{
    ECGM_NONE = 0,
    ECGM_UNION,
    ECGM_ANY,
    ECGM_PEACE,
}
