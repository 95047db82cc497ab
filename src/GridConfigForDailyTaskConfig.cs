/// <summary>
/// One square of the daily task board (DailyTaskGrid_mobile), keyed by ID.
/// </summary>
public class GridConfigForDailyTaskConfig
{
    public int ID;
    public bool isRandGird;
    public int quality;
    public float rewardParameter;
}
