/// <summary>
/// One row of a boss fight's damage ranking: rank, name, damage and its share in percent, and
/// the role (0 when not known).
/// </summary>
public struct UnionBossRankData
{
    public int iRank;
    public string StrName;
    public decimal fDamage;
    public float fPercent;
    public ulong uRoldUID;
}
