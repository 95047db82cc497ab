/// <summary>
/// The month's daily sign-in: days signed, whether today's base and VIP gifts are taken, and when
/// the sign-in resets (server seconds).
/// </summary>
public class SignDailySys
{
    public uint alreadyReceiveNum;
    public bool alreadyReceiveBaseGift;
    public bool alreadyReceiveVipGift;
    public ulong nextResetSignTime;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(SignDailySys));
    }
}
