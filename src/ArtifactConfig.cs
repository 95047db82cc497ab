/// <summary>
/// One row of the artifact table (Artifact_mobile), keyed by artifactid.
/// </summary>
public class ArtifactConfig
{
    public uint artifactid;
    public string artifactName;
    public int quality;
    public uint preID;
    public int basePropType1;
    public int basePropValue1;
    public int basePropType2;
    public int basePropValue2;
    public int basePropType3;
    public int basePropValue3;
    public int attachType;
    public int attachValue;
    public int activeNeedItemID1;
    public int activeNeedItemNum1;
    public int limitRankLv;
    public int limitStarLv;
    public int limitElementLv;
}
