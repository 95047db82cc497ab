/// <summary>
/// Result codes the server sends in its reply; 0 is success.
/// </summary>
public enum EPickEscortProgressRewardRst
{
    EPickEscortProgressRewardRst_SUCCESS = 0,
    EPickEscortProgressRewardRst_RELEASED = 1,
}
