/// <summary>
/// A row of the ranked challenge's rank list.
/// </summary>
public class QualifyRankPlayer
{
    public int rank;
    public ulong uid;
    public uint robotDataId;
    public string name;
    public E_JOB_TYPE job;
    public int level;
    public int force;
    public uint worshipTimes;
}
