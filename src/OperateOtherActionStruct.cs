using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class OperateOtherActionStruct
{
    public ReachFightNumInfo[] Action_ReachFightNum_ID = new ReachFightNumInfo[10];
    public uint[] Action_ReachTowerNum_ID = new uint[10];

    public OperateOtherActionStruct()
    {
        for (int i = 0; i < Action_ReachFightNum_ID.Length; i++)
            Action_ReachFightNum_ID[i] = new ReachFightNumInfo();
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(OperateOtherActionStruct));
    }
}
