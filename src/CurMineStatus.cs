/// <summary>
/// Mine states. None is an alias sharing the value of NoStatus_Mine.
/// </summary>
public enum CurMineStatus
{
    Scooping_Mine = 0,
    NoStatus_Mine = 1,
    AlreadyPaid_Mine = 2,
    WaitPickUp_Mine = 3,
    None = NoStatus_Mine,
}
