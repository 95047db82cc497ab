/// <summary>
/// One level reward (ReachLevel_mobile): the level a role of that job needs and the two items
/// (ids and counts) it gives.
/// </summary>
public class ReachLevelConfig
{
    public int ID;
    public E_JOB_TYPE Job;
    public int needLevel;
    public uint Item1ID;
    public uint Item1Num;
    public uint Item2ID;
    public uint Item2Num;
    public bool HasReceive; // set once the role has taken the reward
}
