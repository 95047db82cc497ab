using System;

/// <summary>A union buff on the player.</summary>
public class BuffInfoOfUnionInPlayer
{
    public UsedBuffOfUnion buffInfo = new UsedBuffOfUnion();

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(BuffInfoOfUnionInPlayer));
    }
}
