using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class ScoopMineSysStruct
{
    public uint coinAndExp;
    public int coinAndExpOnFloor;
    public uint curMineStatus;
    public ScoopMineInfo[] mine = new ScoopMineInfo[8];
    public uint mineID;
    public uint startTime;

    public ScoopMineSysStruct()
    {
        for (int i = 0; i < mine.Length; i++)
            mine[i] = new ScoopMineInfo();
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(ScoopMineSysStruct));
    }
}
