/// <summary>
/// One rank of the artifact rank table (ArtifactRankUp_mobile), keyed by ID.
/// </summary>
public class ArtifactRankUpConfig
{
    public uint ID;
    public uint nextID;
    public int limitQuality;
    public int factor1;
    public int factor2;
    public int NeddItemID1;
    public int NeddItemNum1;
    public int NeddItemID2;
    public int NeddItemNum2;
}
