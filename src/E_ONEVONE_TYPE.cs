/// <summary>
/// One-versus-one types: SELF_PET is 0 and SELF is 1.
/// </summary>
public enum E_ONEVONE_TYPE
{
    SELF_PET = 0,
    SELF = 1,
}
