/// <summary>
/// One row of the guardian table (Guardian_mobile), keyed by id.
/// </summary>
public class GuardianConfig
{
    public int id;
    public string name;
    public string model;
    public int effectType;
    public int effectValue;
    public string effect_intro;
}
