/// <summary>
/// One SDK setting (SDKConfig_mobile), keyed by ID.
/// </summary>
public class SDKConfig
{
    public uint ID;
    public string Parm;
}
