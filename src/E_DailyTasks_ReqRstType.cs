/// <summary>
/// Daily task request results: award success is 0 and no dice count left is 1.
/// </summary>
public enum E_DailyTasks_ReqRstType
{
    get_daily_task_award_success = 0,
    error_no_dice_count_left = 1,
}
