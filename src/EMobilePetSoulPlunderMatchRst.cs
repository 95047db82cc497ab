/// <summary>
/// Result codes the server sends in its reply; 0 is success.
/// </summary>
public enum EMobilePetSoulPlunderMatchRst
{
    E_PET_SOUL_PLUNDER_MATCH_OK = 0,
    E_PET_SOUL_PLUNDER_MATCH_LEFT_COUNT_ZERO = 1003001,
    E_PET_SOUL_PLUNDER_MATCH_UNKNOWN_ERROR = 2,
}
