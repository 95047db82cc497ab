/// <summary>
/// One pet of a player as the client plays it: config, slot, evolution, computed property and
/// skills, and its HP.
/// </summary>
public class PetOneData
{
    public uint id;
    public PetConfig cfg;
    public int uiIndex;
    public uint evoLevel;
    public PetProperty property;
    public ReactSkillConfig[] skillCfgList;
    public uint maxHp;
    public uint currHp;
}
