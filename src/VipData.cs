/// <summary>
/// The player's VIP state as GCMobileVipInfo carries it. The reward fields are bit sets: bit n is
/// set once the reward of VIP level n has been taken.
/// </summary>
public class VipData
{
    public uint vipLevel;
    public uint totalRecharge;
    public uint getRewards;
    public uint getDailyRewards;
    public int startVipLevelOfDailyRewards;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(VipData));
    }
}
