/// <summary>
/// One opening event (Activity_mobile), keyed by ID, with its reward items.
/// </summary>
public class ActivityConfig
{
    public int ID;
    public int[] rewardItemIDs;
    public int[] rewardItemNums;
}
