/// <summary>
/// Result codes the server sends in its reply; 0 is success.
/// </summary>
public enum EMobilePetSoulDrawRst
{
    E_PET_SOUL_DRAW_OK = 0,
}
