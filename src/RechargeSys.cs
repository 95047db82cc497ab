/// <summary>
/// The recharge state GCGetRechargeSysInfoRst carries: first recharge and its day count, and the
/// month card with its end (server seconds).
/// </summary>
public class RechargeSys
{
    public bool isFirstPay;
    public uint firstRechargeHowLong;
    public bool haveMonthCard;
    public ulong monthCardEndTime;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(RechargeSys));
    }
}
