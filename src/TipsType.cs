/// <summary>
/// Tip kinds for a halidom gained, taken by the enemy or lost, and for kills and deaths.
/// </summary>
public enum TipsType
{
    GetHalidom = 0,
    EnemyGetHalidom = 1,
    KillEnemy = 2,
    BeKilled = 3,
    LostHalidom = 4,
}
