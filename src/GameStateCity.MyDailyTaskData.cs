/// <summary>
/// The daily task state the city's daily task flow reads and changes.
/// </summary>
public partial class GameStateCity
{
    private DailyTaskInfo MyDailyTaskData
    {
        get { return DailyTaskInfo.Instance(); }
    }
}
