/// <summary>
/// Monster kinds, from Normal at 0 to EscortCar at 5.
/// </summary>
public enum EMonsterType
{
    Normal = 0,
    Elite,
    Boss,
    WorldBoss,
    WorldMonster,
    EscortCar,
}
