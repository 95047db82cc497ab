/// <summary>
/// Daily-task grid qualities, from 0 (origin) to 4 (purple), with 5 for blank.
/// </summary>
public enum GridQualityForDailyTask
{
    Grid_Origin_DailyTask = 0,
    Grid_Blue_DailyTask = 1,
    Grid_Green_DailyTask = 2,
    Grid_Orange_DailyTask = 3,
    Grid_Purple_DailyTask = 4,
    Grid_Blank_DailyTask = 5,
}
