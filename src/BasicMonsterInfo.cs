using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class BasicMonsterInfo
{
    public uint maxMonsterHp;
    public uint monsterHp;
    public uint monsterInsID;
    public int monsterRegion;
    public int monsterTypeID;

    public BasicMonsterInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(BasicMonsterInfo));
    }
}
