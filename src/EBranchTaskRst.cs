/// <summary>
/// Result codes the server sends in its reply; 0 is success.
/// </summary>
public enum EBranchTaskRst
{
    EBranchTask_OK = 0,
    EBranchTask_NO_ENOUGH_SPACE = 1,
    EBranchTask_TASK_TYPE_INVALID = 2,
    EBranchTask_CANNOT_PICK = 3,
    EBranchTask_HAVE_PICKED = 4,
    EBranchTask_RESOURCE_OVERFLOW = 5,
}
