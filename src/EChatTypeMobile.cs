/// <summary>
/// Chat channel values 0 to 5, from private chat through team chat.
/// </summary>
public enum EChatTypeMobile
{
    E_PRIVATE_CHAT = 0,
    E_UNION_CHAT = 1,
    E_ALLSRV_NOTI = 2,
    E_WORLD_CHAT = 3,
    E_SYS_GM_NOTI_MAP = 4,
    E_TEAM_CHAT = 5,
}
