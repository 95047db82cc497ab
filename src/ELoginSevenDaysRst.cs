/// <summary>
/// Result codes the server sends in its reply; 0 is success.
/// </summary>
public enum ELoginSevenDaysRst
{
    E_LoginSevenDays_OK = 0,
}
