using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class CrystalGatherCrystalInfo
{
    public uint crystalInsID;
    public uint crystalTypeID;
    public PosInMsg_CSharp dropPos = new PosInMsg_CSharp();

    public CrystalGatherCrystalInfo()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(CrystalGatherCrystalInfo));
    }
}
