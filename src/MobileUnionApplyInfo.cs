using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class MobileUnionApplyInfo
{
    public MobileUnionMemberSimpleInfo applyerInfo = new MobileUnionMemberSimpleInfo();
    public uint applyRequestID;
    // Seconds, as the other times the messages carry.
    public uint applyTime;

    public MobileUnionApplyInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(MobileUnionApplyInfo));
    }
}
