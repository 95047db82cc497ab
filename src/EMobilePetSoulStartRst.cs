/// <summary>
/// Result codes the server sends in its reply; 0 is success.
/// </summary>
public enum EMobilePetSoulStartRst
{
    E_PET_SOUL_START_OK = 0,
}
