using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class PlayerLevelStruct
{
    public uint levelID;
    public sbyte levelGetStarNumOrComTowerNum;
    public uint todayFightedCount;
    public uint addFightCount;
    public uint sweepNumToday;
    public uint sweepResetNum;

    public PlayerLevelStruct()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(PlayerLevelStruct));
    }
}
