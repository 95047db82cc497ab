/// <summary>
/// A WeChat picture share (TencentWxPhotoMsg_mobile), keyed by ID.
/// </summary>
public class TencentWxPhotoMsgConfig
{
    public uint ID;
    public string imgLocalPath;
    public string imgNetUrl;
    public string channel;
}
