/// <summary>
/// Jobs; only Warrior is declared, as 0, while E_RoleJob gives Warrior 2.
/// </summary>
public enum EJob
{
    Warrior = 0,
}
