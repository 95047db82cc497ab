/// <summary>
/// Per-friend-role record of stars sent and whether one was received.
/// </summary>
public class PlayerStarStruct
{
    public string friendOpenID;
    public uint friendPlayerID;
    public string roleName;
    public uint friendSentStarNum;
    public bool alreadyRev;
}
