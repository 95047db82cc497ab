/// <summary>
/// One star sign at one level (Astrology_mobile), keyed by id.
/// </summary>
public class AstrologyConfig
{
    public uint id;
    public string name;
    public string icon;
    public int astrologyType;
    public uint quality;
    public uint level;
    public uint nextLevelId;
    public E_PROPERTY attributeType1;
    public float attributeValue1;
    public E_PROPERTY attributeType2;
    public float attributeValue2;
    public uint upgradeNeedLevel;
    public uint upgradeNeedNum;
    public uint decomposedNum;
}
