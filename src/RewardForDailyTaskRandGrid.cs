/// <summary>
/// The fixed award of the daily task board for a range of levels (DailyTaskFixedAward_mobile).
/// </summary>
public class RewardForDailyTaskRandGrid
{
    public int level_min;
    public int level_max;
    public int coin;
    public int exp;
}
