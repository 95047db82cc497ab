/// <summary>
/// One feedback a player sent, as the GM query lists it: the role and the text.
/// </summary>
public class PlayerFeedBackMsg
{
    public ulong roleUID;
    [MsgStr(210)]
    public string content = string.Empty;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(PlayerFeedBackMsg));
    }
}
