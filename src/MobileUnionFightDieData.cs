using System;

/// <summary>One union's deaths in a union fight.</summary>
public class MobileUnionFightDieData
{
    public uint unionId;
    public uint unionMemberDiedTotalCount;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(MobileUnionFightDieData));
    }
}
