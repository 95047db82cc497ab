using System;

/// <summary>
/// Message struct carried inside messages: one recharge interval of the recharge-point activity,
/// the recharge from minRechargeNum to maxRechargeNum giving getPointNum points.
/// </summary>
public class RechargePointInterval
{
    public uint minRechargeNum;
    public uint maxRechargeNum;
    public uint getPointNum;

    public RechargePointInterval()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(RechargePointInterval));
    }
}
