/// <summary>
/// Result codes the server sends in its reply; 0 is success.
/// </summary>
public enum EMobileSupplicateRst
{
    EMobileSupplicateRst_Success = 0,
}
