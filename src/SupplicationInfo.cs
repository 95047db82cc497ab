using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class SupplicationInfo
{
    public uint[] attrDatas = new uint[MsgType.SUPPLICATION_MAX_ATTR];
    public uint reopenNum;
    public uint supplicationCount;
    public int supplicationGrade;
    public uint supplicationGradeProgress;

    public SupplicationInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(SupplicationInfo));
    }
}
