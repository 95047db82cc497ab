/*
 * Turns server replies and notices for game modes, rankings and reward systems into client events.
 * Every handler has one shape: it creates a fresh message object, fills it through FromByteArray
 * from rcvBuf starting at bufOffset over msgLen bytes, then passes chosen fields, or the whole
 * object, to the GlobalEvent, GamePlayEvent or GUIGlobalEvent singleton. Fields are read only
 * after FromByteArray returns, so that call must stay first in each body. The handlers are static
 * and hold no state between calls, so sequences such as begin, page and end messages are forwarded
 * one by one as they arrive.
 */
using System;
using UnityEngine;

public partial class MsgHandlers
{
    #region Abyss

    /// <summary>
    /// Forwards the decoded abyssSys as it stands to GlobalEvent.AbyssLevelRes; no field of it is
    /// checked here, so any validation happens in the receiver.
    /// </summary>
    private static void OnGCMobileGetAbyssLevelRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetAbyssLevelRes oMsg = new GCGetAbyssLevelRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().AbyssLevelRes(oMsg.abyssSys);
    }

    /// <summary>
    /// Sends levelIndex together with isSuccess so the receiver can tie the result to one level; a
    /// failed pass goes through the same call rather than a separate branch.
    /// </summary>
    private static void OnGCMobilePassAbyssLevelRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCPassAbyssLevelRes oMsg = new GCPassAbyssLevelRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().PassAbyssLevelRes(oMsg.levelIndex, oMsg.isSuccess);
    }

    private static void OnGCMobileRefreshAbyssLevelRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCRefreshAbyssLevelRes oMsg = new GCRefreshAbyssLevelRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // RefreshAbyssLevelRes takes no arguments, so the arrival of this reply is the whole
        // signal passed on.
        GlobalEvent.Instance().RefreshAbyssLevelRes();
    }

    private static void OnGCMobileEnterAbyssLevelRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCEnterAbyssLevelRes oMsg = new GCEnterAbyssLevelRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Only the buff field of the entry reply is passed on to GlobalEvent.EnterAbyssLevelRes.
        GlobalEvent.Instance().EnterAbyssLevelRes(oMsg.buff);
    }

    private static void OnGCMobileGetAbyssLevelRewardRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetAbyssLevelRewardRes oMsg = new GCGetAbyssLevelRewardRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The log string is built only while Logger.ms_bEnabled is set, so with logging off the
        // handler costs just the decode.
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnGCMobileGetAbyssLevelRewardRes: received " + oMsg.GetType().Name);
        }
    }

    #endregion

    #region Maya

    private static void OnGCMOBILEGetMayaDataRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetMayaDataRes oMsg = new GCGetMayaDataRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Four fields go out in one call: limb group, hole list, result code and
        // alreadyUse_freeUpdateQualityNum. The result code is passed along, not tested, so a
        // failed reply still reaches GetMayaDataRes and the receiver must branch on it.
        GlobalEvent.Instance().GetMayaDataRes(oMsg.limbGroup, oMsg.holeList, oMsg.result, oMsg.alreadyUse_freeUpdateQualityNum);
    }

    private static void OnGCMOBILEUpdateMayaAttRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCUpdateMayaAttRes oMsg = new GCUpdateMayaAttRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // cacheAddMayaAtt travels with the result code; the handler never branches on the result,
        // so both success and failure reach UpdateMayaAttRes.
        GlobalEvent.Instance().UpdateMayaAttRes(oMsg.cacheAddMayaAtt, oMsg.result);
    }

    private static void OnGCMOBILESaveMayaAddAttRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCSaveMayaAddAttRes oMsg = new GCSaveMayaAddAttRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The saved attribute is identified by limbGroup plus holeIdx; both are forwarded with the
        // attribute and result so the receiver can update the right hole.
        GlobalEvent.Instance().SaveMayaAddAttRes(oMsg.limbGroup, oMsg.holeIdx, oMsg.attribute, oMsg.result);
    }

    #endregion

    #region World boss

    private static void OnGetWorldBossListRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GC_Mobile_GetWorldBossListRst oMsg = new GC_Mobile_GetWorldBossListRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // While a boss is open it is the one to fight; otherwise the next one to open.
        uint toFightBossID = oMsg.curOpenWorldBossId != 0 ? oMsg.curOpenWorldBossId : oMsg.nextOpenWorldBossId;
        // curOpenWorldBossState is sent even when toFightBossID fell back to the next boss.
        // Example: curOpenWorldBossId 0 and nextOpenWorldBossId 12 give 12; curOpenWorldBossId 5
        // gives 5 whatever the next id is. The enum cast does no range check, so a wire value with
        // no named member reaches WorldBossListRst unchanged.
        GlobalEvent.Instance().WorldBossListRst(toFightBossID, (EWorldBossActiveState)oMsg.curOpenWorldBossState, oMsg.leftEnterWorldBossCopySeconds, oMsg.arrayWorldBoss);
    }

    private static void OnJoinWorldBossFightRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GC_Mobile_JoinWorldBossFightRst oMsg = new GC_Mobile_JoinWorldBossFightRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The response code becomes EJoinWorldBossFightResponseCode and worldBossId becomes uint;
        // both arrive in one call so the receiver always sees a code paired with its boss id.
        GlobalEvent.Instance().JoinWorldBossFightRst((EJoinWorldBossFightResponseCode)oMsg.responseCode, (uint)oMsg.worldBossId);
    }

    private static void OnBossBuyBuffRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GC_Mobile_BossBuyBuffRst oMsg = new GC_Mobile_BossBuyBuffRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // This reply goes to GamePlayEvent, not GlobalEvent, carrying the cast response code, the
        // buff slot index and the buff id together.
        GamePlayEvent.Instance().WorldBossBuyBuffRst((EWorldBossBuyBuffResponseCode)oMsg.responseCode, oMsg.buffIndex, oMsg.buffId);
    }

    private static void OnBuffListInWorldBoss(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GC_Mobile_BuffListInBossFighting oMsg = new GC_Mobile_BuffListInBossFighting();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The two buff type ids are forwarded in a fixed order, buff1TypeID first, so the receiver
        // can map them to slots by position.
        GamePlayEvent.Instance().BuffListInWorldBoss(oMsg.buff1TypeID, oMsg.buff2TypeID);
    }

    private static void OnAskWorldBossQuestion(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GC_Mobile_AskWorldBossQuestion oMsg = new GC_Mobile_AskWorldBossQuestion();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // questionId is cast to int before it reaches GamePlayEvent.AskWorldBossQuestion.
        GamePlayEvent.Instance().AskWorldBossQuestion((int)oMsg.questionId);
    }

    private static void OnWorldBossIssueSkill(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GC_Mobile_WorldBossIssueSkill oMsg = new GC_Mobile_WorldBossIssueSkill();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // actorID and skillId are both cast to uint and passed in that order, actor first, so the
        // receiver knows which actor issues which skill.
        GamePlayEvent.Instance().WorldBossIssueSkill((uint)oMsg.actorID, (uint)oMsg.skillId);
    }

    private static void OnWorldBossWhirl(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GC_Mobile_WorldBossWhirl oMsg = new GC_Mobile_WorldBossWhirl();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnWorldBossWhirl: received " + oMsg.GetType().Name);
        }
    }

    private static void OnNoticeWorldBossPosInfo(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GC_Mobile_NoticeWorldBossPosInfo oMsg = new GC_Mobile_NoticeWorldBossPosInfo();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnNoticeWorldBossPosInfo: received " + oMsg.GetType().Name);
        }
    }

    private static void OnBossFightSelfInfo(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileBossFightSelfInfo oMsg = new GCMobileBossFightSelfInfo();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnBossFightSelfInfo: received " + oMsg.GetType().Name);
        }
    }

    private static void OnWorldBossFightingEnd(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileWorldBossFightingEnd oMsg = new GCMobileWorldBossFightingEnd();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The end of the boss fight is reported through GamePlayEvent.SyncUnionBossFightingEnd
        // with only the isPassed flag from the message.
        GamePlayEvent.Instance().SyncUnionBossFightingEnd(oMsg.isPassed);
    }

    private static void OnBroadcastWorldBossStatus(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCBroadcastWorldBossStatus oMsg = new GCBroadcastWorldBossStatus();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The same three values go first to GlobalEvent and then to GUIGlobalEvent, so both
        // listener sets see every status change; the order of these two calls decides which side
        // reacts first.
        GlobalEvent.Instance().BroadcastWorldBossStatus(oMsg.worldBossID, oMsg.worldBossStatus, oMsg.time);
        GUIGlobalEvent.Instance().BroadcastWorldBossStatus(oMsg.worldBossID, oMsg.worldBossStatus, oMsg.time);
    }

    #endregion

    #region Qualifying, PvP and rankings

    private static void OnGCMobileQualifyingPrayRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileQualifyingPrayRst oMsg = new GCMobileQualifyingPrayRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // prayCount is cast to uint while rst, buffId and buffLeftTime pass through as decoded;
        // the result code is not checked here.
        GlobalEvent.Instance().QualifyingPrayRst(oMsg.rst, oMsg.buffId, oMsg.buffLeftTime, (uint)oMsg.prayCount);
    }

    private static void OnGCMobileQualifyingRankListRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileQualifyingRankListRst oMsg = new GCMobileQualifyingRankListRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // pageIndex travels with its items so the receiver can place each page; nothing is
        // buffered here, each page is forwarded as soon as it is decoded.
        GlobalEvent.Instance().QualifyingRankListRst(oMsg.pageIndex, oMsg.items);
    }

    private static void OnGCMobileQualifyingChallengeRecordRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileQualifyingChallengeRecordRst oMsg = new GCMobileQualifyingChallengeRecordRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Challenge records arrive page by page like the rank list and are forwarded the same way,
        // pageIndex paired with that page's items.
        GlobalEvent.Instance().QualifyingChallengeRecordRst(oMsg.pageIndex, oMsg.items);
    }

    private static void OnGCMobileQualifyingMatchChallengeTargetRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileQualifyingMatchChallengeTargetRst oMsg = new GCMobileQualifyingMatchChallengeTargetRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Only the list of matched challenge targets is forwarded; no result code is read from
        // this message.
        GlobalEvent.Instance().QualifyingMatchChallengeTargetRst(oMsg.items);
    }

    private static void OnGCMobileQualifyingChallengeRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileQualifyingChallengeRst oMsg = new GCMobileQualifyingChallengeRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Result code, new rank, opponent remotePlayerInfo and robotExtraAttr are forwarded in one
        // call, with no branch on rst, so the receiver decides what a failure means.
        GlobalEvent.Instance().QualifyingChallengeRst(oMsg.rst, oMsg.newSystemRank, oMsg.remotePlayerInfo, oMsg.robotExtraAttr);
    }

    private static void OnGCMobileQualifyingResetChallengeCDRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileQualifyingResetChallengeCDRst oMsg = new GCMobileQualifyingResetChallengeCDRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Only the result code of the cooldown reset is forwarded.
        GlobalEvent.Instance().QualifyingResetChallengeCDRst(oMsg.rst);
    }

    private static void OnGCMobileQualifyingResetLeftCountRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileQualifyingResetLeftCountRst oMsg = new GCMobileQualifyingResetLeftCountRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // leftCount and resetChallengeLeftCountTimes are forwarded with rst whatever its value, so
        // the receiver gets the counts even on failure.
        GlobalEvent.Instance().QualifyingResetLeftCountRst(oMsg.rst, oMsg.leftCount, oMsg.resetChallengeLeftCountTimes);
    }

    private static void OnGCMobileQualifyingBaseInfoRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileQualifyingBaseInfoRst oMsg = new GCMobileQualifyingBaseInfoRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // createRoleTime is passed next to QualifyingInfo and rst in a single call.
        GlobalEvent.Instance().QualifyingBaseInfoRst(oMsg.rst, oMsg.QualifyingInfo, oMsg.createRoleTime);
    }

    private static void OnGCMobileQualifyingPickRewardRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileQualifyingPickRewardRst oMsg = new GCMobileQualifyingPickRewardRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Only the result code of the reward pick reaches QualifyingPickRewardRst.
        GlobalEvent.Instance().QualifyingPickRewardRst(oMsg.rst);
    }

    private static void OnGCMobileQualifyingNewChallengeRecordNTF(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileQualifyingNewChallengeRecordNtf oMsg = new GCMobileQualifyingNewChallengeRecordNtf();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Pushed notice: a single new record is forwarded as soon as it is decoded.
        GlobalEvent.Instance().QualifyingNewChallengeRecordNtf(oMsg.newRecord);
    }

    private static void OnGCMobileQualifyingRankListRoleInfoRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileQualifyingRankListRoleInfoRst oMsg = new GCMobileQualifyingRankListRoleInfoRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // isRankListItem is forwarded with the rank and remote info so the receiver can tell which
        // kind of request this info answers.
        GlobalEvent.Instance().QualifyingRankListRoleInfoRst(oMsg.rank, oMsg.remoteInfo, oMsg.isRankListItem);
    }

    private static void OnGCMobileQualifyingWorshipRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileQualifyingWorshipRst oMsg = new GCMobileQualifyingWorshipRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // A nonzero rst is shown through Helper.ShowOpFeedback and the handler returns, so
        // QualifyingWorshipRst fires only when rst is 0. Example: rst 3 shows feedback for code 3
        // and raises no event; rst 0 skips the branch and forwards rankIndex and targetRoleUID.
        if (oMsg.rst != 0)
        {
            Helper.ShowOpFeedback(oMsg.rst);
            return;
        }
        GlobalEvent.Instance().QualifyingWorshipRst(oMsg.rankIndex, oMsg.targetRoleUID);
    }

    private static void OnFightingRankListRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileFightingRankListRst oMsg = new GCMobileFightingRankListRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // pageIndex is cast to int and forwarded with the page's items and the isEnd flag, one
        // page per message.
        GlobalEvent.Instance().SetFightingRankList((int)oMsg.pageIndex, oMsg.items, oMsg.isEnd);
    }

    private static void OnFightingTargetInfoRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileFightingTargetInfoRst oMsg = new GCMobileFightingTargetInfoRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // ForceRankManager.EType.Force tags this info as fighting-rank data; the level-rank
        // handler below passes EType.Level instead, and that tag is the only input that tells the
        // two sources apart.
        GlobalEvent.Instance().SetFightingTargetInfo(oMsg.roleRank, oMsg.remoteInfo, oMsg.signetList, ForceRankManager.EType.Force);
    }

    private static void OnGCMobileLevelRankListRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileLevelRankListRst oMsg = new GCMobileLevelRankListRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Same paging shape as the fighting rank list: pageIndex cast to int, items and isEnd
        // passed through unchanged.
        GlobalEvent.Instance().SetGCMobileLevelRankListRst((int)oMsg.pageIndex, oMsg.items, oMsg.isEnd);
    }

    private static void OnGCMobileNewRankListRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileNewRankListRst oMsg = new GCMobileNewRankListRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // rankListType comes first so one GlobalEvent method can serve several list kinds;
        // pageIndex is cast to int as in the other paged lists.
        GlobalEvent.Instance().SetGCMobileNewRankListRst(oMsg.rankListType, (int)oMsg.pageIndex, oMsg.items, oMsg.isEnd);
    }

    private static void OnGCMobileNewRankSelfRankListRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileNewRankListSelfRankRst oMsg = new GCMobileNewRankListSelfRankRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The player's own rank and rank value are forwarded together with rankListType so the
        // receiver can match them to the right list.
        GlobalEvent.Instance().SetGCMobileNewRankSelfRankRst(oMsg.rankListType, oMsg.selfRank, oMsg.selfRankValue);
    }

    private static void OnGCMobileLevelRankListTargetInfoRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileLevelRankListTargetInfoRst oMsg = new GCMobileLevelRankListTargetInfoRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Mirrors OnFightingTargetInfoRst but calls a separate GlobalEvent method and tags the
        // data with ForceRankManager.EType.Level.
        GlobalEvent.Instance().SetGCMobileLevelRankListTargetInfoRst(oMsg.roleRank, oMsg.remoteInfo, oMsg.signetList, ForceRankManager.EType.Level);
    }

    private static void OnFightingSelfRankRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileFightingSelfRankRst oMsg = new GCMobileFightingSelfRankRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Only selfRank is forwarded; no page or end flag is involved.
        GlobalEvent.Instance().SetFightingSelfInfo(oMsg.selfRank);
    }

    private static void OnFightingDefeatRateRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileFightingDefeatRateRst oMsg = new GCMobileFightingDefeatRateRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The whole decoded object is handed over; since a new instance is created per call, the
        // receiver can keep it without this handler changing it later.
        GlobalEvent.Instance().FightingDefeatRateRst(oMsg);
    }

    private static void OnPvpFightEnd(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        // Converts the fixed-size prize slots into UI items before raising the fight-end event, so
        // the receiver gets only real prizes.
        GCMobilePvpFightEnd oMsg = new GCMobilePvpFightEnd();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The prize list is fixed-size; empty slots have item type 0.
        System.Collections.Generic.List<UIItem> items = new System.Collections.Generic.List<UIItem>();
        for (int i = 0; i < oMsg.prizeItems.Length; i++)
        {
            // A slot is skipped when it is null or its itemType is 0. Example: item types 101, 0,
            // null, 205 in a four-slot array give two UIItems, for 101 and 205, in that order.
            if (oMsg.prizeItems[i] == null || oMsg.prizeItems[i].itemType == 0)
            {
                continue;
            }
            UIItem item = new UIItem();
            // Each item's config is looked up by itemType through ItemConfigManager; the result is
            // stored without a null check.
            item.Cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(oMsg.prizeItems[i].itemType);
            // itemDurableOrNum is cast to int and used as the display count.
            item.Count = (int)oMsg.prizeItems[i].itemDurableOrNum;
            items.Add(item);
        }
        // ToArray copies the list, so when every slot is empty the receiver gets an empty array,
        // not null, together with winOrLost.
        GUIGlobalEvent.Instance().SetLocalPvpFightEnd(items.ToArray(), oMsg.winOrLost);
    }

    private static void OnPvpInfoRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobilePvpInfoRst oMsg = new GCMobilePvpInfoRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The whole PvP info object goes to GlobalEvent, which reads the fields it needs itself.
        GlobalEvent.Instance().PvpInfoRst(oMsg);
    }

    private static void OnPvpGetPrizeRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobilePvpGetPrizeRst oMsg = new GCMobilePvpGetPrizeRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Prize reply forwarded as a whole object, with no result check in this handler.
        GlobalEvent.Instance().PvpGetPrizeRst(oMsg);
    }

    private static void OnPvpRankListRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobilePvpRankListRst oMsg = new GCMobilePvpRankListRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The rank list reply is forwarded as one object; unlike the qualifying lists, no page
        // index is pulled out here.
        GlobalEvent.Instance().PvpRankListRst(oMsg);
    }

    private static void OnPvpDoublePrizeTimeInfo(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobilePvpDoublePrizeTimeInfo oMsg = new GCMobilePvpDoublePrizeTimeInfo();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The double-prize timing object is forwarded unchanged to
        // GlobalEvent.PvpDoublePrizeTimeInfo.
        GlobalEvent.Instance().PvpDoublePrizeTimeInfo(oMsg);
    }

    private static void OnPVPAddChallengeNum(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCAddPvpChallengeNum oMsg = new GCAddPvpChallengeNum();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // result becomes EAddPvpChallengeNumReturnCode by a plain cast, so an undefined code still
        // reaches PvpAddChallengeNum.
        GlobalEvent.Instance().PvpAddChallengeNum((EAddPvpChallengeNumReturnCode)oMsg.result);
    }

    private static void OnMobileArtifactRankUpRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileArtifactRankUpRst oMsg = new GCMobileArtifactRankUpRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // newArtifactRank is cast to int before it reaches MobileArtifactRankUpRst.
        GlobalEvent.Instance().MobileArtifactRankUpRst((int)oMsg.newArtifactRank);
    }

    #endregion

    #region Achievements

    private static void OnGCAchievementListPageBeginRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileAchievementListPageBeginRst oMsg = new GCMobileAchievementListPageBeginRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Begin, data and end are three separate messages; each handler raises its event at once
        // and keeps nothing, so collecting the pages between begin and end is the receiver's job
        // and relies on the messages arriving in that order.
        GlobalEvent.Instance().AchievementListPageBeginRst();
    }

    private static void OnGCAchievementListPageDataRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileAchievementListPageDataRst oMsg = new GCMobileAchievementListPageDataRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Each page is forwarded as soon as it is decoded; several of these may arrive between the
        // begin and end messages.
        GlobalEvent.Instance().AchievementListPageDataRst(oMsg.page);
    }

    private static void OnGCAchievementListPageEndRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileAchievementListPageEndRst oMsg = new GCMobileAchievementListPageEndRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The end message carries nothing forwarded; raising AchievementListPageEndRst is the
        // signal that the page stream has finished.
        GlobalEvent.Instance().AchievementListPageEndRst();
    }

    private static void OnGCAchievementChangeRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileAchievementChangeRst oMsg = new GCMobileAchievementChangeRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // A single achievement change carries its id with both flags, isEstablished and
        // isRewarded, in one call.
        GlobalEvent.Instance().AchievementChangeRst(oMsg.id, oMsg.isEstablished, oMsg.isRewarded);
    }

    private static void OnGCAchievementGetRewardRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileAchievementGetRewardRst oMsg = new GCMobileAchievementGetRewardRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // reward, rewardNum, id and result are forwarded together, result last, with no branch on
        // it here.
        GlobalEvent.Instance().AchievementGetRewardRst(oMsg.reward, oMsg.rewardNum, oMsg.id, oMsg.result);
    }

    private static void OnGCAchievementParamListPageBeginRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileAchievementParamListPageBeginRst oMsg = new GCMobileAchievementParamListPageBeginRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Parameter lists follow the same begin, data, end sequence as the achievement list, each
        // raising its own GlobalEvent method.
        GlobalEvent.Instance().AchievementParamListPageBeginRst();
    }

    private static void OnGCAchievementParamListPageDataRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileAchievementParamListPageDataRst oMsg = new GCMobileAchievementParamListPageDataRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // One parameter page per message, passed on unbuffered.
        GlobalEvent.Instance().AchievementParamListPageDataRst(oMsg.page);
    }

    private static void OnGCAchievementParamListPageEndRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileAchievementParamListPageEndRst oMsg = new GCMobileAchievementParamListPageEndRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Raising AchievementParamListPageEndRst marks the end of the parameter page stream.
        GlobalEvent.Instance().AchievementParamListPageEndRst();
    }

    private static void OnGCAchievementParamChangeRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileAchievementParamChangeRst oMsg = new GCMobileAchievementParamChangeRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // A single condition and its new param value are forwarded as a pair.
        GlobalEvent.Instance().AchievementParamChangeRst(oMsg.condition, oMsg.param);
    }

    #endregion

    #region Tasks, sign-in and rewards

    private static void OnGCMobileGetActionPointUpdateTime(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileGetActionPointUpdateTime oMsg = new GCMobileGetActionPointUpdateTime();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Both refill times, the one-point time and the sixty-point time, are forwarded in one
        // call.
        GlobalEvent.Instance().GetActionPointUpdateTime(oMsg.nextAddOnePointTime, oMsg.nextAddSixtyPointTime);
    }

    private static void OnGCMobileCurrentTaskInfo(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileCurrentTaskInfo oMsg = new GCMobileCurrentTaskInfo();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The whole playerTaskInfo structure is forwarded as decoded.
        GlobalEvent.Instance().CurrentTaskInfo(oMsg.playerTaskInfo);
    }

    private static void OnGCMobileTaskRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileTaskRst oMsg = new GCMobileTaskRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // rstType becomes EMobileTaskRstType by a plain cast and travels with taskID to
        // TaskStatusRefreshed.
        GlobalEvent.Instance().TaskStatusRefreshed(oMsg.taskID, (EMobileTaskRstType)oMsg.rstType);
    }

    private static void OnGCEquipGatherPickRewardRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileEquipGatherPickRewardRst oMsg = new GCMobileEquipGatherPickRewardRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // level and setIndex accompany rst so the receiver knows which reward of which set the
        // result belongs to.
        GlobalEvent.Instance().EquipGatherPickRewardRst(oMsg.rst, oMsg.level, oMsg.setIndex);
    }

    private static void OnGeneralRewardNtf(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileGeneralRewardNtf oMsg = new GCMobileGeneralRewardNtf();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // General rewards go to GamePlayEvent as a whole object rather than to GlobalEvent.
        GamePlayEvent.Instance().GeneralRewardNtf(oMsg);
    }

    private static void OnGlobalEventNTF(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileGlobalEventNtf oMsg = new GCMobileGlobalEventNtf();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // eventType and globalEventId are forwarded as a pair.
        GlobalEvent.Instance().GlobalEventNtf(oMsg.eventType, oMsg.globalEventId);
    }

    private static void OnPickGlobalRewardRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobilePickGlobalRewardRst oMsg = new GCMobilePickGlobalRewardRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The pick result is tied to its globalEventId so it matches the event announced by
        // OnGlobalEventNTF.
        GlobalEvent.Instance().PickGlobalRewardRst(oMsg.rst, oMsg.globalEventId);
    }

    private static void OnUseGoldenHandRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCUseGoldenHandRes oMsg = new GCUseGoldenHandRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Only the first loopNum results of the fixed-size array are real.
        System.Collections.Generic.List<GoldenHandResStruct> results = new System.Collections.Generic.List<GoldenHandResStruct>();
        // Only the first loopNum entries of the fixed-size resultList are real, and the bound also
        // stops at the array length. Example: loopNum 3 with 10 slots copies 3; loopNum 12 with 10
        // slots copies 10 instead of indexing past the end; loopNum 0 gives an empty list.
        for (int i = 0; i < oMsg.loopNum && i < oMsg.resultList.Length; i++)
        {
            results.Add(oMsg.resultList[i]);
        }
        // The trimmed list, never null, is passed with init and remainUseNum.
        GlobalEvent.Instance().SetUseGoldenHandRes(oMsg.init, oMsg.remainUseNum, results);
    }

    private static void OnGetSignDailySysInfoRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetSignDailySysInfoRes oMsg = new GCGetSignDailySysInfoRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The whole signDailySys structure is forwarded as decoded.
        GlobalEvent.Instance().SetSignDailySysInfoRes(oMsg.signDailySys);
    }

    private static void OnGetSignGiftRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetSignGiftRes oMsg = new GCGetSignGiftRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Both claimed flags, base gift and VIP gift, are forwarded with the result code whatever
        // its value.
        GlobalEvent.Instance().SetSignGiftRes(oMsg.alreadyReceiveBaseGift, oMsg.alreadyReceiveVipGift, oMsg.result);
    }

    private static void OnAddActionPointByCrystal(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCAddActionPointByCrystal oMsg = new GCAddActionPointByCrystal();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Only the result of buying action points with crystal is passed on.
        GlobalEvent.Instance().AddActionPointByCrystal(oMsg.result);
    }

    private static void OnGetAddActionPointStatusRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetAddActionPointStatusRes oMsg = new GCGetAddActionPointStatusRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // alreadyUseNum is the only field forwarded from the status reply.
        GlobalEvent.Instance().GetAddActionPointStatusRes(oMsg.alreadyUseNum);
    }

    private static void OnGetRewardToReachLevelInfo(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetRewardToReachLevelInfo oMsg = new GCGetRewardToReachLevelInfo();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The reach-level reward info structure is passed as it stands.
        GlobalEvent.Instance().SetRewardToReachLevelInfo(oMsg.info);
    }

    private static void OnItemUpRewardInfo(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileItemUpRewardInfo oMsg = new GCMobileItemUpRewardInfo();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // pickFlags is forwarded unchanged to SetStrengthRewardBasicInfo.
        GlobalEvent.Instance().SetStrengthRewardBasicInfo(oMsg.pickFlags);
    }

    private static void OnPickItemUpRewardRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobilePickItemUpRewardRst oMsg = new GCMobilePickItemUpRewardRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // rewardId is paired with pickRst so the receiver can update the right reward entry.
        GlobalEvent.Instance().SetStrengthRewardRst(oMsg.rewardId, oMsg.pickRst);
    }

    private static void OnGetDailyTaskListRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetDailyTaskListRes oMsg = new GCGetDailyTaskListRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The daily task list reply is forwarded as a whole object.
        GlobalEvent.Instance().GetDailyTaskList(oMsg);
    }

    private static void OnGCNoticeCliDailyTaskCompleteRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCNoticeCliDailyTaskCompleteRes oMsg = new GCNoticeCliDailyTaskCompleteRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The completion notice object is handed to GlobalEvent unchanged.
        GlobalEvent.Instance().NoticeCliDailyTaskCompleteRst(oMsg);
    }

    private static void OnAddActionPointTiming(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCAddActionPointTiming oMsg = new GCAddActionPointTiming();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // isSuccess is the only field of the timed refill reply that is forwarded.
        GlobalEvent.Instance().GetActionPointRst(oMsg.isSuccess);
    }

    private static void OnGetAddSixtyActionPointTime(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetAddSixtyActionPointTime oMsg = new GCGetAddSixtyActionPointTime();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Only nextAddSixtyPointTime is forwarded; the one-point time arrives through
        // OnGCMobileGetActionPointUpdateTime.
        GlobalEvent.Instance().GetActionPointTimePlus(oMsg.nextAddSixtyPointTime);
    }

    private static void OnDiceRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCDiceRes oMsg = new GCDiceRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The dice reply is forwarded as a whole object with no check in this handler.
        GlobalEvent.Instance().DiceRes(oMsg);
    }

    private static void OnGetTaskGiftForDailyTaskRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetTaskGiftForDailytaskRes oMsg = new GCGetTaskGiftForDailytaskRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Whole-object forward for the daily task gift reply.
        GlobalEvent.Instance().GetDailyGiftForDailyTaskRes(oMsg);
    }

    private static void OnAbandonTaskRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCAbandonTaskRes oMsg = new GCAbandonTaskRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Whole-object forward for the abandon-task reply.
        GlobalEvent.Instance().AbandonTaskRes(oMsg);
    }

    private static void OnCompleteTaskRNRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCCompleteTaskRNRes oMsg = new GCCompleteTaskRNRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Whole-object forward for the task completion reply.
        GlobalEvent.Instance().CompleteTaskRNRes(oMsg);
    }

    private static void OnRandGridAwardRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetRandGridAwardRes oMsg = new GCGetRandGridAwardRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Whole-object forward for the random grid award reply.
        GlobalEvent.Instance().GetRandGridAwardRes(oMsg);
    }

    private static void OnGetValuableBoxInDailyBoxRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetValuableBoxInDailyBoxRes oMsg = new GCGetValuableBoxInDailyBoxRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Whole-object forward for the valuable box reply.
        GlobalEvent.Instance().GetValuableBoxInDailyBoxRes(oMsg);
    }

    private static void OnAddDiceCountRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCAddDiceCountRes oMsg = new GCAddDiceCountRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Whole-object forward for the dice count reply.
        GlobalEvent.Instance().AddDiceCountRes(oMsg);
    }

    private static void OnLockChatLeftTimeChangeRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileLockChatLeftTimeChangeRst oMsg = new GCMobileLockChatLeftTimeChangeRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Both the change notice here and the reply below feed the same SetLockChatLeftTime, so
        // whichever arrives last sets the value.
        GlobalEvent.Instance().SetLockChatLeftTime(oMsg.leftTime);
    }

    private static void OnLockChatLeftTimeRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileLockChatLeftTimeRst oMsg = new GCMobileLockChatLeftTimeRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Same setter as the change notice above; the leftTime field is forwarded unconverted.
        GlobalEvent.Instance().SetLockChatLeftTime(oMsg.leftTime);
    }

    private static void OnGCQueryOnlineReward(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileQueryOnlineRewardStateRst oMsg = new GCMobileQueryOnlineRewardStateRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // leftTime is cast to int and forwarded with the current step.
        GlobalEvent.Instance().RefreshOnlineTime(oMsg.step, (int)oMsg.leftTime);
    }

    private static void OnGCGetOnlineRewardRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileGetOnlineRewardRst oMsg = new GCMobileGetOnlineRewardRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // errCode, newStep and newLeftTime, cast to int, are forwarded together, so the new step
        // and timer arrive even when errCode reports failure.
        GlobalEvent.Instance().GetOnliineRewardsRst(oMsg.errCode, oMsg.newStep, (int)oMsg.newLeftTime);
    }

    private static void OnGCMobileVipInfo(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileVipInfo oMsg = new GCMobileVipInfo();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // vipData is forwarded as one structure.
        GlobalEvent.Instance().SetMobileVipInfo(oMsg.vipData);
    }

    private static void OnGCMobileVipPickRewardRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileVipPickRewardRst oMsg = new GCMobileVipPickRewardRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // isDailyReward is passed so one receiver method can serve both daily and level VIP
        // rewards, with vipLevel and rst.
        GlobalEvent.Instance().SetMobileVipPickRewardRst(oMsg.vipLevel, oMsg.rst, oMsg.isDailyReward);
    }

    private static void OnGCDevilSquareFightRewardRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileDevilSquareFightRewardRst oMsg = new GCMobileDevilSquareFightRewardRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Devil square fight reward forwarded as a whole object.
        GlobalEvent.Instance().DevilSquareFightRewardRst(oMsg);
    }

    private static void OnOperateOtherActionRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCOperateOtherActionRes oMsg = new GCOperateOtherActionRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // operateOtherActionList is the only field forwarded.
        GlobalEvent.Instance().SetOperateOtherActionRes(oMsg.operateOtherActionList);
    }

    private static void OnGetOperateOtherActionGiftRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetOperateOtherActionGiftRes oMsg = new GCGetOperateOtherActionGiftRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // result becomes EOperateActionRst by a plain cast, with no range check.
        GlobalEvent.Instance().SetGetOperateOtherActionGiftRes((EOperateActionRst)oMsg.result);
    }

    private static void OnGCGetLoginSevenGiftStatusRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetLoginSevenGiftStatusRes oMsg = new GCGetLoginSevenGiftStatusRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The raw result is forwarded uncast, unlike the claim reply below, which casts to
        // ELoginSevenDaysRst.
        GlobalEvent.Instance().SetGCGetLoginSevenGiftStatusRes(oMsg.result);
    }

    private static void OnGCGetLoginSevenGiftRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetLoginSevenGiftRes oMsg = new GCGetLoginSevenGiftRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // result is cast to ELoginSevenDaysRst before it reaches SetRequestTotalLoginGiftRst.
        GlobalEvent.Instance().SetRequestTotalLoginGiftRst((ELoginSevenDaysRst)oMsg.result);
    }

    private static void OnBloodyCastleCoffinRewardRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCBloodyCastleCoffinRewardRst oMsg = new GCBloodyCastleCoffinRewardRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Coffin reward reply forwarded as a whole object.
        GlobalEvent.Instance().BloodCasstleCoffinRewardRst(oMsg);
    }

    private static void OnBloodyCastleRewardRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCBloodyCastleRewardRst oMsg = new GCBloodyCastleRewardRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Bloody castle reward reply forwarded as a whole object.
        GlobalEvent.Instance().BloodyCastleRewardRst(oMsg);
    }

    private static void OnMobileArtifactSignetEquipElementRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileArtifactSignetEquipElementRst oMsg = new GCMobileArtifactSignetEquipElementRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // fromGrid and toGrid give the move, and isUnEquip tells equipping from removing; all four
        // values go in one call.
        GlobalEvent.Instance().MobileArtifactSignetEquipElementRst(oMsg.fromGrid, oMsg.toGrid, oMsg.signetInfo, oMsg.isUnEquip);
    }

    private static void OnMobileArtifactSignetAddExpRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileArtifactSignetAddExpRst oMsg = new GCMobileArtifactSignetAddExpRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // curSingetInfo, the signet state after adding experience, is the only field forwarded.
        GlobalEvent.Instance().MobileArtifactSignetAddExpRst(oMsg.curSingetInfo);
    }

    private static void OnMobileArtifactSignetCompoundRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileArtifactSignetCompoundRst oMsg = new GCMobileArtifactSignetCompoundRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Only isSuccess of the compound attempt is passed on.
        GlobalEvent.Instance().MobileArtifactSignetCompoundRst(oMsg.isSuccess);
    }

    #endregion

    #region Bloody castle, devil square and mine

    private static void OnGCStartScoopMineRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCStartScoopMineRes oMsg = new GCStartScoopMineRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // result 0 starts mining through GlobalEvent; any other code goes to Helper.showOpMsg and
        // no event is raised. Example: result 0 calls StartScoopMine; result 7 shows code 7.
        if (oMsg.result == 0)
        {
            GlobalEvent.Instance().StartScoopMine();
        }
        else
        {
            Helper.showOpMsg(oMsg.result);
        }
    }

    private static void OnGCScoopMineSysRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCScoopMineSysRes oMsg = new GCScoopMineSysRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The whole mine state object is forwarded to MineinfoUpdate.
        GlobalEvent.Instance().MineinfoUpdate(oMsg);
    }

    private static void OnGCGetMineRewarRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetMineRewardRes oMsg = new GCGetMineRewardRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // curMineStatus is cast to CurMineStatus with no range check; it is the only field
        // forwarded.
        GlobalEvent.Instance().GetMineRewardRes((CurMineStatus)oMsg.curMineStatus);
    }

    private static void OnGCUseScoopMineBuffRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCUseScoopMineBuffRes oMsg = new GCUseScoopMineBuffRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnGCUseScoopMineBuffRes: received " + oMsg.GetType().Name);
        }
    }

    private static void OnGCDevilSquareInfoRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileGetDevilSquareInfoRst oMsg = new GCMobileGetDevilSquareInfoRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Devil square info reply forwarded as a whole object.
        GlobalEvent.Instance().DevilSquareInfoRst(oMsg);
    }

    private static void OnGCDevilSquareFightRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileDevilSquareFightRst oMsg = new GCMobileDevilSquareFightRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Devil square fight reply forwarded as a whole object.
        GlobalEvent.Instance().DevilSquareFightRst(oMsg);
    }

    private static void OnGCDevilSquareButTimesRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileDevilSquareBuyTimesRst oMsg = new GCMobileDevilSquareBuyTimesRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The buy-times reply is forwarded as a whole object to DevilSquareBuyTimesRst.
        GlobalEvent.Instance().DevilSquareBuyTimesRst(oMsg);
    }

    private static void OnGCDevilSquareAddTimeNoti(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileDevilSquareAddTimeNoti oMsg = new GCMobileDevilSquareAddTimeNoti();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // addTimeSec is cast to int and sent to GUIGlobalEvent, not GlobalEvent.
        GUIGlobalEvent.Instance().SetDevilSquareAddChallengeTime((int)oMsg.addTimeSec);
    }

    private static void OnGetBloodyCastleInfoRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetBloodyCastleInfoRst oMsg = new GCGetBloodyCastleInfoRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The bloody castle info reply is forwarded as a whole object.
        GlobalEvent.Instance().BloodCastleInfoRst(oMsg);
    }

    private static void OnBloodyCastleStartMatchRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCBloodyCastleStartMatchRst oMsg = new GCBloodyCastleStartMatchRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // errorCode 0 starts matching; any other code is cast to int and shown through
        // Helper.showOpMsg, and no event is raised.
        if (oMsg.errorCode == 0)
        {
            GlobalEvent.Instance().BloodCastleStartMatch();
        }
        else
        {
            Helper.showOpMsg((int)oMsg.errorCode);
        }
    }

    private static void OnBloodyCastleMatchResultRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCBloodyCastleMatchResultRst oMsg = new GCBloodyCastleMatchResultRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Match result forwarded as a whole object, with no error check here.
        GlobalEvent.Instance().BloodyCastleMatchResult(oMsg);
    }

    private static void OnBloodyCastleCancelMatchRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCBloodyCastleCancelMatchRst oMsg = new GCBloodyCastleCancelMatchRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Unlike the start-match handler, the error code is not checked here; it is cast to int
        // and forwarded even when 0.
        GlobalEvent.Instance().BloodCastleCanceMatch((int)oMsg.errorCode);
    }

    private static void OnBloodyCastleAcquaredExpRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCBloodyCastleAcquaredExpRst oMsg = new GCBloodyCastleAcquaredExpRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Acquired-experience reply forwarded as a whole object.
        GlobalEvent.Instance().BloodCasstleAcquaredExpRst(oMsg);
    }

    private static void OnBloodyCastleTimeOutNoti(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCBloodyCastleTimeoutNoti oMsg = new GCBloodyCastleTimeoutNoti();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Only timeoutTimestamp is passed on, to BloodyCastleEndTime.
        GlobalEvent.Instance().BloodyCastleEndTime(oMsg.timeoutTimestamp);
    }

    private static void OnBloodyAddTeamByInviteRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCBloodyCastleAddFromInviterRst oMsg = new GCBloodyCastleAddFromInviterRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The invite-join reply is forwarded as a whole object.
        GlobalEvent.Instance().BloodyCastleAddTeamByInvite(oMsg);
    }

    #endregion

    #region Artifacts

    private static void OnMobileGetArtifactInfoRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileGetArtifactInfoRst oMsg = new GCMobileGetArtifactInfoRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // artifactInfo is the only field forwarded.
        GlobalEvent.Instance().MobileGetArtifactInfoRst(oMsg.artifactInfo);
    }

    private static void OnMobileElemenBagRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileElemenBagRst oMsg = new GCMobileElemenBagRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // isBegin and isEnd mark the bag stream's edges and validEleNum travels with the
        // elementList, so the receiver must limit how much of the list it reads and assemble the
        // pieces itself.
        GlobalEvent.Instance().MobileElemenBagRst(oMsg.isBegin, oMsg.isEnd, oMsg.validEleNum, oMsg.elementList);
    }

    private static void OnMobileArtifactUpRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileArtifactUpRst oMsg = new GCMobileArtifactUpRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // newArtifactID is cast to uint before forwarding.
        GlobalEvent.Instance().MobileArtifactUpRst((uint)oMsg.newArtifactID);
    }

    #endregion

    #region Shops, chat, items and equipment

    private static void OnGC_MOBILE_GET_OTHER_SHOP_LIST_RST(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileGetOtherShopListRst oMsg = new GCMobileGetOtherShopListRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // clientFlag travels with shopList so the receiver can match the list to its request.
        GlobalEvent.Instance().GetOtherShopList(oMsg.shopList, oMsg.clientFlag);
    }

    private static void OnGC_MOBILE_SHOP_ITEM_ONOFF_RST(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileShopItemOnOffRst oMsg = new GCMobileShopItemOnOffRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // isOn tells putting an item up from taking it down; bagType and slot locate the item,
        // shopIdx and leftTime describe its shop entry.
        GlobalEvent.Instance().ShopItemOnOff(oMsg.rst, oMsg.isOn, oMsg.bagType, oMsg.slot, oMsg.shopIdx, oMsg.leftTime);
    }

    private static void OnGC_MOBILE_SHOP_ITEM_RESTART_RST(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileShopItemRestartRst oMsg = new GCMobileShopItemRestartRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // itemIndex and leftTime are forwarded with rst whatever its value.
        GlobalEvent.Instance().ShopItemRestart(oMsg.rst, oMsg.itemIndex, oMsg.leftTime);
    }

    private static void OnGC_MOBILE_SHOP_BUY_ITEM_RST(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileShopBuyItemRst oMsg = new GCMobileShopBuyItemRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // shopId, itemIndex, itemType and itemNewNum accompany rst so the receiver can update one
        // entry without a new list request.
        GlobalEvent.Instance().ShopBuyItem(oMsg.rst, oMsg.shopId, oMsg.itemIndex, oMsg.itemType, oMsg.itemNewNum);
    }

    private static void OnGCGetOtherPlayerInfoInMC(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetOtherPlayerInfoInMC oMsg = new GCGetOtherPlayerInfoInMC();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The player info list arrives with its relationship value in one call.
        GlobalEvent.Instance().GetOtherPlayerInfoInMC(oMsg.remotePlayerInfoList, oMsg.relationship);
    }

    private static void OnGCGetOtherPlayerInfoInMCEnd(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetOtherPlayerInfoInMCEnd oMsg = new GCGetOtherPlayerInfoInMCEnd();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The end message forwards only its end flag, closing the series of player info messages
        // before it.
        GlobalEvent.Instance().GetOtherPlayerInfoInMCEnd(oMsg.end);
    }

    private static void OnBuyIntervalLimitMeet(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCBuyIntervalLimitMeet oMsg = new GCBuyIntervalLimitMeet();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // needBuyInterval is the only value forwarded.
        GlobalEvent.Instance().BuyIntervalLimitMeet(oMsg.needBuyInterval);
    }

    private static void OnGCMobileUseItemRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUseItemRes oMsg = new GCMobileUseItemRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Only the result code of using an item reaches UserPropsRes.
        GlobalEvent.Instance().UserPropsRes(oMsg.rst);
    }

    private static void OnGCMOBILEUpdateQualityRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCUpdateQualityRes oMsg = new GCUpdateQualityRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // limbGroup and holeIdx identify the hole whose quality changed; quality and result come
        // with them.
        GlobalEvent.Instance().UpdateQualityRes(oMsg.limbGroup, oMsg.holeIdx, oMsg.quality, oMsg.result);
    }

    private static void OnGCMobileBuyMallGoodsRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileBuyMallGoodsRst oMsg = new GCMobileBuyMallGoodsRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // autoBuyGoods, goodsId and goodsCount accompany the response code in one call.
        GlobalEvent.Instance().BuyMallGoodsRst(oMsg.autoBuyGoods, oMsg.responseCode, oMsg.goodsId, oMsg.goodsCount);
    }

    private static void OnGCMobilChat(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCChat oMsg = new GCChat();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Chat messages are forwarded as whole objects to ReceiveChatData.
        GlobalEvent.Instance().ReceiveChatData(oMsg);
    }

    private static void OnGCEquipGatherBaseInfoRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileEquipGatherBaseInfoRst oMsg = new GCMobileEquipGatherBaseInfoRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // pageIndex is cast to int and passed with baseInfo and isEnd, one page per message.
        GlobalEvent.Instance().EquipGatherBaseInfoRst(oMsg.baseInfo, (int)oMsg.pageIndex, oMsg.isEnd);
    }

    private static void OnGCEquipGatherSelectSkillRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileEquipGatherSelectSkillRst oMsg = new GCMobileEquipGatherSelectSkillRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The chosen skillId is tied to its setIndex and forwarded with rst.
        GlobalEvent.Instance().EquipGatherSelectSkillRst(oMsg.rst, oMsg.setIndex, oMsg.skillId);
    }

    private static void OnGCEquipGatherExerciseRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileEquipGatherExerciseRst oMsg = new GCMobileEquipGatherExerciseRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // setIndex is forwarded with rst so the receiver knows which set was exercised.
        GlobalEvent.Instance().EquipGatherExerciseRst(oMsg.rst, oMsg.setIndex);
    }

    private static void OnGCEquipGatherDataChangeNTF(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileEquipGatherDataChangeNtf oMsg = new GCMobileEquipGatherDataChangeNtf();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Changed data arrives keyed by setIndex.
        GlobalEvent.Instance().EquipGatherDataChangeRst(oMsg.setIndex, oMsg.data);
    }

    private static void OnGCEquipGatherEquipInfoRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileEquipGatherEquipInfoRst oMsg = new GCMobileEquipGatherEquipInfoRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // equipList is forwarded for the single set named by setIndex.
        GlobalEvent.Instance().EquipGatherEquipInfoRst(oMsg.setIndex, oMsg.equipList);
    }

    private static void OnSystemBroadcast(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GC_Mobile_SystemBroadcast oMsg = new GC_Mobile_SystemBroadcast();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The broadcast object is forwarded whole to ReceiveSystemBroadcast.
        GlobalEvent.Instance().ReceiveSystemBroadcast(oMsg);
    }

    private static void OnReceiveReachLevelGiftRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCReceiveReachLevelGiftRes oMsg = new GCReceiveReachLevelGiftRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Only result is forwarded from the level gift reply.
        GlobalEvent.Instance().SetReceiveReachLevelGiftRes(oMsg.result);
    }

    private static void OnGCGainItemDispNoti(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGainItemDispNoti oMsg = new GCGainItemDispNoti();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Display notices go to GUIGlobalEvent with gainReason, itemNum and gainedItems, and the
        // item count travels next to the list.
        GUIGlobalEvent.Instance().GainItemDispNoti(oMsg.gainReason, oMsg.itemNum, oMsg.gainedItems);
    }

    private static void OnGCGainItemDispNotiInBag(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGainItemDispNotiInBag oMsg = new GCGainItemDispNotiInBag();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Unlike the notice above, the in-bag variant goes to GlobalEvent with only gainedItems.
        GlobalEvent.Instance().GainItemDIspNotiInBag(oMsg.gainedItems);
    }

    #endregion
}
