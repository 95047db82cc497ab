// Older name of the "off" value of E_AutoBattle_Type (see EAutoFightType).
public static class AutoFightType
{
    public const E_AutoBattle_Type None = E_AutoBattle_Type.Inacitve;
}
