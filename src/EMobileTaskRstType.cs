/// <summary>
/// Task results: accept and submit success at 0 and 1, their failures at 2 and 3.
/// </summary>
public enum EMobileTaskRstType
{
    EMobileTaskAcceptSuc = 0,
    EMobileTaskSubmitSuc = 1,
    EMobileTaskAcceptFailedUnknownError = 2,
    EMobileTaskSubmitFailedUnknownError = 3,
}
