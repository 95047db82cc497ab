using System;

/// <summary>The level gifts the role has taken (their config ids, 0 for none).</summary>
public class RewardToReachLevel
{
    public int[] hasReceiveGift = new int[20];

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(RewardToReachLevel));
    }
}
