/// <summary>
/// One result of a random square of the daily task board (DailyTaskRandGrid_mobile), keyed by ID.
/// </summary>
public class RandGridForDailyTaskConfig
{
    public int ID;
    public string icon;
    public int resultType;
    public float resultParameter;
}
