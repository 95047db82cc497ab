/// <summary>
/// The guardian block of GCMobileGuardianInfo: the chosen guardian, the absolute end of its
/// current term and whether it renews itself.
/// </summary>
public class GuardianData
{
    public ushort guardianType;
    public uint endAbsoluteTime;
    public bool isAutoResume;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(GuardianData));
    }
}
