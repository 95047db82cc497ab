/// <summary>
/// A player turned into a monster: the player's instance and role, the monster form and how long
/// it lasts (seconds).
/// </summary>
public class Variantinfo
{
    public uint ID;
    public ulong RoleID;
    public TransTgtInfo tgtinfo;
    public uint lastTime;
}
