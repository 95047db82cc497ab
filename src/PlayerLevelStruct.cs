using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class PlayerLevelStruct
{
    public uint levelID;
    public sbyte levelGetStarNumOrComTowerNum;
    // The day's counts are bytes: the copy states' 20 (GCCopyLevelStatusRes) and the level states'
    // 50 (GCGetPlayerLevelState) must fit a 512-byte message.
    public byte todayFightedCount;
    public byte addFightCount;
    public byte sweepNumToday;
    public byte sweepResetNum;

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
