using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class GoldenHandResStruct
{
    public uint costCrystal;
    public int critRate;
    public uint getCoinNum;

    public GoldenHandResStruct()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(GoldenHandResStruct));
    }
}
