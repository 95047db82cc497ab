/// <summary>
/// Result codes the server sends in its reply; 0 is success.
/// </summary>
public enum EMobileSwitchMapRst
{
    E_SWITCHMAP_SUCCEED = 0,
}
