using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class CrossBattlePlayerInfo
{
    public uint opEndTime;
    public uint opTgtID;
    public uint opTgtID2;
    public uint playerID;
    public int playerStatus;

    public CrossBattlePlayerInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(CrossBattlePlayerInfo));
    }
}
