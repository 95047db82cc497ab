/// <summary>
/// Asset ids 0 to 3: coin, exp, red crystal and world sight.
/// </summary>
public enum E_ASSET_ID
{
    COIN = 0,
    EXP = 1,
    REDCRYSTAL = 2,
    WORLDSIGHT = 3,
}
