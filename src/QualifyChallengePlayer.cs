/// <summary>
/// An opponent on the ranked challenge screen: the role (type 0; a robot 1) and what its row shows.
/// </summary>
public class QualifyChallengePlayer
{
    public ulong uid;
    public int type;
    public int rank;
    public string name;
    public E_JOB_TYPE job;
    public int level;
    public int force;
}
