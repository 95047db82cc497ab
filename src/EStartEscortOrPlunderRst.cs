/// <summary>
/// Result codes the server sends in its reply; 0 is success.
/// </summary>
public enum EStartEscortOrPlunderRst
{
    EStartEscortOrPlunderRst_SUCCESS = 0,
}
