/// <summary>
/// Result codes the server sends in its reply; 0 is success.
/// </summary>
public enum EDailyTaskActivenesBoxRewardRst
{
    EDailyTaskActivenesBoxRewardRst_SUCCESS = 0,
}
