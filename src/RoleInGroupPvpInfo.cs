using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class RoleInGroupPvpInfo
{
    public int ingroupPvpLeftTimes;
    public int ingroupPvpWinTimes;
    public int prizeProgess;

    public RoleInGroupPvpInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(RoleInGroupPvpInfo));
    }
}
