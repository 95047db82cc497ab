/// <summary>
/// A QQ share with a link (TencentQQStructMsg_mobile), keyed by ID.
/// </summary>
public class TencentQQStructMsgConfig
{
    public uint ID;
    public string title;
    public string des;
    public string targetUrl;
    public string imgNetUrl;
    public string imgType;
    public string channel;
}
