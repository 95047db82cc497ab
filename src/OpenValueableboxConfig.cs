/// <summary>
/// One item that a lottery box page can give (OpenValueablebox_mobile), keyed by ID, for roles from levelMin to levelMax.
/// </summary>
public class OpenValueableboxConfig
{
    public uint ID;
    public int paper;
    public string papername;
    public uint itemId;
    public string itemName;
    public int itemNum;
    public int itemRare;
    public int showProbability;
    public int levelMin;
    public int levelMax;
}
