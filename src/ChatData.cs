/// <summary>
/// One chat message: channel, sender and receiver, text, the attached item or invitation (cci)
/// and when it was sent (server seconds).
/// </summary>
public class ChatData
{
    public E_ChatType type;
    public EChatAdditionTypeMobile chatAdditionType = EChatAdditionTypeMobile.E_ADDITION_NONE;
    public CliChatInfo cci;
    public string context = string.Empty;
    public string sender = string.Empty;
    public ulong senderRoleID;
    public uint senderVIP;
    public string receiver = string.Empty;
    public ulong receiverRoleID;
    public string serverName = string.Empty;
    public ulong sendTime;
    public bool priority;
    public bool ShowInWorldGrid;
    // Set once the invitation can no longer be taken (team full or started).
    public bool markCantJoin;

    public string GetVIPStr()
    {
        return senderVIP > 0 ? " VIP" + senderVIP : string.Empty;
    }

    // The other side of a private chat.
    public ulong GetPrivateRoleID()
    {
        return senderRoleID == MyPlayerInfo.Instance().RoleID ? receiverRoleID : senderRoleID;
    }

    public string GetPrivateRoleName()
    {
        return senderRoleID == MyPlayerInfo.Instance().RoleID ? receiver : sender;
    }

    // An invitation to join a copy lasts overTime seconds from sending.
    public bool CheckCopyJoinIsOver(uint overTime)
    {
        if (markCantJoin)
        {
            return true;
        }
        double passed = (GameInfo.Instance().CurrentTime - Helper.StandardTimeToDateTime(sendTime)).TotalSeconds;
        return passed > overTime;
    }
}
