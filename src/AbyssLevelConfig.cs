/// <summary>
/// One row of the abyss map table (abyssMap_mobile), keyed by ID.
/// </summary>
public class AbyssLevelConfig
{
    public int ID;
    public string Name;
    public string Desc;
    public string Desc2;
    public string Desc3;
    public string BossDesc;
    public EAbyssLevelType LevelType;
    public float PowerFactor;
    public int Time;
    public string IconAtlas;
    public string Category;
    public string LockIconName;
    public int LevelID;
    public int FightAgainCost2;
    public int FightAgainCost3;
    public int FightAgainBuff2;
    public int FightAgainBuff3;
    public string BossPic;
    public int RevengeID;
    public int RevengeNum;
}
