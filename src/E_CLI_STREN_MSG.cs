/// <summary>
/// Client strengthen messages about binding, with fixed values 0 to 2.
/// </summary>
public enum E_CLI_STREN_MSG
{
    WILL_BIND = 0,
    WILL_BIND_BY_INLAY = 1,
    WILL_BIND_BY_REROFG = 2,
}
