/// <summary>
/// Result codes the server sends in its reply; 0 is success.
/// </summary>
public enum EMobilePetSoulCompositeRst
{
    E_PET_SOUL_COMPOSITE_OK = 0,
}
