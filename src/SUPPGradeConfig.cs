/// <summary>
/// One grade of the supplication (SupplicationGrade_mobile), keyed by ID.
/// </summary>
public class SUPPGradeConfig
{
    public int ID;
    public int AttrMin;
    public int AttrMax;
    public int CompletAttrMin;
    public int CompletAttrMax;
    public uint FullAttr;
}
