/// <summary>
/// One kill notice of the sacred ruins (KillRule_mobile), keyed by ID; Notice takes ArgCount role names.
/// </summary>
public class KillRuleConfig
{
    public byte ID;
    public uint RuleType;
    public string Notice;
    public uint ArgCount;
    public string Background;
    public string Voice;

    public enum ArgNum
    {
        ArgNum1 = 1,
        ArgNum2 = 2,
    }
}
