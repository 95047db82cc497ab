using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class RechargePointActivityInfo
{
    /// <summary>
    /// Recharge intervals the activity lists; unused ones carry maxRechargeNum 0.
    /// </summary>
    public const int INTERVAL_NUM = 10;

    public uint activityEndTime;
    public RechargePointInterval[] intervalList = new RechargePointInterval[INTERVAL_NUM];

    public RechargePointActivityInfo()
    {
        for (int i = 0; i < intervalList.Length; i++)
        {
            intervalList[i] = new RechargePointInterval();
        }
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(RechargePointActivityInfo));
    }
}
