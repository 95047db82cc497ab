/// <summary>
/// Task statuses; only in-procedure is named, at 0.
/// </summary>
public enum EMobileTaskStatus
{
    EMobileTaskInProcedure = 0,
}
