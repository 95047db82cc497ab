/// <summary>
/// One row of the task table (Task_mobile), keyed by ID: what a task asks for and which world map level it opens.
/// </summary>
public class TaskConfig
{
    public uint ID;
    public ETaskCondType TaskType;
    public int TaskCondID;
    public int OpenBigWorldID;
}
