/// <summary>
/// Result codes the server sends in its reply.
/// </summary>
public enum EOperateActionRst
{
}
