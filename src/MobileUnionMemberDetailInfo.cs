using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class MobileUnionMemberDetailInfo
{
    public int donateTimeOfToday;
    public uint roleContribution;
    public MobileUnionMemberSimpleInfo simpleInfo = new MobileUnionMemberSimpleInfo();

    public MobileUnionMemberDetailInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(MobileUnionMemberDetailInfo));
    }
}
