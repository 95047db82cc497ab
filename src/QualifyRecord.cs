/// <summary>
/// A row of the ranked challenge's records: a challenge the role made or took, its rival, its
/// result and the role's rank after it.
/// </summary>
public class QualifyRecord
{
    public System.DateTime time;
    public bool isChallenger;
    public string rivalName;
    public E_JOB_TYPE rivalJob;
    public bool isWin;
    public int rank;
}
