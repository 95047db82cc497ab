/// <summary>
/// Result codes the server sends in its reply; 0 is success.
/// </summary>
public enum ERoleCreateRst
{
    CREATE_SUC = 0,
    MAX_ROLENUM = 1,
    NICK_DUPLICATE = 2,
    UNKNOW_ERROR = 3,
    INVALID_ROLENAME = 4,
}
