/// <summary>
/// Battle skill kinds; only NormalAttack is named, at 0.
/// </summary>
public enum EBattleSkillType
{
    NormalAttack = 0,
}
