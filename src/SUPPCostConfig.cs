/// <summary>
/// The price of the supplication of that number in the day (SupplicationCost_mobile), keyed by Count.
/// </summary>
public class SUPPCostConfig
{
    public uint Count;
    public uint CostGold;
    public uint CostCrystal;
}
