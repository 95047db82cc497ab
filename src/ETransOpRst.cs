/// <summary>
/// Result codes the server sends in its reply; 0 is success.
/// </summary>
public enum ETransOpRst
{
    ETransOpRst_TRANSSUCC = 0,
    ETransOpRst_TRANSLEVELNOTMATCH = 1,
    ETransOpRst_TMPTRANSUSED = 2,
    ETransOpRst_ADDTMPTRANS = 3,
    ETransOpRst_GETTMPTRANS = 4,
    ETransOpRst_GETAWARD = 5,
}
