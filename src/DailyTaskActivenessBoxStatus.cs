/// <summary>
/// Activeness box states: cannot claim, can claim, already claimed.
/// </summary>
public enum DailyTaskActivenessBoxStatus
{
    DailyTaskActivenessBoxStatus_CanNotReward = 0,
    DailyTaskActivenessBoxStatus_CanReward = 1,
    DailyTaskActivenessBoxStatus_AlreadyReward = 2,
}
