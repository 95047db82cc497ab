using System;

/// <summary>A union buff in force: its id and when it ends (server time).</summary>
public class UsedBuffOfUnion
{
    public uint buffID;
    public uint endTime;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(UsedBuffOfUnion));
    }
}
