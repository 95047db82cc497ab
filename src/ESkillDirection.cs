/// <summary>
/// Skill directions; the only member, None, has the value 0.
/// </summary>
public enum ESkillDirection
{
    None = 0,
}
