/// <summary>
/// Result codes the server sends in its reply; 0 is success.
/// </summary>
public enum ERoleDelRst
{
    DEL_SUC = 0,
    ROLE_ISUNIONOWNER = 1,
}
