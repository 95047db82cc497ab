// String table ids of the operation feedback category.
public enum E_StringTable_OperationFeedback
{
    /// <summary>
    /// Each value is the string table id itself, so it must equal its row's id. The members run
    /// consecutively from 1091001 to 1091015.
    /// </summary>
    error_no_dice_count_left = 1091001,
    error_sure_to_abondon_curr_task = 1091002,
    error_sure_to_complete_curr_task = 1091003,
    error_DailyTask_OpenCondition = 1091004,
    error_daily_task_not_complete_level = 1091005,
    error_dailyTaskItem_notEnough = 1091006,
    error_dailyTaskTask_needUnion = 1091007,
    error_dailyTaskTask_needUnion_OkTextJoin = 1091008,
    error_dailyTaskTask_needUnion_CancelTextCreateUnion = 1091009,
    error_dailyTaskAutoOpenBoxWhenSurrenderTask_withRefreshTask = 1091010,
    error_devilsquare_buyTimes_notEnouth = 1091011,
    error_devilsquare_buy_msg = 1091012,
    error_devilsquare_buy_operation_recharge = 1091013,
    success_buy_devilsquare_create_times = 1091014,
    success_challenge_devilsquare = 1091015,
}
