/// <summary>
/// One escort cart (Escort_mobile), keyed by EscortID; taskType is its quality, 1 to 3.
/// </summary>
public class EscortConfig
{
    public uint EscortID;
    public int taskType;
    public uint Level_min;
    public uint NeeditemId;
    public int NeeditemNuns;
    public uint RewardCoin;
    public uint RewardCoinPar;
    public uint RewardExp;
    public uint RewardExpPar;
    public uint RewardItemID_1;
    public int RewardItemNum_1;
    public uint RewardItemID_2;
    public int RewardItemNum_2;
    public int CarriageHP;
}
