/// <summary>
/// Extra info of a union member: when the role was last seen online (server seconds, 0 while
/// online).
/// </summary>
public class MobileUnionMemberSimpleInfoExt
{
    public ulong roleUID;
    public uint lastOfflineTime;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(MobileUnionMemberSimpleInfoExt));
    }
}
