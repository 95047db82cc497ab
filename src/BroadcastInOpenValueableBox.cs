/// <summary>
/// One line of the treasure box broadcast: who opened a box, when (server seconds, also the key
/// that keeps a line from showing twice) and what came out.
/// </summary>
public class BroadcastInOpenValueableBox
{
    [MsgStr(26)]
    public string roleName = string.Empty;
    public uint dataTime;
    public ItemInOpenValueableBoxReward item = new ItemInOpenValueableBoxReward();

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(BroadcastInOpenValueableBox));
    }
}
