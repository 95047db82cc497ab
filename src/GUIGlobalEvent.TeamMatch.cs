/// <summary>
/// Raisers of the team match screen's events (TeamMatchUI listens): a teammate filling or leaving
/// a slot, the cancel button going off once the team is full, the match panel closing, the chosen
/// level's fights left and stars.
/// </summary>
public partial class GUIGlobalEvent
{
    public void MatchPlayerEnd(int position, string playerName, int level, E_JOB_TYPE job, bool matchOrInvite, System.Action onEndBack, string roleOpenID, ulong roleUID)
    {
        if (OnMatchPlayerEnd != null)
        {
            OnMatchPlayerEnd(position, playerName, level, job, matchOrInvite, onEndBack, roleOpenID, roleUID);
        }
    }

    public void DisactiveCancelTM()
    {
        if (OnDisactiveCancelTM != null)
        {
            OnDisactiveCancelTM();
        }
    }

    public void HideMatchMenu()
    {
        if (OnHideMatchMenu != null)
        {
            OnHideMatchMenu();
        }
    }

    public void RefreshCopyLevelChallengeCount(uint challengeCount, int starCount)
    {
        if (OnRefreshCopyLevelChallengeCount != null)
        {
            OnRefreshCopyLevelChallengeCount(challengeCount, starCount);
        }
    }
}
