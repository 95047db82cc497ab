/// <summary>
/// One star sign slot (AstrologyHole_mobile), keyed by hole: the level that opens it and the price of opening it earlier.
/// </summary>
public class AstrologyHoleConfig
{
    public uint hole;
    public uint openLevel;
    public uint spendCrystalFactor;
}
