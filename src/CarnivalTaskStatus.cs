/// <summary>
/// Task states by stored number: done is 0, rewarded 1, in progress 2.
/// </summary>
public enum CarnivalTaskStatus
{
    CarnivalTaskStatus_Done = 0,
    CarnivalTaskStatus_Rewarded = 1,
    CarnivalTaskStatus_Doing = 2,
}
