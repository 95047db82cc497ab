using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class CrystalGatherPlayerInfo
{
    public uint playerID;
    public uint crystalGatherTgtID;
    public uint crystalGatherLeftTick;
    public uint lineID;
    public uint gatherMode;
    public uint crystalGatherLeftTimes;

    public CrystalGatherPlayerInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(CrystalGatherPlayerInfo));
    }
}
