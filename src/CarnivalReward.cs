/// <summary>
/// One reward of a carnival task as the admin tool adds it: item, count and level.
/// </summary>
public class CarnivalReward
{
    public uint itemID;
    public uint itemNum;
    public uint itemLv;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(CarnivalReward));
    }
}
