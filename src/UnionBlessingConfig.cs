/// <summary>
/// One guild blessing at one level (UnionBlessing_mobile), keyed by Benediction_ID.
/// </summary>
public class UnionBlessingConfig
{
    public uint Benediction_ID;
    public EBuffTypeInUnion Benediction_type;
    public string Benediction_Name;
    public int Benediction_Lv;
    public float Effect;
}
