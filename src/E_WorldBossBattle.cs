/// <summary>
/// World boss battle states Fighting 0, Preparing 1, Closed 2, so casting to EWorldBossActiveState
/// swaps Fighting and Closed.
/// </summary>
public enum E_WorldBossBattle
{
    Fighting = 0,
    Preparing,
    Closed,
}
