/// <summary>
/// Reason codes numbered 0 to 4 explicitly, so each member keeps its value if members are
/// reordered.
/// </summary>
public enum MobileLogReasonType
{
    MobileLogReason_ManorFight_NeedFireBuild = 0,
    MobileLogReason_ManorFight_DestroyBuild = 1,
    MobileLogReason_UnionBoss_Starting = 2,
    MobileLogReason_UnionBoss_End = 3,
    MobileLogReason_World_BossActivityStatus = 4,
}
