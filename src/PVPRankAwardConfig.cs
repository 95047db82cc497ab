/// <summary>
/// The award of a PVP section for a range of ranks (PVPRankAward_mobile).
/// </summary>
public class PVPRankAwardConfig
{
    public int Section;
    public int RankMin;
    public int RankMax;
    public int WarriorAward;
    public int MagicianAward;
    public int ArcherAward;
    public int CikeAward;
    public int JobAwardNum;
}
