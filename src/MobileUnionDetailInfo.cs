using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class MobileUnionDetailInfo
{
    public uint applyCond;
    public ulong ownerRoleUID;
    public MobileUnionSimpleInfo simpleInfo = new MobileUnionSimpleInfo();
    public uint unionMoney;

    public MobileUnionDetailInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(MobileUnionDetailInfo));
    }
}
