using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class IngroupPvpRankInfoEle
{
    public uint fightNum;
    public IngroupPvpRankPlayerInfo playerInfo = new IngroupPvpRankPlayerInfo();
    public int winTimes;

    public IngroupPvpRankInfoEle()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(IngroupPvpRankInfoEle));
    }
}
