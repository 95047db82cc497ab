/// <summary>
/// Result codes the server sends in its reply; 0 is success.
/// </summary>
public enum ERoleDelRst
{
    DEL_SUC = 0,
    // Its OperationFeedback row: the confirmation GameStateSelectRole asks.
    ROLE_ISUNIONOWNER = 1000104,
}
