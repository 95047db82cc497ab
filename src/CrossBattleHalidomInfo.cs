using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class CrossBattleHalidomInfo
{
    public uint halidomID;
    public uint halidomItemID;
    public int halidomStatus;
    public PosInMsg_CSharp pos = new PosInMsg_CSharp();

    public CrossBattleHalidomInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(CrossBattleHalidomInfo));
    }
}
