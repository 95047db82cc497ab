/// <summary>
/// Hyperlink asset checks with fixed values 0 to 3; LevelEnough is 3.
/// </summary>
public enum E_HyperlinkCheckAsset_Type
{
    Coin = 0,
    AstrologyChip = 1,
    PetSoul = 2,
    LevelEnough = 3,
}
