/// <summary>
/// A WeChat share with a link (TencentWxStructMsg_mobile), keyed by ID.
/// </summary>
public class TencentWxStructMsgConfig
{
    public uint ID;
    public string title;
    public string des;
    public string imgPath;
    public string tagName;
    public string messageExt;
}
