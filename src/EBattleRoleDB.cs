/// <summary>
/// EBattleRoleDB values; only Miss is named, at 0.
/// </summary>
public enum EBattleRoleDB
{
    Miss = 0,
}
