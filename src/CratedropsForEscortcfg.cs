/// <summary>
/// The reward of one escort progress box (CratedropsForEscort_mobile), keyed by index.
/// </summary>
public class CratedropsForEscortcfg
{
    public int index;
    public int level_min;
    public uint levelCoinPar;
    public uint levelExpPar;
    public uint RewardCoinNum;
    public uint RewardExpNum;
    public uint RewardItemID_0;
    public uint RewardItemNum_0;
    public uint RewardItemID_1;
    public uint RewardItemNum_1;
}
