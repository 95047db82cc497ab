/// <summary>
/// Special monster kinds: None 0, then implicitly BloodCastleBoss 1 and BloodCastleCoffin 2.
/// </summary>
public enum ESpecialMonsterType
{
    None = 0,
    BloodCastleBoss,
    BloodCastleCoffin,
}
