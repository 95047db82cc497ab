/// <summary>
/// The replies the daily task requests wait for: each is the reply message's wCmd.
/// </summary>
public static class MSGID
{
    public const uint MSG_GCDailyTaskAllInfoRes = GCGetDailyTaskListRes.wCmd;
    public const uint MSG_GCDiceRes = GCDiceRes.wCmd;
    public const uint MSG_GCGetTaskGiftForDailytaskRes = GCGetTaskGiftForDailytaskRes.wCmd;
    public const uint MSG_GCAbandonTaskRes = GCAbandonTaskRes.wCmd;
    public const uint MSG_GCCompleteTaskRNRes = GCCompleteTaskRNRes.wCmd;
    public const uint MSG_GCGetRandGridAwardRes = GCGetRandGridAwardRes.wCmd;
    public const uint MSG_GCGetValuableBoxInDailyBoxRes = GCGetValuableBoxInDailyBoxRes.wCmd;
    public const uint MSG_GCAddDiceCountRes = GCAddDiceCountRes.wCmd;
}
