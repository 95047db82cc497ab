/// <summary>
/// Result codes the server sends in its reply; 0 is success.
/// </summary>
public enum EBindPlatformRst
{
    EBPR_SUCCESS = 0,
    EBPR_INVALID_PLATFORM_ACCOUNT = 1,
    EBPR_PLATFORM_ACCOUNT_HAVE_BOUND = 2,
}
