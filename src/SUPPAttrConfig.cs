/// <summary>
/// One attribute the supplication raises (SupplicationAttr_mobile), keyed by ID.
/// </summary>
public class SUPPAttrConfig
{
    public uint ID;
    public uint AttrType;
    public string AttrName;
}
