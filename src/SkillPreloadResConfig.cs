using System.Collections.Generic;

/// <summary>
/// What a skill needs loaded before a battle (PreloadSkill_mobile), keyed by skill ID.
/// </summary>
public class SkillPreloadResConfig
{
    public int ID;
    public E_JOB_TYPE Job;
    public bool NormalAttack;
    public List<string> Prefabs;
    public List<string> Reactables;
}
