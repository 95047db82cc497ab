/*
 * Carries ranked-challenge data from whoever receives it to whatever screen listens. Each notifier
 * checks its event and, when a handler is attached, passes its arguments on unchanged in a single
 * call. Unlike the strengthen dispatchers in this class, these return nothing, so a caller cannot
 * tell whether a screen was listening; with no handler the data is simply dropped. Nothing is
 * stored between calls, so a screen that attaches late sees only later updates.
 */
using System;

/// <summary>
/// The ranked challenge's (qualifying) events and notifiers, in the hub's pattern: the city's
/// qualifying handlers call the notifiers with what the server's replies carry, and the
/// qualifying screen (QualifyingUI) listens.
/// </summary>
public partial class GUIGlobalEvent
{
    /// <summary>
    /// Each event is paired with its notifier. A C# event can only be raised from inside
    /// GUIGlobalEvent, so outside code must go through the notifier.
    /// </summary>
    public event RefreshQualifyChallengePlayersDelegate OnRefreshQualifyChallengePlayers;
    public void RefreshQualifyChallengePlayers(QualifyChallengePlayer[] players)
    {
        if (OnRefreshQualifyChallengePlayers != null)
        {
            OnRefreshQualifyChallengePlayers(players);
        }
    }

    public event RefreshQualifyAwardLeftTimeDelegate OnRefreshQualifyAwardLeftTime;
    public void RefreshQualifyAwardLeftTime(uint leftTime)
    {
        if (OnRefreshQualifyAwardLeftTime != null)
        {
            OnRefreshQualifyAwardLeftTime(leftTime);
        }
    }

    public event RefreshQualifyPrayBuffDelegate OnRefreshQualifyPrayBuff;
    /// <summary>
    /// All four values go out in one call, so a handler always gets the status, cost, time and buff
    /// id together and never a partial set.
    /// </summary>
    public void RefreshQualifyPrayBuff(QualifyPrayStatus type, uint cost, uint leftTime, uint buffId)
    {
        if (OnRefreshQualifyPrayBuff != null)
        {
            OnRefreshQualifyPrayBuff(type, cost, leftTime, buffId);
        }
    }

    public event RefreshQualifyMyRankDelegate OnRefreshQualifyMyRank;
    public void RefreshQualifyMyRank(int rank)
    {
        if (OnRefreshQualifyMyRank != null)
        {
            OnRefreshQualifyMyRank(rank);
        }
    }

    public event RefreshQualifyRankPlayersDelegate OnRefreshQualifyRankPlayers;
    public void RefreshQualifyRankPlayers(QualifyRankPlayer[] players)
    {
        if (OnRefreshQualifyRankPlayers != null)
        {
            OnRefreshQualifyRankPlayers(players);
        }
    }

    public event RefreshQualifyRecordsDelegate OnRefreshQualifyRecords;
    public void RefreshQualifyRecords(QualifyRecord[] records)
    {
        if (OnRefreshQualifyRecords != null)
        {
            OnRefreshQualifyRecords(records);
        }
    }

    public event RefreshQualifyMyInfosDelegate OnRefreshQualifyMyInfos;
    public void RefreshQualifyMyInfos(E_JOB_TYPE job, int force, string name, uint worshiptimes)
    {
        if (OnRefreshQualifyMyInfos != null)
        {
            OnRefreshQualifyMyInfos(job, force, name, worshiptimes);
        }
    }

    public event RefreshQualifyRemainCountAndAgainTimeDelegate OnRefreshQualifyRemainCountAndAgainTime;
    /// <summary>
    /// The five counts and costs travel together, and the notifier does no checks. A negative
    /// remainder or cost reaches the handlers exactly as given.
    /// </summary>
    public void RefreshQualifyRemainCountAndAgainTime(int curRemain, int allCount, uint againTime, int revertCost, int buyCountCost)
    {
        if (OnRefreshQualifyRemainCountAndAgainTime != null)
        {
            OnRefreshQualifyRemainCountAndAgainTime(curRemain, allCount, againTime, revertCost, buyCountCost);
        }
    }

    public event RefreshQualifyDetailDelegate OnRefreshQualifyDetail;
    public void RefreshQualifyDetail(int coin, int honor, int nextCoin, int nextHonor, string nextDes)
    {
        if (OnRefreshQualifyDetail != null)
        {
            OnRefreshQualifyDetail(coin, honor, nextCoin, nextHonor, nextDes);
        }
    }

    public event RefreshQualifyPlayerEquipmentDelegate OnRefreshQualifyPlayerEquipment;
    /// <summary>
    /// isranklistitem is passed straight through; the notifier never branches on it, so only
    /// handlers can act on it.
    /// </summary>
    public void RefreshQualifyPlayerEquipment(uint rank, RemotePlayerInfo remoteInfo, bool isranklistitem)
    {
        if (OnRefreshQualifyPlayerEquipment != null)
        {
            OnRefreshQualifyPlayerEquipment(rank, remoteInfo, isranklistitem);
        }
    }

    /// <summary>
    /// Raises OnActiveQualifyBtn in the same null-checked way as the notifiers above.
    /// </summary>
    public void ActiveQualifyBtn(bool active)
    {
        if (OnActiveQualifyBtn != null)
        {
            OnActiveQualifyBtn(active);
        }
    }
}
