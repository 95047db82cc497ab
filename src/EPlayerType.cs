/// <summary>
/// Five player kinds with fixed values 0 to 4; Unknow is 4.
/// </summary>
public enum EPlayerType
{
    Local = 0,
    AIRemote = 1,
    Remote = 2,
    LocalUI = 3,
    Unknow = 4,
}
