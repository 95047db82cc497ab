/// <summary>
/// One level reward (ReachLevel_mobile): the level a role of that job needs.
/// </summary>
public class ReachLevelConfig
{
    public int ID;
    public E_JOB_TYPE Job;
    public int needLevel;
    public bool HasReceive; // set once the role has taken the reward
}
