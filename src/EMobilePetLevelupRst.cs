/// <summary>
/// Result codes the server sends in its reply; 0 is success.
/// </summary>
public enum EMobilePetLevelupRst
{
    E_PET_LEVELUP_OK = 0,
}
