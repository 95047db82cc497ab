/// <summary>
/// Result codes the server sends in its reply; 0 is success. Each is its OperationFeedback row
/// (GameStateSelectRole shows a success's too; 1000002 is the client's own text).
/// </summary>
public enum ERoleCreateRst
{
    CREATE_SUC = 0,
    MAX_ROLENUM = 1000002,
    NICK_DUPLICATE = 1000101,
    UNKNOW_ERROR = 1000102,
    INVALID_ROLENAME = 1000103,
}
