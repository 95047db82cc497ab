/// <summary>A pet's skill: its config, id, level and the pet exp its next level needs.</summary>
public class DragonSkill
{
    public ReactSkillConfig cfg;
    public int skillID;
    public int level;
    public int allExp;
}
