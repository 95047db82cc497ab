/// <summary>
/// NPC dialog kinds; only Normal is named, at 0.
/// </summary>
public enum ENpcDlgType
{
    Normal = 0,
}
