/// <summary>
/// The changing battle values of one actor: HP, MP, rage, level, team, current enemy and the
/// skill in each slot (slot 0 is the normal attack).
/// </summary>
public class ActorData
{
    public const int SKILL_SLOT_NUM = 8;

    public int HP;
    public int MaxHP;
    public int MP;
    public int MaxMP;
    public int Level;
    public int Exp;
    public int MaxExp;
    public int TeamID;
    public float Speed;
    public int Rage;
    public bool InRage;
    public float Meditation;
    public Actor Enemy;
    public uint[] SkillSlots = new uint[SKILL_SLOT_NUM];
    public bool CanMove = true;
    public bool CanUseSkill = true;
}
