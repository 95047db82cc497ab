/// <summary>
/// Skill types: active is 0 and passive is 1.
/// </summary>
public enum E_SKILLTYPE
{
    E_ST_ACTIVE = 0,
    E_ST_PASSIVE = 1,
}
