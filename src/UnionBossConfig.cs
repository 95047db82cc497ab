/// <summary>
/// One guild or dungeon boss (UnionBoss_mobile), keyed by ID.
/// </summary>
public class UnionBossConfig
{
    public int ID;
    public int PreID;
    public string Name;
    public int BossID;
    public string BossPrefab;
    public int LevelID;
    public bool IsUnionBoss;
    public int Cost;
    public int CoinCost;
    public int CrystalCost;
    public int Buff1;
    public int Buff1Max;
    public int Buff2;
    public int Buff2Max;
    public int ContributionPrizeBase;
    public int RecommendForce;
    public float UIScale;
    public float YOffset;
}
