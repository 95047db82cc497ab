/// <summary>
/// Rebirth types; the only member, E_REBIRTH_FREE, has the value 0.
/// </summary>
public enum ERebirthType
{
    E_REBIRTH_FREE = 0,
}
