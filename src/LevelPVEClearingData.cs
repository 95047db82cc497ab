/// <summary>What the level-clearing screen shows for a PVE level: name, time, stars, best hit,
/// combo, kills, the money and exp won and the items dropped.</summary>
public class LevelPVEClearingData
{
    public string levelName;
    public LevelClearingUI.E_LevelType type;
    public uint clearedTime;
    public int starCount;
    public int maxHit;
    public int maxHurt;
    public int killmonstCount;
    public int coin;
    public int exp;
    public UIItem[] dropItems;

    public LevelPVEClearingData()
    {
    }

    /// <summary>From the score the server gave the level.</summary>
    public LevelPVEClearingData(GlobalEvent.stLevelPrizeParam param)
    {
        clearedTime = param.timeUsed;
        starCount = param.iStar;
        maxHit = param.iMaxHit;
        maxHurt = param.iMaxDamage;
        killmonstCount = param.iKillCount;
        coin = param.iMoney;
        exp = param.iExp;
    }
}
