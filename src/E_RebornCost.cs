/// <summary>
/// Reborn cost kinds with fixed values 0 to 5; NotEnough (1) and NotBuy (5) sit among the
/// currencies.
/// </summary>
public enum E_RebornCost
{
    RebornCoin = 0,
    NotEnough = 1,
    Crystal = 2,
    BlueCrystal = 3,
    RedCryStal = 4,
    NotBuy = 5,
}
