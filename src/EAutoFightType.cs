// The auto-fight setting is GameInfo.AutoFightType, an E_AutoBattle_Type; callers also name its
// "off" value under these two older names.
public static class EAutoFightType
{
    public const E_AutoBattle_Type Default = E_AutoBattle_Type.Inacitve;
}
