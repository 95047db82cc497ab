/// <summary>
/// Local data keys with fixed values 0 to 12, not sorted by name; mapPreloadEquip_status is 12.
/// </summary>
public enum E_LOCAL_DATA
{
    ver = 0,
    mapPreload_status = 1,
    needupdate_list = 2,
    server_idx = 3,
    guest_account = 4,
    account = 5,
    server_url = 6,
    server_port = 7,
    guest_password = 8,
    password = 9,
    selected_role = 10,
    bind_msg_sended = 11,
    mapPreloadEquip_status = 12,
}
