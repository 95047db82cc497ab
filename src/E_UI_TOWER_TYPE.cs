/// <summary>
/// Tower UI types; only Monster, 0, is declared.
/// </summary>
public enum E_UI_TOWER_TYPE
{
    Monster = 0,
}
