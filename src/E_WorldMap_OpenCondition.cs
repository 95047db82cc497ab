/// <summary>
/// World map open conditions: RoleLevel is 0 and Force is 1.
/// </summary>
public enum E_WorldMap_OpenCondition
{
    RoleLevel = 0,
    Force = 1,
}
