/// <summary>
/// Role jobs Master 0, Range 1, Warrior 2; EJob gives Warrior 0 instead.
/// </summary>
public enum E_RoleJob
{
    Master = 0,
    Range = 1,
    Warrior = 2,
}
