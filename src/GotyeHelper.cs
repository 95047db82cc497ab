/// <summary>
/// Chat channels and the voice service's send targets, one for the other.
/// </summary>
public static class GotyeHelper
{
    /// <summary>
    /// Union maps to Group and Private and Team keep their names; every other chat type, all-server
    /// included, goes out as Room.
    /// </summary>
    public static MUGotyeSendTarget ConvertToSendType(E_ChatType type)
    {
        switch (type)
        {
            case E_ChatType.Private:
                return MUGotyeSendTarget.Private;
            case E_ChatType.Team:
                return MUGotyeSendTarget.Team;
            case E_ChatType.Union:
                return MUGotyeSendTarget.Group;
            default:
                return MUGotyeSendTarget.Room;
        }
    }

    /// <summary>
    /// This is not an exact inverse of ConvertToSendType: Room and any unlisted target come back as
    /// AllServer, so a chat type other than Private, Team or Union returns as AllServer.
    /// </summary>
    public static E_ChatType ConvertToChatType(MUGotyeSendTarget target)
    {
        switch (target)
        {
            case MUGotyeSendTarget.Private:
                return E_ChatType.Private;
            case MUGotyeSendTarget.Team:
                return E_ChatType.Team;
            case MUGotyeSendTarget.Group:
                return E_ChatType.Union;
            default:
                return E_ChatType.AllServer;
        }
    }
}
