using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class DBEquipGatherInfo
{
    public uint defaultSkillId;
    public SingleEquipGatherData[] gatherSet = new SingleEquipGatherData[10];
    public uint selectedSkillId;
    public int selectSetIndex;

    public DBEquipGatherInfo()
    {
        for (int i = 0; i < gatherSet.Length; i++)
            gatherSet[i] = new SingleEquipGatherData();
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(DBEquipGatherInfo));
    }
}
