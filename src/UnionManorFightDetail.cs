/// <summary>One member's line of the union manor fight score board.</summary>
public class UnionManorFightDetail
{
    public ulong roleID;
    public string roleName;
    public int score;
    public int killNum;
    public bool isMyUnion;
}
