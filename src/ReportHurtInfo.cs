using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class ReportHurtInfo
{
    public uint atkerID;
    public int damage;
    public uint defenderID;
    public int infoFlag;
    public bool isNormalSkill;
    public uint resMonsterTypeID;
    public uint skillTypeID;

    public ReportHurtInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(ReportHurtInfo));
    }
}
