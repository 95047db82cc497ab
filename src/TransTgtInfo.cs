using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class TransTgtInfo
{
    public uint tgtMonsterStarNum;
    public uint tgtMonsterTypeID;
    public TransSkillInfo[] transSkillInfos = new TransSkillInfo[MsgType.TransSkillNumMax];

    public TransTgtInfo()
    {
        for (int i = 0; i < transSkillInfos.Length; i++)
            transSkillInfos[i] = new TransSkillInfo();
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(TransTgtInfo));
    }
}
