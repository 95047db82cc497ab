/// <summary>
/// Daily task result kinds with fixed values 0 to 7, from EXP to Move.
/// </summary>
public enum E_DailyTasks_ResultType
{
    EXP = 0,
    Dial_Count = 1,
    Coin = 2,
    RedCystal = 3,
    Seeing = 4,
    CopyStep = 5,
    UseDice = 6,
    Move = 7,
}
