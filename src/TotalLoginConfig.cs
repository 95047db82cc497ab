/// <summary>
/// The reward of one day of the login total (TotalLogin_mobile), keyed by ID, for one job.
/// </summary>
public class TotalLoginConfig
{
    public uint ID;
    public E_JOB_TYPE Job;
    public int TotalDay;
    public int Item1ID;
    public int Item1Num;
    public int Item2ID;
    public int Item2Num;
    public int Item3ID;
    public int Item3Num;
    public int Item4ID;
    public int Item4Num;
    public int Item5ID;
    public int Item5Num;
    public ETpye stateType;

    public enum ETpye
    {
        CanotGet = 0,
        WaitGet = 1,
        Geted = 2,
    }
}
