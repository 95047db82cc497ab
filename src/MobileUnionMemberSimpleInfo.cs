using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class MobileUnionMemberSimpleInfo
{
    public int infoFlag;
    public int roleDonateTimes;
    public uint roleFightCapacity;
    public uint roleJob;
    public int roleLevel;
    [MsgStr(26)]
    public string roleName = string.Empty;
    public ulong roleUID;

    public MobileUnionMemberSimpleInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(MobileUnionMemberSimpleInfo));
    }
}
