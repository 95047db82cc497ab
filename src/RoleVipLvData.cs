/// <summary>
/// One role's VIP level in GCQueryRoleVipLvRst; an unused slot has roleUID 0.
/// </summary>
public class RoleVipLvData
{
    public ulong roleUID;
    public byte vipLv;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(RoleVipLvData));
    }
}
