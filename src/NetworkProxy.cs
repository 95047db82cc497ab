/*
 * Builds each client request to the game server and sends it through MComm. Most Send* methods
 * fill one CG message and pass it to SendMsg. SendMsg can show the loading screen and can queue a
 * message whose send failed. SafeSendMsg also records a wait for a reply command. OnReceiveMsg
 * ends waits as replies arrive, and Update, called each frame, times out the rest and drives the
 * simulated server while MComm uses it. Two static lists, each guarded by its own lock, hold this
 * state: waits and failed sends. ResendFailedMsg empties the failed list after a reconnect, and
 * Reset drops both lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Kinds of CGMobileIncopyCustomMsg the client sends to keep the other players of a copy in step;
/// the server relays them as GCMobileIncopyCustomMsg with the same cliMsgType.
/// </summary>
public enum ECliCustomMsgType
{
    SYNC_TELEPORT = 1,          // customArg1 actor id, tgtPos target
    SYNC_SPAWN_MONSTER = 2,     // customArg1 monster config id, customArg2 monster id, customArg3 team, customArg4 mark, srcPos position, tgtPos (yaw * 100, spawn animation 0/1, region)
    SYNC_TRIGGER_EVENT = 3,     // customArg1 trigger id, customArg2 entered 0/1, customArg3 disabled 0/1
    SYNC_REMOVE_GAMEOBJECT = 4, // customArg1 mark, customArg2 NetworkProxy.NameHash of the object's name (0 for none)
    MONSTER_FIRST_VISIBLE = 5,  // customArg1 monster id
    /// <summary>
    /// Sent by SendSyncAutoSpawnedMonster with all four custom args 0, so the type alone carries
    /// the meaning.
    /// </summary>
    SYNC_AUTO_SPAWNED_MONSTER = 6,
}

/// <summary>
/// The client's requests to the game server: each Send* method builds its CG message and sends it
/// through MComm (or the simulated server while MComm.UseSimServer is on). Also keeps requests
/// that wait for a reply (SafeSendMsg) and requests to send again after a reconnect.
/// </summary>
public static class NetworkProxy
{
    /// <summary>
    /// CGMobileCopyTeamReq.reqType: ask to enter (or to be matched for) a copy, or cancel that.
    /// </summary>
    public const int COPY_TEAM_REQ_ENTER = 0;
    public const int COPY_TEAM_REQ_CANCEL = 1;

    /// <summary>
    /// One pending reply wait recorded by SafeSendMsg. It is removed either by OnReceiveMsg when a
    /// message with command m_rstMsgID arrives, or by Update once m_deadline passes.
    /// </summary>
    class WaitingMsg
    {
        public uint m_rstMsgID;
        /// <summary>
        /// Absolute time on Time.realtimeSinceStartup, which Time.timeScale does not slow or pause,
        /// so a paused game still times out.
        /// </summary>
        public float m_deadline;
        /// <summary>
        /// True when SafeSendMsg showed the loading screen, so a timeout must hide it again.
        /// </summary>
        public bool m_showLoading;
        public Action<uint> m_onTimeout;
    }

    /// <summary>
    /// Shared by SafeSendMsg, OnReceiveMsg, Update and Reset. Every access locks the list itself,
    /// so sends and receives on another thread do not corrupt it.
    /// </summary>
    static List<WaitingMsg> ms_waitingMsgs = new List<WaitingMsg>();
    /// <summary>
    /// Messages whose send returned false while resendOnFail was set. They stay here until
    /// ResendFailedMsg or Reset empties the list.
    /// </summary>
    static List<MsgBase> ms_failedMsgs = new List<MsgBase>();

    #region send
    /// <summary>
    /// Sends without blocking the screens.
    /// </summary>
    public static void SendMsg(MsgBase msg)
    {
        // A call with only a message binds to this overload, not the one with optional flags, so
        // it never blocks. Calls such as SendMsg(req, false) reach the other overload and show the
        // loading screen.
        SendMsg(msg, true, false);
    }

    /// <summary>
    /// Unless isNonBlock, the loading screen blocks the screens until the next reply hides it
    /// (MsgHandlers); resendOnFail keeps a message that could not be sent for ResendFailedMsg after
    /// a reconnect.
    /// </summary>
    public static void SendMsg(MsgBase msg, bool isNonBlock = false, bool resendOnFail = false)
    {
        // The loading screen is shown before the send is tried, so it is up even when the send
        // fails.
        if (!isNonBlock)
            ComponentSingleton<UILoadingUI>.Ins.Show();

        bool sent = MComm.CommIns.SendMsg(msg);
        // A failed send without resendOnFail is dropped, and nothing reports it to the caller.
        if (!sent && resendOnFail)
        {
            lock (ms_failedMsgs)
                ms_failedMsgs.Add(msg);
        }
    }

    /// <summary>
    /// Sends (blocking unless isNonBlock) and waits for the reply whose command is rstMsgID; if
    /// none comes within timeout seconds, onTimeout gets rstMsgID.
    /// </summary>
    public static void SafeSendMsg(MsgBase msg, bool isNonBlock, uint rstMsgID, float timeout = 10f, Action<uint> onTimeout = null)
    {
        // The wait is recorded before the message goes out, so a reply that arrives at once still
        // finds and clears it. Example: timeout 3 at realtime 100.0 gives deadline 103.0.
        WaitingMsg waiting = new WaitingMsg();
        waiting.m_rstMsgID = rstMsgID;
        waiting.m_deadline = Time.realtimeSinceStartup + timeout;
        waiting.m_showLoading = !isNonBlock;
        waiting.m_onTimeout = onTimeout;
        lock (ms_waitingMsgs)
            ms_waitingMsgs.Add(waiting);
        // resendOnFail is false, so a failed send is not queued; only the wait's timeout will
        // report it.
        SendMsg(msg, isNonBlock, false);
    }

    /// <summary>
    /// Every received message passes here (MsgHandlers.HandleMsg): it ends the waits for it.
    /// </summary>
    public static void OnReceiveMsg(ushort msgCmd)
    {
        // Clears every wait for this command at once, so two SafeSendMsg calls expecting the same
        // reply both end on one reply. The ushort command is widened to compare with the uint id.
        lock (ms_waitingMsgs)
            ms_waitingMsgs.RemoveAll(w => w.m_rstMsgID == msgCmd);
    }

    /// <summary>
    /// Each frame: times out the waits whose reply did not come, and runs the simulated server.
    /// </summary>
    public static void Update()
    {
        // Stays null on frames where nothing expires, so the common case allocates nothing.
        List<WaitingMsg> expired = null;
        lock (ms_waitingMsgs)
        {
            float now = Time.realtimeSinceStartup;
            // Walks backwards so RemoveAt does not shift the entries not yet visited.
            for (int i = ms_waitingMsgs.Count - 1; i >= 0; i--)
            {
                // The deadline must lie strictly ahead to survive. With deadline 103.0, an Update
                // at exactly 103.0 already expires the wait.
                if (ms_waitingMsgs[i].m_deadline > now)
                    continue;
                if (null == expired)
                    expired = new List<WaitingMsg>();
                expired.Add(ms_waitingMsgs[i]);
                ms_waitingMsgs.RemoveAt(i);
            }
        }
        // The handlers run after the loop and outside the lock. An onTimeout that calls
        // SafeSendMsg again therefore adds to the live list, not to the one being walked.
        if (null != expired)
        {
            foreach (WaitingMsg w in expired)
            {
                if (Logger.ms_bEnabled)
                    Logger.LogWarning("NetworkProxy, no reply " + w.m_rstMsgID + " in time");
                // Only waits that showed the loading screen hide it, so non-blocking waits leave
                // the screen as other sends left it.
                if (w.m_showLoading)
                    ComponentSingleton<UILoadingUI>.Ins.Hide(false);
                if (null != w.m_onTimeout)
                    w.m_onTimeout(w.m_rstMsgID);
            }
        }

        // Without this call the simulated server would never advance while MComm uses it.
        if (MComm.CommIns.UseSimServer)
            SimServer.Instance().Update();
    }

    /// <summary>
    /// After a reconnect: sends again what could not be sent.
    /// </summary>
    public static void ResendFailedMsg()
    {
        // The list is copied and cleared under the lock, then sent outside it. A message that
        // fails again is re-queued by SendMsg for the next reconnect instead of being picked up by
        // this same loop.
        List<MsgBase> toSend;
        lock (ms_failedMsgs)
        {
            toSend = new List<MsgBase>(ms_failedMsgs);
            ms_failedMsgs.Clear();
        }
        foreach (MsgBase msg in toSend)
        {
            // Each queued message is readied for a second send before it goes out again,
            // non-blocking and with resendOnFail set.
            msg.PrepareForResend();
            SendMsg(msg, true, true);
        }
    }

    /// <summary>
    /// Drops pending waits and failed sends without running any onTimeout and without hiding a
    /// loading screen shown for them.
    /// </summary>
    public static void Reset()
    {
        lock (ms_waitingMsgs)
            ms_waitingMsgs.Clear();
        lock (ms_failedMsgs)
            ms_failedMsgs.Clear();
    }

    /// <summary>
    /// Fills in the login message what the client knows of its device and network.
    /// </summary>
    public static void AddAccountNetworkStatus(CGAccount account)
    {
        // Local-area reachability is reported as "WIFI" and carrier data as "MOBILE". Anything
        // else, including no connection, is reported as "NONE".
        switch (Application.internetReachability)
        {
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                account.network = "WIFI";
                break;
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                account.network = "MOBILE";
                break;
            default:
                account.network = "NONE";
                break;
        }
        account.systemHardware = SystemInfo.deviceModel;
    }

    /// <summary>
    /// A name's hash as ECliCustomMsgType.SYNC_REMOVE_GAMEOBJECT carries it (FNV-1a of its chars).
    /// </summary>
    public static uint NameHash(string name)
    {
        // Null and empty names both give 0, which receivers of SYNC_REMOVE_GAMEOBJECT read as no
        // name.
        if (string.IsNullOrEmpty(name))
            return 0;
        // 2166136261 and 16777619 are the standard 32-bit FNV offset basis and prime. Each UTF-16
        // char is XORed in, then multiplied, with uint arithmetic wrapping modulo 2^32.
        uint hash = 2166136261;
        foreach (char c in name)
        {
            hash ^= c;
            hash *= 16777619;
        }
        return hash;
    }

    /// <summary>
    /// Positions travel as hundredths in ints, and the (int) cast truncates toward zero. Example:
    /// (1.25, -0.5, 2) becomes (125, -50, 200), and -0.567 becomes -56, not -57.
    /// </summary>
    static PosInMsg_CSharp ToPos(Vector3 v)
    {
        PosInMsg_CSharp pos = new PosInMsg_CSharp();
        pos.intX = (int)(v.x * 100);
        pos.intY = (int)(v.y * 100);
        pos.intZ = (int)(v.z * 100);
        return pos;
    }

    /// <summary>
    /// Shared builder for custom messages that need only the four uint args. Its positions stay at
    /// their defaults, and it sends without blocking.
    /// </summary>
    static void SendCustomMsg(ECliCustomMsgType type, uint arg1, uint arg2, uint arg3, uint arg4)
    {
        CGMobileIncopyCustomMsg msg = new CGMobileIncopyCustomMsg();
        msg.cliMsgType = (uint)type;
        msg.customArg1 = arg1;
        msg.customArg2 = arg2;
        msg.customArg3 = arg3;
        msg.customArg4 = arg4;
        SendMsg(msg);
    }
    #endregion

    #region account and role
    public static void SendRegisterAccount()
    {
        // Calls MComm directly, so no loading screen is shown and a failed send is never queued
        // for resend.
        MComm.CommIns.SendMsg(new CGRegisterAccountReq(), true);
    }

    /// <summary>
    /// Passwords go as MsgHead.hash_passwd of account and password, as the login keeps them.
    /// </summary>
    public static void SendAlterAccountReq(bool alterPasswd, string oldAccount, string oldPasswd, string newAccount, string newPasswd)
    {
        CGAlterAccountReq req = new CGAlterAccountReq();
        req.alterPasswd = alterPasswd;
        req.oldAccount = oldAccount;
        // Each password is hashed together with its own account name, so the old pair and the new
        // pair are hashed separately and the plain passwords are not set on the request.
        MsgHead.hash_passwd(oldAccount, oldPasswd, ref req.oldPasswd);
        req.newAccount = newAccount;
        MsgHead.hash_passwd(newAccount, newPasswd, ref req.newPasswd);
        MComm.CommIns.SendMsg(req, true);
    }

    /// <summary>
    /// Always to the real server, also from the newbie level that runs on the simulated one.
    /// </summary>
    public static void SendCreateRole(string roleName, E_JOB_TYPE job)
    {
        CGCreateRole req = new CGCreateRole();
        // The account name comes from MyPlayerInfo, so the login must have stored it before this
        // is called.
        req.accountName = MyPlayerInfo.Instance().Account;
        req.createRoleName = roleName;
        req.createJob = (int)job;
        MComm.CommIns.SendMsg(req, true);
    }

    public static void SendSelectRole(ulong roleID)
    {
        CGSelectRole req = new CGSelectRole();
        req.roleID = roleID;
        // Blocking: the loading screen stays up until the reply handling hides it.
        SendMsg(req, false);
    }

    public static void SendReturnToRoleSelect()
    {
        SendMsg(new CGReturnToRoleSelect());
    }

    public static void SendQuitGame()
    {
        SendMsg(new CGQuitGame());
    }
    #endregion

    #region copy
    public static void SendEnterCopyRequest(uint copyTypeID, bool isSolo = false, bool isInviteStrongRobot = false, uint willingToUseStone = 0,
        bool isReconnEnterCopy = false, bool isInviteMode = false, bool isAcceptInvite = false, uint inviteCopyTeamID = 0,
        EMobileCopyDiffcult diffcult = EMobileCopyDiffcult.ECopyDiffcultNormal, int crystalGatherLine = 0)
    {
        CGMobileCopyTeamReq req = new CGMobileCopyTeamReq();
        // Only the enter path sets every field; the cancel request further down sets just the copy
        // type and invite mode.
        req.reqType = COPY_TEAM_REQ_ENTER;
        req.copyTypeID = copyTypeID;
        req.isSolo = isSolo;
        req.isInviteStrongRobot = isInviteStrongRobot;
        req.willingToUseStone = willingToUseStone;
        req.isReconnEnterCopy = isReconnEnterCopy;
        req.isInviteMode = isInviteMode;
        req.isAcceptInvite = isAcceptInvite;
        req.inviteCopyTeamID = inviteCopyTeamID;
        req.copyDiffcult = (int)diffcult;
        // The byte cast keeps only the low 8 bits, so a value above 255 wraps; for example 300 is
        // sent as 44.
        req.crystalGatherLine = (byte)crystalGatherLine;
        // Blocking, so the player cannot act on the screens while matching or entering is pending.
        SendMsg(req, false);
    }

    public static void SendCancelTeamRequest(uint copyTypeID, bool isInviteMode)
    {
        CGMobileCopyTeamReq req = new CGMobileCopyTeamReq();
        // The remaining fields keep their defaults, and the request does not block.
        req.reqType = COPY_TEAM_REQ_CANCEL;
        req.copyTypeID = copyTypeID;
        req.isInviteMode = isInviteMode;
        SendMsg(req);
    }

    public static void SendLeaveCopyRequest()
    {
        SendMsg(new CGMobileLeaveCopyReq());
    }

    public static void SendCopyLoadingComplete(bool isReconnect)
    {
        CGMobileCopyLoadingComplete req = new CGMobileCopyLoadingComplete();
        req.isReconnect = isReconnect;
        SendMsg(req);
    }

    public static void SendRegionEnd(int regionID)
    {
        CGMobileRegionEndReq req = new CGMobileRegionEndReq();
        // The ushort cast wraps ids above 65535; for example 70000 is sent as 4464.
        req.regionID = (ushort)regionID;
        SendMsg(req);
    }

    /// <summary>
    /// The end-of-copy report: the level's best hit, longest combo, kills, seconds taken and damage
    /// taken.
    /// </summary>
    public static void SendCopyFightEnd(int maxDamage, int maxHit, int killCount, uint timeElapsed, int hurtAccumulate)
    {
        CGSoloCopyFightReport report = new CGSoloCopyFightReport();
        // Each int is cast to uint, so a negative value wraps; for example -1 becomes 4294967295.
        report.maxDmgVal = (uint)maxDamage;
        report.maxContHitNum = (uint)maxHit;
        report.monsterKilled = (uint)killCount;
        report.beDmgedAmount = (uint)hurtAccumulate;
        if (Logger.ms_bEnabled)
            Logger.Log("SendCopyFightEnd, time " + timeElapsed);
        SendMsg(report);
    }

    public static void SendActorDie(Actor killer, Actor dead)
    {
        CGMobileObjectDie msg = new CGMobileObjectDie();
        // A null killer or dead actor is sent as id 0.
        msg.killerID = null == killer ? 0 : (uint)killer.ID;
        msg.deadID = null == dead ? 0 : (uint)dead.ID;
        SendMsg(msg);
    }

    public static void SendRebirthRequest(ERebirthType rebirthType)
    {
        CGMobilePlayerRebirth req = new CGMobilePlayerRebirth();
        req.rebirthType = (byte)rebirthType;
        // Blocking until the reply hides the loading screen.
        SendMsg(req, false);
    }

    public static void SendPropertyInfoReq(uint objID, uint propIndex)
    {
        CGPropertyInfo req = new CGPropertyInfo();
        req.objID = objID;
        req.propIndex = propIndex;
        SendMsg(req);
    }

    public static void SendUseBloodBottleReq(uint oriHp, uint oriMp)
    {
        CGUseBloodBottleReq req = new CGUseBloodBottleReq();
        req.oriHp = oriHp;
        SendMsg(req);
    }

    public static void SendUseBloodConditionReq()
    {
        SendMsg(new CGUseBloodConditionReq());
    }

    public static void SendIncopyMoneyExpGainReq(uint moneyNum, uint expNum)
    {
        CGIncopyMoneyExpGainReq req = new CGIncopyMoneyExpGainReq();
        req.moneyNum = moneyNum;
        req.expNum = expNum;
        SendMsg(req);
    }

    /// <summary>
    /// Experience a level script gives, reported as experience gained in the copy.
    /// </summary>
    public static void SendReqAddExp(int exp)
    {
        // Sends 0 money with the experience. A negative exp wraps in the uint cast.
        SendIncopyMoneyExpGainReq(0, (uint)exp);
    }

    public static void SendIncopyKillTaskMonsterReq(uint taskTypeID, uint monsterTypeID, uint monsterInsID)
    {
        CGIncopyKillTaskMonsterReq req = new CGIncopyKillTaskMonsterReq();
        req.taskTypeID = taskTypeID;
        req.monsterTypeID = monsterTypeID;
        req.monsterInsID = monsterInsID;
        SendMsg(req);
    }

    public static void SendSyncTeleport(uint actorID, Vector3 target)
    {
        // Built by hand rather than through SendCustomMsg because the target position travels in
        // tgtPos, which that helper does not fill.
        CGMobileIncopyCustomMsg msg = new CGMobileIncopyCustomMsg();
        msg.cliMsgType = (uint)ECliCustomMsgType.SYNC_TELEPORT;
        msg.customArg1 = actorID;
        // ToPos scales the target to hundredths, so receivers divide by 100 to get world units.
        msg.tgtPos = ToPos(target);
        SendMsg(msg);
    }

    public static void SendSyncSpawnMonster(int monsterCfgID, uint monsterID, Vector3 pos, Quaternion rot, int team, int region, int mark, bool spawnAnim)
    {
        CGMobileIncopyCustomMsg msg = new CGMobileIncopyCustomMsg();
        msg.cliMsgType = (uint)ECliCustomMsgType.SYNC_SPAWN_MONSTER;
        msg.customArg1 = (uint)monsterCfgID;
        msg.customArg2 = monsterID;
        msg.customArg3 = (uint)team;
        msg.customArg4 = (uint)mark;
        msg.srcPos = ToPos(pos);
        // tgtPos carries three packed values, not a position. Its X is the yaw in hundredths of a
        // degree: eulerAngles.y lies in [0, 360), so 90° is sent as 9000. Y is the spawn-animation
        // flag and Z is the region.
        msg.tgtPos.intX = (int)(rot.eulerAngles.y * 100);
        msg.tgtPos.intY = spawnAnim ? 1 : 0;
        msg.tgtPos.intZ = region;
        SendMsg(msg);
    }

    public static void SendSyncTriggerEvent(int triggerID, bool entered, bool disabled)
    {
        // The two flags are sent as 1 or 0 in args 2 and 3, and arg 4 is always 0.
        SendCustomMsg(ECliCustomMsgType.SYNC_TRIGGER_EVENT, (uint)triggerID, entered ? 1u : 0u, disabled ? 1u : 0u, 0);
    }

    public static void SendSyncRemoveGameObject(string name, uint mark)
    {
        // The name is sent only as its NameHash, so receivers must hash their own object names the
        // same way to match it.
        SendCustomMsg(ECliCustomMsgType.SYNC_REMOVE_GAMEOBJECT, mark, NameHash(name), 0, 0);
    }

    public static void SendMonsterFirstVisibled(uint monsterID)
    {
        SendCustomMsg(ECliCustomMsgType.MONSTER_FIRST_VISIBLE, monsterID, 0, 0, 0);
    }

    public static void SendSyncAutoSpawnedMonster()
    {
        SendCustomMsg(ECliCustomMsgType.SYNC_AUTO_SPAWNED_MONSTER, 0, 0, 0, 0);
    }

    public static void SendCGTaransToIllusion(Action<uint> onTimeout)
    {
        CGTransToIllusion req = new CGTransToIllusion();
        // The request time comes from GameInfo.GetNowTimeSpan, cast to uint.
        req.reqTime = (uint)GameInfo.GetNowTimeSpan();
        // Non-blocking, waiting up to 3 seconds for GC_TRANSTO_ILLUSION. If that reply does not
        // come, onTimeout receives that command id from Update.
        SafeSendMsg(req, true, MsgType.GC_TRANSTO_ILLUSION, 3f, onTimeout);
    }

    public static void SendCGTransInfoReq()
    {
        SendMsg(new CGTransInfoReq());
    }
    #endregion

    #region abyss, tower, pvp, boss
    public static void SendGetAbyssLevelReq()
    {
        SendMsg(new CGGetAbyssLevelReq());
    }

    public static void SendRefreshAbyssLevelReq(bool first, uint[] newLevelID)
    {
        CGRefreshAbyssLevelReq req = new CGRefreshAbyssLevelReq();
        req.first = first;
        // Copies only as many ids as both arrays hold. Extra ids are dropped, and a shorter input
        // leaves the rest of the request's array as it was. A null array copies nothing.
        if (null != newLevelID)
            Array.Copy(newLevelID, req.newLevelID, Math.Min(newLevelID.Length, req.newLevelID.Length));
        SendMsg(req);
    }

    public static void SendEnterAbyssLevelReq(int levelIndex, bool addBuff)
    {
        CGEnterAbyssLevelReq req = new CGEnterAbyssLevelReq();
        req.levelIndex = (uint)levelIndex;
        req.addBuff = addBuff;
        SendMsg(req, false);
    }

    public static void SendPassAbyssLevelReq(uint levelIndex, bool isSuccess, uint fightNum, bool sweep)
    {
        CGPassAbyssLevelReq req = new CGPassAbyssLevelReq();
        req.levelIndex = levelIndex;
        req.isSuccess = isSuccess;
        req.fightNum = fightNum;
        req.sweep = sweep;
        SendMsg(req);
    }

    public static void SendGetAbyssLevelRewardReq(uint levelIndex)
    {
        CGGetAbyssLevelRewardReq req = new CGGetAbyssLevelRewardReq();
        req.levelIndex = levelIndex;
        SendMsg(req);
    }

    public static void SendGetTowerInfoReq()
    {
        SendMsg(new CGGetTowerInfoReq());
    }

    public static void SendCompleteFloorReq(uint floor)
    {
        CGCompleteFloorReq req = new CGCompleteFloorReq();
        req.completeFloor = floor;
        SendMsg(req);
    }

    public static void SendReqTowerBattlePVE(uint floor)
    {
        CGChallengeTowerReq req = new CGChallengeTowerReq();
        req.completeFloor = floor;
        // The challenge is sent with opponent id 0 and only a floor, and it blocks.
        req.opponentID = 0;
        SendMsg(req, false);
    }

    public static void SendPVPInfoReq()
    {
        SendMsg(new CGMobilePvpInfoReq());
    }

    public static void SendPVPRankListReq(int rankSection)
    {
        CGMobilePvpRankListReq req = new CGMobilePvpRankListReq();
        req.rankSection = rankSection;
        SendMsg(req);
    }

    public static void SendPVPGetPrizeReq(int rankSection, bool inGroup)
    {
        CGMobilePvpGetPrizeReq req = new CGMobilePvpGetPrizeReq();
        req.rankSection = rankSection;
        // Sent as 1 for in-group and 0 otherwise.
        req.crossGroupOrInGroup = inGroup ? 1 : 0;
        SendMsg(req);
    }

    /// <summary>
    /// Each request buys one in-group challenge, so number requests are sent.
    /// </summary>
    public static void SendPVPBuyChallengeNumber(int number)
    {
        // Each iteration sends its own non-blocking request, so five challenges mean five
        // messages; zero or a negative number sends nothing.
        for (int i = 0; i < number; i++)
        {
            CGAddPvpChallengeNum req = new CGAddPvpChallengeNum();
            req.ingroupOrCross = true;
            SendMsg(req);
        }
    }

    public static void SendWorldBossListReq()
    {
        SendMsg(new CG_Mobile_GetWorldBossListReq());
    }

    public static void SendWorldBossBuyBuffReq(bool useGoldCoin)
    {
        CG_Mobile_BossBuyBuffReq req = new CG_Mobile_BossBuyBuffReq();
        // The bool travels as int 1 or 0.
        req.useGoldCoin = useGoldCoin ? 1 : 0;
        SendMsg(req);
    }

    public static void SendDevilSquareInfoReq()
    {
        SendMsg(new CGMobileGetDevilSquareInfoReq());
    }

    public static void SendDevilSquareBuyTimesReq()
    {
        SendMsg(new CGMobileDevilSquareBuyTimesReq());
    }

    public static void SendDevilSquareFightReq()
    {
        // Blocking, as are the other fight and enter requests in this region.
        SendMsg(new CGMobileDevilSquareFightReq(), false);
    }

    public static void SendGetBloodyCastleInfoReq()
    {
        SendMsg(new CGGetBloodyCastleInfoReq());
    }

    public static void SendSoloEnterBloodyCastleReq()
    {
        SendMsg(new CGSoloEnterBloodyCastleReq(), false);
    }

    public static void SendCGGoldenHallInfoReq()
    {
        SendMsg(new CGGoldenHallInfoReq());
    }

    public static void SendGoldenHallThunderInfoReq()
    {
        SendMsg(new CGGoldenHallThunderInfoReq());
    }

    public static void SendGoldenHallUseThunderReq()
    {
        SendMsg(new CGGoldenHallUseThunderReq());
    }

    public static void SendGatherCrystalReq(uint crystalInsID, Vector3 playerPos)
    {
        CGCrystalGatherOpReq req = new CGCrystalGatherOpReq();
        req.crystalInsID = crystalInsID;
        // The player's position is sent in hundredths, truncated by ToPos.
        req.playerPos = ToPos(playerPos);
        SendMsg(req);
    }

    public static void SendSwitchCrystalPVPMode(ECrystalGatherMode mode)
    {
        CGCrystalGatherSwitchMode req = new CGCrystalGatherSwitchMode();
        req.gatherMode = (int)mode;
        SendMsg(req);
    }

    public static void SendGetSacredRunisOpenReq()
    {
        SendMsg(new CGCrossBattleStatusReq());
    }

    public static void SendGatherHaildomReq(int opType, uint itemID)
    {
        // The single-argument form sends 0 as the second operation argument.
        SendGatherHaildomReq(opType, itemID, 0);
    }

    public static void SendGatherHaildomReq(int opType, uint opArg, uint opArg2)
    {
        CGCrossBattlePlayerOpReq req = new CGCrossBattlePlayerOpReq();
        req.opType = opType;
        req.opArg = opArg;
        req.opArg2 = opArg2;
        SendMsg(req);
    }

    public static void SendEscortUseInvincibleReq()
    {
        SendMsg(new CGEscortUseInvincibleReq());
    }

    public static void SendGetCanBePlunderListReq()
    {
        SendMsg(new CGGetCanBePlunderListReq());
    }
    #endregion

    #region union
    public static void SendUnionBossInfoReq(uint selfUnionID)
    {
        CGMobileUnionBossInfoReq req = new CGMobileUnionBossInfoReq();
        req.selfUnionID = selfUnionID;
        SendMsg(req);
    }

    public static void SendUnionBossFightingReq(uint bossIndex, uint useUnionMoney)
    {
        CGMobileUnionBossFightingReq req = new CGMobileUnionBossFightingReq();
        req.bossIndex = bossIndex;
        req.useUnionMoney = useUnionMoney;
        // Blocking until the reply hides the loading screen.
        SendMsg(req, false);
    }

    public static void SendUnionGetManorInfoReq()
    {
        SendMsg(new CGMobileUnionGetManorInfoReq());
    }

    public static void SendUnionBidReq(int manorId, int bidUnionMoney)
    {
        CGMobileUnionBidReq req = new CGMobileUnionBidReq();
        // These manor requests send the id as uint, while the fight-info and reward requests below
        // cast it to byte, keeping only its low 8 bits.
        req.manorId = (uint)manorId;
        req.bidUnionMoney = (uint)bidUnionMoney;
        SendMsg(req);
    }

    public static void SendUnionGetBidListReq(int manorId)
    {
        CGMobileUnionGetBidListReq req = new CGMobileUnionGetBidListReq();
        req.manorId = (uint)manorId;
        req.pageIndex = 0;
        SendMsg(req);
    }

    public static void SendUnionGetFightInfoReq(int manorId)
    {
        CGMobileUnionGetFightInfoReq req = new CGMobileUnionGetFightInfoReq();
        req.manorId = (byte)manorId;
        SendMsg(req);
    }

    public static void SendRequestGetManorAward(int manorId)
    {
        CGMobileUnionFightPickRewardReq req = new CGMobileUnionFightPickRewardReq();
        req.manorId = (byte)manorId;
        SendMsg(req);
    }

    public static void SendFindUnionNameReq(uint unionID)
    {
        CGFindUnionNameByUnionIDReq req = new CGFindUnionNameByUnionIDReq();
        // Only the first slot of the id list is filled; the other slots keep their defaults.
        req.unionIDList[0] = unionID;
        SendMsg(req);
    }

    public static void SendCGMobileUnionRankListReq()
    {
        SendMsg(new CGMobileUnionRankListReq());
    }
    #endregion

    #region ranks and friends
    public static void SendFightingRankListReq()
    {
        SendMsg(new CGMobileFightingRankListReq());
    }

    public static void SendFightingSelfRankReq()
    {
        SendMsg(new CGMobileFightingSelfRankReq());
    }

    public static void SendFightingTargetInfoReq(uint roleRank)
    {
        CGMobileFightingTargetInfoReq req = new CGMobileFightingTargetInfoReq();
        req.roleRank = roleRank;
        SendMsg(req);
    }

    public static void SendCGMobileLevelRankListReq()
    {
        SendMsg(new CGMobileLevelRankListReq());
    }

    public static void SendCGMobileLevelRankListTargetInfoReq(uint roleRank)
    {
        CGMobileLevelRankListTargetInfoReq req = new CGMobileLevelRankListTargetInfoReq();
        req.roleRank = roleRank;
        SendMsg(req);
    }

    public static void SendCGMobileNewRankListReq(NewRankListType type)
    {
        CGMobileNewRankListReq req = new CGMobileNewRankListReq();
        req.rankListType = (int)type;
        // Always asks for the first page.
        req.pageIndex = 0;
        SendMsg(req);
    }

    public static void SendCGGetFriendListReq()
    {
        SendMsg(new CGGetFriendListReq());
    }

    public static void SendCGGetFriendDetailInfoReq(ulong targetId)
    {
        CGGetFriendDetailInfoReq req = new CGGetFriendDetailInfoReq();
        req.targetId = targetId;
        SendMsg(req);
    }

    public static void SendCGAddFriendReq(ulong targetId)
    {
        CGAddFriendReq req = new CGAddFriendReq();
        req.targetId = targetId;
        SendMsg(req);
    }

    public static void SendCGAgreeFriendReq(ulong targetId, bool isAgree)
    {
        CGAgreeFriendReq req = new CGAgreeFriendReq();
        req.targetId = targetId;
        req.isagree = isAgree;
        SendMsg(req);
    }

    public static void SendCGDelFriendReq(ulong targetId)
    {
        CGDelFriendReq req = new CGDelFriendReq();
        req.targetId = targetId;
        SendMsg(req);
    }

    public static void SendCGRankCenterSendHeartReq(string openID, ulong playerUID)
    {
        CGRankCenterSendHeartReq req = new CGRankCenterSendHeartReq();
        req.openID = openID;
        req.playerUID = playerUID;
        SendMsg(req);
    }

    public static void SendCGRankCenterRecvHeartReq(string openID, ulong playerUID)
    {
        CGRankCenterRecvHeartReq req = new CGRankCenterRecvHeartReq();
        req.openID = openID;
        req.playerUID = playerUID;
        SendMsg(req);
    }

    public static void SendCGQueryRoleVipLvReq(ulong[] roleUIDs)
    {
        CGQueryRoleVipLvReq req = new CGQueryRoleVipLvReq();
        if (null != roleUIDs)
            Array.Copy(roleUIDs, req.roleUIDs, Math.Min(roleUIDs.Length, req.roleUIDs.Length));
        SendMsg(req);
    }
    #endregion

    #region activities and rewards
    public static void SendSignDailySysInfoReq()
    {
        SendMsg(new CGGetSignDailySysInfoReq());
    }

    public static void SendGetRewardToReachLevelInfo()
    {
        SendMsg(new CGGetRewardToReachLevelInfo());
    }

    public static void SendQueryGlobalEventReq()
    {
        SendMsg(new CGMobileQueryGlobalEventReq());
    }

    public static void SendCGOperateOtherActionReq()
    {
        SendMsg(new CGOperateOtherActionReq());
    }

    public static void SendCGGetLoginSevenGiftStatusReq()
    {
        SendMsg(new CGGetLoginSevenGiftStatusReq());
    }

    public static void SendCGGetLoginSevenGiftReq(uint configID)
    {
        CGGetLoginSevenGiftReq req = new CGGetLoginSevenGiftReq();
        req.ID_Config = configID;
        SendMsg(req);
    }

    public static void SendMobileGetSupplicationReq()
    {
        SendMsg(new CGMobileGetSupplicationReq());
    }

    public static void SendGoldenHandReq(bool init, uint useNum, bool isFree)
    {
        CGUseGoldenHandReq req = new CGUseGoldenHandReq();
        req.init = init;
        req.useNum = useNum;
        req.isFree = isFree;
        SendMsg(req);
    }

    public static void SendScoopMineSysReq()
    {
        SendMsg(new CGScoopMineSysReq());
    }

    public static void SendStartScoopMineReq()
    {
        SendMsg(new CGStartScoopMineReq());
    }

    public static void SendGetMineRewarReq(bool getGeneralReward, bool consumeCrystal)
    {
        CGGetMineRewardReq req = new CGGetMineRewardReq();
        req.getGeneralReward = getGeneralReward;
        req.consumeCrystal = consumeCrystal;
        SendMsg(req);
    }

    public static void SendCGUseScoopMineBuffReq()
    {
        SendMsg(new CGUseScoopMineBuffReq());
    }

    public static void sendGetBranchTaskReq()
    {
        SendMsg(new CGGetBranchTaskReq());
    }

    public static void sendOnPickBranchTaskRewardReq(int taskType)
    {
        CGPickBranchTaskRewardReq req = new CGPickBranchTaskRewardReq();
        req.btType = taskType;
        SendMsg(req);
    }

    public static void sendOnOpenValueableBoxInfoReq()
    {
        SendMsg(new CGOpenValueableBoxInfoReq());
    }

    public static void sendOnOpenValueableBoxReq(int paper, bool oneTime)
    {
        CGOpenValueableBoxReq req = new CGOpenValueableBoxReq();
        // The byte cast keeps only the low 8 bits of paper.
        req.paper = (byte)paper;
        req.oneTime = oneTime;
        SendMsg(req);
    }

    public static void sendOnOpenValueableBoxBroadcastReq()
    {
        SendMsg(new CGOpenValueableBoxBroadcastReq());
    }

    public static void CarnivalGetTaskListReq()
    {
        SendMsg(new CGCarnivalGetTaskListReq());
    }

    public static void GetRechargePointExchangeItemReq(byte index, uint usePoint, uint itemID)
    {
        CGRechargePointExchangeItemReq req = new CGRechargePointExchangeItemReq();
        req.index = index;
        req.usePoint = usePoint;
        req.itemID = itemID;
        SendMsg(req);
    }

    public static void SendCGRefreshBalanceReq(string orderID, uint cardID, uint cardType, string paymentType)
    {
        CGRefreshBalanceReq req = new CGRefreshBalanceReq();
        req.orderID = orderID;
        req.cardID = cardID;
        req.cardType = cardType;
        req.paymentType = paymentType;
        // Blocking, and the only request here sent with resendOnFail. If its send fails it is
        // queued and goes out again from ResendFailedMsg after a reconnect.
        SendMsg(req, false, true);
    }

    public static void Send5StarReq()
    {
        SendMsg(new CGMobile5StarReq());
    }

    public static void SendChat(string content)
    {
        CGChat chat = new CGChat();
        // Always world chat with no addition. The sender name and role id come from MyPlayerInfo,
        // and the send time comes from GameInfo.GetNowTimeSpan.
        chat.chatType = (int)EChatTypeMobile.E_WORLD_CHAT;
        chat.srcName = MyPlayerInfo.Instance().Name;
        chat.srcRoleUID = MyPlayerInfo.Instance().RoleID;
        chat.chatCont = content;
        chat.chatAdditionType = (int)EChatAdditionTypeMobile.E_ADDITION_NONE;
        chat.sendTime = (ulong)GameInfo.GetNowTimeSpan();
        SendMsg(chat);
    }
    #endregion

    #region wing, artifact, items, golden hall shop
    public static void SendCGStartWingCountDownReq()
    {
        SendMsg(new CGStartWingCountDownReq());
    }

    public static void SendCGMobileGetArtifactInfoReq()
    {
        SendMsg(new CGMobileGetArtifactInfoReq());
    }

    public static void SendCGMobileArtifactUpReq()
    {
        SendMsg(new CGMobileArtifactUpReq());
    }

    public static void SendCGMobileArtifactRankUpReq()
    {
        SendMsg(new CGMobileArtifactRankUpReq());
    }

    public static void SendCGMobileArtifactSignetAddExpReq(int signetType, uint exp)
    {
        CGMobileArtifactSignetAddExpReq req = new CGMobileArtifactSignetAddExpReq();
        req.signetType = signetType;
        req.exp = exp;
        SendMsg(req);
    }

    public static void SendCGMobileArtifactSignetEquipElementReq(uint elementPos, uint elementID, int signetType, bool isUnEquip)
    {
        CGMobileArtifactSignetEquipElementReq req = new CGMobileArtifactSignetEquipElementReq();
        // Position and element id are narrowed to ushort, so values above 65535 wrap.
        req.elementPos = (ushort)elementPos;
        req.elementID = (ushort)elementID;
        req.signetType = signetType;
        req.isUnEquip = isUnEquip;
        SendMsg(req);
    }

    public static void SendCGMobileArtifactSignetCompoundReq(uint elementID1, uint elementID2, uint elementID3)
    {
        CGMobileArtifactSignetCompoundReq req = new CGMobileArtifactSignetCompoundReq();
        // The three element ids are narrowed to ushort like the equip request's.
        req.elementID1 = (ushort)elementID1;
        req.elementID2 = (ushort)elementID2;
        req.elementID3 = (ushort)elementID3;
        SendMsg(req);
    }

    public static void SendCGMobileElemenBagReq()
    {
        SendMsg(new CGMobileElemenBagReq());
    }

    public static void SendCGItemCastReq(int region, int slot)
    {
        CGItemCastReq req = new CGItemCastReq();
        req.region = region;
        req.slot = (byte)slot;
        SendMsg(req);
    }

    public static void SendCGMobileRoleTitleListReq()
    {
        SendMsg(new CGMobileRoleTitleListReq());
    }

    public static void SendCGMobileGoldenHallBoxBaseInfoReq()
    {
        SendMsg(new CGMobileGoldenHallBoxBaseInfoReq());
    }

    public static void SendCGMobileDrawGoldenHallBoxReq(int boxType, int requestNum)
    {
        CGMobileDrawGoldenHallBoxReq req = new CGMobileDrawGoldenHallBoxReq();
        req.boxType = boxType;
        // The byte cast keeps only the low 8 bits, so a request number above 255 wraps.
        req.requestNum = (byte)requestNum;
        SendMsg(req);
    }

    public static void SendCGMobileGetGoldTreeInfoReq()
    {
        SendMsg(new CGMobileGetGoldTreeInfoReq());
    }

    public static void SendCGMobileGoldTreeBuyReq(uint goldTreeID)
    {
        CGMobileGoldTreeBuyReq req = new CGMobileGoldTreeBuyReq();
        req.goldTreeID = goldTreeID;
        SendMsg(req);
    }

    public static void SendCGGetBlueBuyRedCrystalInfoReq()
    {
        SendMsg(new CGGetBlueBuyRedCrystalInfoReq());
    }

    public static void SendCGBlueBuyRedCrystalReq(uint attID)
    {
        CGBlueBuyRedCrystalReq req = new CGBlueBuyRedCrystalReq();
        req.attID = attID;
        SendMsg(req);
    }
    #endregion
}
