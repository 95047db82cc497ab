/// <summary>
/// Result codes the server sends in its reply; 0 is success.
/// </summary>
public enum EMobilePetSoulPlunderRst
{
    E_PET_SOUL_PLUNDER_OK = 0,
    E_PET_SOUL_PLUNDER_FAIL = 1,
}
