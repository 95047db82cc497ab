/// <summary>
/// One use of the golden hand in a day (GoldenHand_mobile), keyed by Times, the uses already spent: its price and the gold it gives.
/// </summary>
public class GoldenHandConfig
{
    public int Times;
    public int CostType;
    public uint Cost;
    public uint BaseGold;
    public uint LevelGold;
}
