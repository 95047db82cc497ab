/// <summary>One abyss floor as the abyss screen shows it (GameStateCity builds it from the floor
/// and its configs).</summary>
public class AbyssLevelData
{
    public int ID;
    public string Name;
    public string Desc;
    public string Desc2;
    public string Desc3;
    public string BossDesc;
    public EAbyssLevelType LevelType;
    public float PowerFactor;
    public bool IsPassed;
    public int LevelID;
    public string IconAtlas;
    public string Category;
    public string LockIconName;
    public int BossForce;
    public bool IsChestOpen;
    public string BossPic;
    public int RevengeID;
    public int RevengeNum;
    public int FightAgainBuff2;
    public AbyssAwards Awards;
}
