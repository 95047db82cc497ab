/// <summary>
/// A skill as the role has it: the config at its current level (cfg) and at level 0
/// (originCfg), the points learned and attached, its page position, and where it is equipped.
/// </summary>
public class SkillInfo
{
    public int id;
    public int position;
    public ReactSkillConfig cfg;
    public ReactSkillConfig originCfg;
    public bool isActive;
    public bool isLock;
    public int skillPoint;
    public int skillAttachedPoint;
    public bool equip;
    public int equipmentIndex = -1;
}
