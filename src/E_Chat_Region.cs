/// <summary>
/// Chat regions with fixed values 0 to 3; None comes last, as 3.
/// </summary>
public enum E_Chat_Region
{
    City = 0,
    Manor_Fight = 1,
    Manor_Wait = 2,
    None = 3,
}
