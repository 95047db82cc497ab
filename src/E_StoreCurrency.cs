/// <summary>
/// Store currencies with fixed values 0 to 6; Gold is 6.
/// </summary>
public enum E_StoreCurrency
{
    RedCryStal = 0,
    SacredSeal = 1,
    Honor = 2,
    BlueCryStal = 3,
    Crystal = 4,
    Medal = 5,
    Gold = 6,
}
