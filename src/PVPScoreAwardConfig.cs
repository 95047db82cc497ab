/// <summary>
/// The award of a PVP section for a range of scores (PVPScoreAward_mobile); the job award is the item of the role job.
/// </summary>
public class PVPScoreAwardConfig
{
    public int Section;
    public int ScoreMin;
    public int ScoreMax;
    public int WarriorAward;
    public int MagicianAward;
    public int ArcherAward;
    public int CikeAward;
    public int JobAwardNum;
    public int CommonAward1;
    public int CommonAwardNum1;
    public int CommonAward2;
    public int CommonAwardNum2;
}
