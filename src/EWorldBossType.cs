// The world boss table's BossType column.
public enum EWorldBossType
{
}
