using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class CrossBattleEndPlayerInfo
{
    [MsgStr(26)]
    public string roleName = string.Empty;
    public int groupType;
    public uint killNum;
    public uint point;

    public CrossBattleEndPlayerInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(CrossBattleEndPlayerInfo));
    }
}
