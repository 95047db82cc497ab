/// <summary>
/// World boss states Closed 0, Preparing 1, Fighting 2, the reverse of E_WorldBossBattle.
/// </summary>
public enum EWorldBossActiveState
{
    E_WBAT_Closed = 0,
    E_WBAT_Preparing,
    E_WBAT_Fighting,
}
