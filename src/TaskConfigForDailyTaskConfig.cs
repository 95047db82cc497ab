/// <summary>
/// One task of the daily task board (DailyTaskTask_mobile), keyed by ID.
/// </summary>
public class TaskConfigForDailyTaskConfig
{
    public int ID;
    public int taskType;
    public string taskIntroduction;
    public int levelID;
    public int LevelChapter;
    public int monsterID;
    public int challengeNum;
    public string prefabPath;
}
