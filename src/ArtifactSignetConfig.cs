/// <summary>
/// One signet at one star level (ArtifactSignet_mobile), keyed by ID.
/// </summary>
public class ArtifactSignetConfig
{
    public uint ID;
    public int subtype;
    public uint starLv;
    public string SignetName;
    public uint SignetUpID;
    public int SignetUpCondition;
    public uint starUpNeedLv;
    public int attachPropID;
    public float attachPropValue;
}
