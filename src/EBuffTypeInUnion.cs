/// <summary>
/// Union buff kinds numbered from 1, each pairing an activity with a coin or experience gain.
/// </summary>
public enum EBuffTypeInUnion
{
    EBuffType_BloodyCastle_EXP = 1,
    EBuffType_WorldBossCopy_COIN,
    EBuffType_WorldBossCopy_EXP,
    EBuffType_DevilSquare_Coin,
    EBuffType_SingleCopy_COIN,
    EBuffType_SingleCopy_EXP,
    EBuffType_TeamCopy_COIN,
    EBuffType_TeamCopy_EXP,
}
