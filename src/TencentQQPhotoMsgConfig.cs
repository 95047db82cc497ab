/// <summary>
/// A QQ picture share (TencentQQPhotoMsg_mobile), keyed by ID.
/// </summary>
public class TencentQQPhotoMsgConfig
{
    public uint ID;
    public string imgLocalPath;
    public string imgNetUrl;
    public string channel;
}
