/// <summary>
/// Team copy result codes: queuing, interruption, quit, success and failure cases numbered 0 to 12,
/// plus one code set far outside that run.
/// </summary>
public enum ECopyTeamRstType
{
    ECopyTeamTeamQueuing = 0,
    ECopyTeamTeamInterrupted = 1,
    ECopyTeamTeamQuitSuc = 2,
    ECopyTeamSuc = 3,
    ECopyTeamCancelTeamFailedAlreadyCreated = 4,
    ECopyTeamCancelTeamFailedTeamTypeDismatch = 5,
    ECopyTeamQuitTeamCopyTypeDismatch = 6,
    ECopyTeamPvpSoloFightSt = 7,
    ECopyTeamAskForTeamTooFrequently = 8,
    ECopyTeamQuitTeamFailedNotInTeam = 9,
    ECopyTeamCancelTeamFailedNotInLatentTeam = 10,
    ECopyTeamCancelTeamRejected = 11,
    ECopyTeamReconnEnterFailed = 12,
    // Shown by its OperationFeedback row (GlobalEventHandler).
    ECopyTeamActivityTobeClosed = 1012101,
}
