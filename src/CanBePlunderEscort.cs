using System;

/// <summary>An escort another player is running that may be plundered.</summary>
public class CanBePlunderEscort
{
    public ulong roleId;
    [MsgStr(32)] public string roleName;
    [MsgStr(32)] public string roleUnionName;
    public uint roleLevel;
    public uint roleVipLev;
    public uint roleFightingCapable;
    public uint roleEscortId;
    public uint roleEscortState;
    public uint roleEscortDurationTime;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(CanBePlunderEscort));
    }
}
