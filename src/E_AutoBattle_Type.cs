/// <summary>
/// Auto battle modes 0 to 2: Inacitve is 0 and AutoAll is 2.
/// </summary>
public enum E_AutoBattle_Type
{
    Inacitve = 0,
    AutoMoveNotSkill,
    AutoAll,
}
