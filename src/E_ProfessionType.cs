/// <summary>
/// Profession types: MuQin is 0 and MengFa is 1.
/// </summary>
public enum E_ProfessionType
{
    MuQin = 0,
    MengFa = 1,
}
