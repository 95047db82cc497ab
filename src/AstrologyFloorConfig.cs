/// <summary>
/// One floor of the star tower (AstrologyFloor_mobile), keyed by floor.
/// </summary>
public class AstrologyFloorConfig
{
    public uint floor;
    public uint needGold;
    public uint goFloorProb;
    public int[] qualityProb;
}
