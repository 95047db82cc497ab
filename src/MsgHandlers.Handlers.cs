/*
 * Decodes raw server replies into their message types and hands the results to the game's event
 * singletons: GlobalEvent for most replies, and GamePlayEvent for copy fights, actor sync and
 * union boss spawns. Every handler has the same shape. It builds a message object, fills it with
 * FromByteArray from rcvBuf starting at bufOffset for msgLen bytes, then forwards chosen fields or
 * the whole message. A few handlers keep state of their own: GameInfo's Kicked flag and AI
 * controller fields, and the TManager store of buff lists keyed by object ID. Wire positions are
 * integers in hundredths and are scaled to Unity units before use.
 */
using System;
using UnityEngine;

/// <summary>
/// Handlers HandleMsg dispatches to: login, roles and connection, players and fight sync in
/// copies, astrology, pets, wings and guardians, the union. Each decodes its reply
/// and hands on what the receiver reads; a reply the game has no receiver for is decoded and logged.
/// </summary>
public partial class MsgHandlers
{
    #region Login, roles and connection

    /// <summary>
    /// Reads nothing from the buffer. The arrival of this message is itself the signal, so
    /// GlobalEvent is called with no arguments and rcvBuf, bufOffset and msgLen are ignored.
    /// </summary>
    private static void OnGCMobileErrorVersion(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GlobalEvent.Instance().MobileErrorVersion();
    }

    private static void OnGCInitCommRsa(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCInitCommRsa oMsg = new GCInitCommRsa();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // MComm takes the session key from this reply before dispatching (PreHandleMsg); a copy that
        // reaches here (from SimServer) only reports the versions.
        GlobalEvent.Instance().InitCommRsa(oMsg.commInfo, oMsg.srvVersion, oMsg.protoVersion);
    }

    /// <summary>
    /// Neither test message is decoded; only msgLen is logged. The string is built inside the
    /// ms_bEnabled check, so nothing is concatenated while logging is off.
    /// </summary>
    private static void OnTestMsg1(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnTestMsg1: received, length " + msgLen);
        }
    }

    /// <summary>
    /// Same as OnTestMsg1 under its own name, so the two are told apart in the log.
    /// </summary>
    private static void OnTestMsg2(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnTestMsg2: received, length " + msgLen);
        }
    }

    /// <summary>
    /// Passes the online result and the server's time zone in a single call, so the receiver gets
    /// both values from the same reply.
    /// </summary>
    private static void OnGCOnlineRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCOnlineRst oMsg = new GCOnlineRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().OnlineRst(oMsg.onlineRst, oMsg.timeZone);
    }

    /// <summary>
    /// The reply is fully decoded, yet only its type name reaches the log. No receiver is given the
    /// group info, so decoding here only checks that FromByteArray accepts the bytes.
    /// </summary>
    private static void OnGCServerGroupInfo(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCServerGroupInfo oMsg = new GCServerGroupInfo();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnGCServerGroupInfo: received " + oMsg.GetType().Name);
        }
    }

    /// <summary>
    /// roleNum is forwarded beside roleList exactly as decoded. The handler does not compare the
    /// count with the list, so any agreement between them is left to the server and the receiver.
    /// </summary>
    private static void OnGCRoleList(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCRoleList oMsg = new GCRoleList();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().RoleListRst(oMsg.roleNum, oMsg.roleList);
    }

    /// <summary>
    /// Forwards the job and name carried in the reply together with the new role ID and the result
    /// code, in that order, as CreateRoleRst expects.
    /// </summary>
    private static void OnGCCreateRoleRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCCreateRoleRst oMsg = new GCCreateRoleRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().CreateRoleRst(oMsg.createJob, oMsg.createRoleName, oMsg.roleID, oMsg.createRst);
    }

    /// <summary>
    /// Forwards the result with the role ID it concerns. No local role list is touched here; any
    /// removal is the receiver's job.
    /// </summary>
    private static void OnGCDelRoleRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCDelRoleRst oMsg = new GCDelRoleRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().DelRoleRst(oMsg.delRst, oMsg.roleID);
    }

    /// <summary>
    /// Result code first, then the role ID that was selected, the same order the delete reply uses.
    /// </summary>
    private static void OnGCSelectRoleRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCSelectRoleRst oMsg = new GCSelectRoleRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().RoleSelectRst(oMsg.selectRst, oMsg.roleID);
    }

    /// <summary>
    /// Keyed by roleUID, unlike the other role replies, which carry roleID. The equipment and wing
    /// type are passed as decoded.
    /// </summary>
    private static void OnGCRoleSelectEquips(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCRoleSelectEquips oMsg = new GCRoleSelectEquips();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().RoleSelectEquips(oMsg.roleUID, oMsg.playerEquips, oMsg.wingType);
    }

    /// <summary>
    /// mapID and playerPos go out as decoded. Unlike the player info and move replies below, this
    /// position is not multiplied by 0.01 here.
    /// </summary>
    private static void OnGCEnterMap(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCEnterMap oMsg = new GCEnterMap();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().EnterMap(oMsg.mapID, oMsg.playerPos);
    }

    /// <summary>
    /// Passes the role ID with its detail block, so the receiver can match the details to the role
    /// it asked about.
    /// </summary>
    private static void OnGCRoleDetailInfo(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCRoleDetailInfo oMsg = new GCRoleDetailInfo();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().RoleDetailInfoRcved(oMsg.roleID, oMsg.detailRoleInfo);
    }

    /// <summary>
    /// Decoded and logged by type name only; the time adjustment it carries is not applied by this
    /// handler.
    /// </summary>
    private static void OnGCTimeAdjust(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCTimeAdjust oMsg = new GCTimeAdjust();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnGCTimeAdjust: received " + oMsg.GetType().Name);
        }
    }

    /// <summary>
    /// Only playerID is forwarded to LoginSucceeded; this handler reads no other field of the
    /// reply.
    /// </summary>
    private static void OnGCMobileLoginRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileLoginRst oMsg = new GCMobileLoginRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().LoginSucceeded(oMsg.playerID);
    }

    /// <summary>
    /// Forwards reserved_data untouched; what it holds is left entirely to LoginAcquireActiveCode.
    /// </summary>
    private static void OnAcquireActiveCode_CMD(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileAcquireActiveCode oMsg = new GCMobileAcquireActiveCode();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().LoginAcquireActiveCode(oMsg.reserved_data);
    }

    /// <summary>
    /// Passes response_code as the only outcome of the activation check.
    /// </summary>
    private static void OnVerifyActiveCodeRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileVerifyActiveCodeRst oMsg = new GCMobileVerifyActiveCodeRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().LoginVerifyActiveCode(oMsg.response_code);
    }

    /// <summary>
    /// The whole decoded message goes on rather than chosen fields, so any field added to
    /// GCRegisterAccountRst reaches the receiver without changing this handler.
    /// </summary>
    private static void OnGCRegisterAccountRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCRegisterAccountRst oMsg = new GCRegisterAccountRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().RegisterAccountRst(oMsg);
    }

    /// <summary>
    /// Forwards whether the password was altered, along with the new account and new password from
    /// the reply.
    /// </summary>
    private static void OnGCAlterAccountRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCAlterAccountRst oMsg = new GCAlterAccountRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().AlterAccountRst(oMsg.alterPasswd, oMsg.newAccount, oMsg.newPasswd);
    }

    /// <summary>
    /// Not decoded; only the length the caller passed is logged.
    /// </summary>
    private static void OnGCUdpInfo(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnGCUdpInfo: received, length " + msgLen);
        }
    }

    /// <summary>
    /// Not decoded; only the length is logged.
    /// </summary>
    private static void OnClientSpaceRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnClientSpaceRst: received, length " + msgLen);
        }
    }

    /// <summary>
    /// Decoded and logged by type name; nothing here blocks or changes the login.
    /// </summary>
    private static void OnNoticeLockLogin(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileNoticeLockLogin oMsg = new GCMobileNoticeLockLogin();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnNoticeLockLogin: received " + oMsg.GetType().Name);
        }
    }

    /// <summary>
    /// Decoded and logged by type name; no feedback result is shown to the player.
    /// </summary>
    private static void OnSendFeedBackRst_CMD(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileSendFeedBackRst oMsg = new GCMobileSendFeedBackRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnSendFeedBackRst_CMD: received " + oMsg.GetType().Name);
        }
    }

    /// <summary>
    /// Splits a kick into two cases. A queue notice sends the player to the login queue and stops.
    /// A real kick sets Kicked, logs a warning and shows the error text for a non-zero code.
    /// </summary>
    private static void OnPlayerKicked(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCPlayerKicked oMsg = new GCPlayerKicked();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // "need queue" is what the simulated server sends (Cheat TryQueue); the real one sends the code.
        if (oMsg.errorCode == (int)KickErrorCode.KickNeedQueue || oMsg.kickReason == "need queue")
        {
            GlobalEvent.Instance().LoginQueue();
            return;
        }
        // A kicked player is not reconnected (Reconnector).
        GameInfo.Instance().Kicked = true;
        // The warning is logged for every real kick, including one with error code 0.
        if (Logger.ms_bEnabled)
        {
            Logger.LogWarning("OnPlayerKicked: " + oMsg.errorCode + " " + oMsg.kickReason);
        }
        // Error code 0 has no message to show. For example, errorCode 0 with kickReason "x" logs
        // "OnPlayerKicked: 0 x" and shows nothing.
        if (oMsg.errorCode != 0)
        {
            Helper.showOpMsg(oMsg.errorCode);
        }
    }

    /// <summary>
    /// Decoded and logged by type name only.
    /// </summary>
    private static void OnGCSecurityInfo(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCSecurityInfo oMsg = new GCSecurityInfo();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnGCSecurityInfo: received " + oMsg.GetType().Name);
        }
    }

    #endregion

    #region Players, copies and fight sync

    /// <summary>
    /// Turns the integer position into a Unity Vector3 and announces the player to GlobalEvent with
    /// config ID and yaw. yaw is passed on unscaled.
    /// </summary>
    private static void OnGCMobilePlayerInfo(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobilePlayerInfo oMsg = new GCMobilePlayerInfo();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Each axis is in hundredths. For example, intX 1250, intY -30 and intZ 7 become (12.5,
        // -0.3, 0.07).
        Vector3 pos = new Vector3(oMsg.pos.intX * 0.01f, oMsg.pos.intY * 0.01f, oMsg.pos.intZ * 0.01f);
        GlobalEvent.Instance().PlayerEnter(oMsg.playerID, oMsg.cfgID, pos, oMsg.yaw);
    }

    /// <summary>
    /// Forwards only the leaving player's ID.
    /// </summary>
    private static void OnGCMobilePlayerLeave(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobilePlayerLeave oMsg = new GCMobilePlayerLeave();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().PlayerLeave(oMsg.playerID);
    }

    /// <summary>
    /// Passes the player's current fight number as decoded.
    /// </summary>
    private static void OnGCUpdatePlayerFightNum(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCUpdatePlayerFightNum oMsg = new GCUpdatePlayerFightNum();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().UpdatePlayerFightNum(oMsg.curFightNum);
    }

    /// <summary>
    /// rstType is cast to ECopyTeamRstType with no range check, so an undefined number reaches the
    /// receiver as an unnamed enum value. The remaining team fields are passed as they are.
    /// </summary>
    private static void OnGCMobileCopyTeamRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileCopyTeamRst oMsg = new GCMobileCopyTeamRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().CopyTeamRst((ECopyTeamRstType)oMsg.rstType, oMsg.copyTypeID, oMsg.copyTeamID, oMsg.isInviteMode, oMsg.isAcceptInvite, oMsg.countdownOfCopyStart);
    }

    /// <summary>
    /// Forwards the copy type and team IDs with the change record, so the receiver can match the
    /// change to the team it shows.
    /// </summary>
    private static void OnCopyTeamInfoChg(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileCopyTeamInfoChg oMsg = new GCMobileCopyTeamInfoChg();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().CopyTeamInfoChg(oMsg.copyTypeID, oMsg.copyTeamID, oMsg.copyTeamInfoChg);
    }

    /// <summary>
    /// Forwards both the total time limit and the time left in the copy.
    /// </summary>
    private static void OnCopyFightTimeLimit(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileCopyCopyFightTimeLimit oMsg = new GCMobileCopyCopyFightTimeLimit();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().CopyFightTimeLimit(oMsg.timeLimit, oMsg.copyLeftTime);
    }

    /// <summary>
    /// The reply is decoded, but none of its fields are used; the timeout goes to GamePlayEvent
    /// with no arguments.
    /// </summary>
    private static void OnCopyFightTimeOut(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileCopyCopyFightTimeOut oMsg = new GCMobileCopyCopyFightTimeOut();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GamePlayEvent.Instance().CopyFightTimeOut();
    }

    /// <summary>
    /// Passes the player info together with the pet data and the pet's instance ID, so one call
    /// carries both owner and pet.
    /// </summary>
    private static void OnPlayerAppear(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCPlayerAppear oMsg = new GCPlayerAppear();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GamePlayEvent.Instance().PlayerAppear(oMsg.playerInfo, oMsg.petData, oMsg.petInstID);
    }

    /// <summary>
    /// The second argument is always true when the call comes from this handler.
    /// </summary>
    private static void OnPlayerDisappear(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCPlayerDisappear oMsg = new GCPlayerDisappear();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GamePlayEvent.Instance().PlayerDisappear(oMsg.playerID, true);
    }

    /// <summary>
    /// Uses the same hundredths-to-units scaling as OnGCMobilePlayerInfo. yaw and speed are passed
    /// unscaled.
    /// </summary>
    private static void OnGCMobileMoveInfo(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileMoveInfo oMsg = new GCMobileMoveInfo();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        Vector3 pos = new Vector3(oMsg.pos.intX * 0.01f, oMsg.pos.intY * 0.01f, oMsg.pos.intZ * 0.01f);
        GamePlayEvent.Instance().SyncPlayerMove(oMsg.playerID, pos, oMsg.yaw, oMsg.speed);
    }

    /// <summary>
    /// Decoded and logged by type name; no check result is sent back from here.
    /// </summary>
    private static void OnGCMobileCopyMoveInfoCheck(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileCopyMoveInfoCheckReq oMsg = new GCMobileCopyMoveInfoCheckReq();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnGCMobileCopyMoveInfoCheck: received " + oMsg.GetType().Name);
        }
    }

    /// <summary>
    /// The attack, skill and hurt messages below are not decoded, and only their length is logged.
    /// </summary>
    private static void OnGCMobileAttackInfo(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnGCMobileAttackInfo: received, length " + msgLen);
        }
    }

    /// <summary>
    /// Not decoded; logs the length only.
    /// </summary>
    private static void OnGCMobileUseSkill(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnGCMobileUseSkill: received, length " + msgLen);
        }
    }

    /// <summary>
    /// Not decoded; logs the length only.
    /// </summary>
    private static void OnGCMobileHurtInfo(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnGCMobileHurtInfo: received, length " + msgLen);
        }
    }

    /// <summary>
    /// Not decoded; logs the length only.
    /// </summary>
    private static void OnGCMobileHurtInfoArray(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnGCMobileHurtInfoArray: received, length " + msgLen);
        }
    }

    /// <summary>
    /// Records which player drives the copy's monsters, then tells the level.
    /// </summary>
    private static void OnGCMobileAICtrler(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileAICtrler oMsg = new GCMobileAICtrler();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The copy's monsters are run by the player the server names.
        GameInfo.Instance().AIControllerID = oMsg.ctrlerPlayerID;
        // True only when the named player is this client's own ID. Any other ID, zero included
        // unless the own ID is zero, gives false.
        GameInfo.Instance().AIController = oMsg.ctrlerPlayerID == MyPlayerInfo.Instance().ID;
        // With no level loaded, the change is recorded only in GameInfo.
        if (_Level.Instance() != null)
        {
            _Level.Instance().OnSetAIController(GameInfo.Instance().AIController);
        }
    }

    /// <summary>
    /// Decoded and logged by type name only.
    /// </summary>
    private static void OnCliNotifyEventRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileCliNotifyEventRst oMsg = new GCMobileCliNotifyEventRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnCliNotifyEventRst: received " + oMsg.GetType().Name);
        }
    }

    /// <summary>
    /// Forwards killer and defender as pairs of config ID and instance ID, so the receiver can find
    /// both actors and know their kinds.
    /// </summary>
    private static void OnCopyObjectDieResult(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileObjectDieRst oMsg = new GCMobileObjectDieRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GamePlayEvent.Instance().SyncActorDie(oMsg.killerCfgID, oMsg.killerInstID, oMsg.defenderCfgID, oMsg.defenderInstID);
    }

    /// <summary>
    /// Only the price is forwarded.
    /// </summary>
    private static void OnGCMobileUseBloodConditionRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCUseBloodConditionRes oMsg = new GCUseBloodConditionRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GamePlayEvent.Instance().UseBloodConditionRes(oMsg.price);
    }

    /// <summary>
    /// Passes whether the bottle worked and oriHp as decoded.
    /// </summary>
    private static void OnGCMobileUseBloodBottleRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCUseBloodBottleRes oMsg = new GCUseBloodBottleRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GamePlayEvent.Instance().UseBloodBottleRes(oMsg.isSuccess, oMsg.oriHp);
    }

    /// <summary>
    /// Forwards success and the region it applies to.
    /// </summary>
    private static void OnRegionEndRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileRegionEndRst oMsg = new GCMobileRegionEndRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GamePlayEvent.Instance().RegionEndRst(oMsg.isSucceed, oMsg.region);
    }

    /// <summary>
    /// The new-logic monster, skill and buff-start messages are not decoded, and only their length
    /// is logged.
    /// </summary>
    private static void OnNewLogicCopyMonsters(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnNewLogicCopyMonsters: received, length " + msgLen);
        }
    }

    /// <summary>
    /// Not decoded; logs the length only.
    /// </summary>
    private static void OnNewLogicSkillRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnNewLogicSkillRst: received, length " + msgLen);
        }
    }

    /// <summary>
    /// Not decoded; logs the length only.
    /// </summary>
    private static void OnNewLogicBuffStart(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnNewLogicBuffStart: received, length " + msgLen);
        }
    }

    /// <summary>
    /// Buff lists come keyed by objID and may arrive before or after the actor they belong to
    /// exists.
    /// </summary>
    private static void OnNewLogicObjBuffs(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCNewLogicObjBuffs oMsg = new GCNewLogicObjBuffs();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Kept for an actor created later (GamePolicyBase applies it); one already there syncs now.
        TManager<uint, GCNewLogicObjBuffs>.Instance().Add(oMsg.objID, oMsg);
        // If no actor is found, or the actor has no BuffHandler, the stored copy is the only
        // effect.
        Actor actor = ActorManager.Instance().FindActor(oMsg.objID);
        if (actor != null && actor.BuffHandler != null)
        {
            actor.BuffHandler.SyncBuffInfo(oMsg.objBuffs);
        }
    }

    /// <summary>
    /// Forwards the money, experience and monster counts dropped in this part of the copy.
    /// </summary>
    private static void OnCopyProcDropMoneyExp(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCCopyProcDropMoneyExp oMsg = new GCCopyProcDropMoneyExp();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GamePlayEvent.Instance().CopyProcDropMoneyExp(oMsg.moneyNum, oMsg.expNum, oMsg.monsterNum);
    }

    /// <summary>
    /// Decoded and logged by type name only.
    /// </summary>
    private static void OnSrvNotfy(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileSrvNotify oMsg = new GCMobileSrvNotify();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnSrvNotfy: received " + oMsg.GetType().Name);
        }
    }

    /// <summary>
    /// Only the acknowledgement matters; no field of the reply is forwarded.
    /// </summary>
    private static void OnPlayerSceneLoadedAck(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCPlayerSceneLoadedAck oMsg = new GCPlayerSceneLoadedAck();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().PlayerSceneLoadedAck();
    }

    /// <summary>
    /// Decoded and logged by type name only.
    /// </summary>
    private static void OnPlayerQteRewardList(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCPlayerQteRewardList oMsg = new GCPlayerQteRewardList();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnPlayerQteRewardList: received " + oMsg.GetType().Name);
        }
    }

    /// <summary>
    /// Not decoded; logs the length only.
    /// </summary>
    private static void OnPropertyInfo(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnPropertyInfo: received, length " + msgLen);
        }
    }

    /// <summary>
    /// The whole status reply goes to RefreshCopyLevelRes.
    /// </summary>
    private static void OnRefreshCopyLevelStatus(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCCopyLevelStatusRes oMsg = new GCCopyLevelStatusRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().RefreshCopyLevelRes(oMsg);
    }

    /// <summary>
    /// Forwards only whether adding a challenge succeeded.
    /// </summary>
    private static void OnAddCopyLevelChallengeRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCAddCopyChallnegeNumRes oMsg = new GCAddCopyChallnegeNumRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().AddCopyLevelRes(oMsg.isSuccess);
    }

    /// <summary>
    /// Not decoded; logs the length only.
    /// </summary>
    private static void OnObjHpMpRestore(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnObjHpMpRestore: received, length " + msgLen);
        }
    }

    /// <summary>
    /// Passes the full reply on, so the receiver reads the coffin hurt data itself.
    /// </summary>
    private static void OnBloodyCastleCoffinHurtInfoRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCBloodyCastleCoffinHurtInfoRst oMsg = new GCBloodyCastleCoffinHurtInfoRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().BloodyCastleCoffinHurtInfoRst(oMsg);
    }

    /// <summary>
    /// Decoded and logged by type name; no fight report is sent in answer from here.
    /// </summary>
    private static void OnGCMobileSoloCopyFightReportReq(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCSoloCopyFightReportReq oMsg = new GCSoloCopyFightReportReq();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnGCMobileSoloCopyFightReportReq: received " + oMsg.GetType().Name);
        }
    }

    #endregion

    #region Astrology

    /// <summary>
    /// Forwards the equipped astrology list as decoded.
    /// </summary>
    private static void OnGCGetEquipAstrology(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetEquipAstrology oMsg = new GCGetEquipAstrology();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().GetEquipAstrology(oMsg.equipAstrologyList);
    }

    /// <summary>
    /// Passes seven values in the order EnterAstrologySys declares them. The cache list and the got
    /// list are separate lists, followed by the floor, current item, decompose count and a
    /// first-time flag.
    /// </summary>
    private static void OnGCEnterAstrologySys(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCEnterAstrologySys oMsg = new GCEnterAstrologySys();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().EnterAstrologySys(oMsg.result, oMsg.cacheAstrologyList, oMsg.getAstrologyList, oMsg.curFloor, oMsg.curGetAstrology, oMsg.decNum, oMsg.toSixFloorFirst);
    }

    /// <summary>
    /// Forwards how many grids are in use and the grid limit, with the decompose count between
    /// them.
    /// </summary>
    private static void OnGCEnterMyGuardAstrology(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCEnterMyGuardAstrology oMsg = new GCEnterMyGuardAstrology();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().EnterMyGuardAstrology(oMsg.result, oMsg.alreadyEquipAstrologyGridNum, oMsg.decNum, oMsg.equipAstrologyLimitGridNum);
    }

    /// <summary>
    /// Passes both the floor moved from and the floor moved to, so the receiver sees the step and
    /// not only the result.
    /// </summary>
    private static void OnGCAddAstrologyFloor(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCAddAstrologyFloor oMsg = new GCAddAstrologyFloor();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().AddAstrologyFloor(oMsg.result, oMsg.curGetAstrology, oMsg.fromFloor, oMsg.toFloor, oMsg.curDecNum);
    }

    /// <summary>
    /// Forwards the astrology ID, how many grids the cache holds, and the current floor.
    /// </summary>
    private static void OnGCGetAstrologyCurFloor(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCGetAstrologyCurFloor oMsg = new GCGetAstrologyCurFloor();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().GetAstrologyCurFloor(oMsg.result, oMsg.astrologyID, oMsg.gridNumInCache, oMsg.curFloor);
    }

    /// <summary>
    /// Describes a move from the bag into the equip list.
    /// </summary>
    private static void OnGCEquipMyAstrology(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCEquipMyAstrology oMsg = new GCEquipMyAstrology();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // The first pair names the source bag item and grid, and the second pair the target equip
        // item and grid, as the field names stand.
        GlobalEvent.Instance().EquipMyAstrology(oMsg.result, oMsg.from_Astrology_Bag, oMsg.from_Grid_Bag, oMsg.to_Astrology_EquipList, oMsg.to_Grid_EuqipList);
    }

    /// <summary>
    /// Forwards the result with the decompose count that follows it.
    /// </summary>
    private static void OnGCDecMyAstrology(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCDecMyAstrology oMsg = new GCDecMyAstrology();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().DecMyAstrology(oMsg.result, oMsg.decNum);
    }

    /// <summary>
    /// Passes the result and the current decompose count.
    /// </summary>
    private static void OnGCUpgradeMyAstrology(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCUpgradeMyAstrology oMsg = new GCUpgradeMyAstrology();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().UpgradeMyAstrology(oMsg.result, oMsg.curDecNum);
    }

    /// <summary>
    /// On success, newLimit is the grid count the receiver should show.
    /// </summary>
    private static void OnGCAddEquipGridNumInAstrology(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCAddEquipGridNumInAstrology oMsg = new GCAddEquipGridNumInAstrology();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().AddEquipGridNumInAstrology(oMsg.result, oMsg.newLimit);
    }

    /// <summary>
    /// Only the result is forwarded.
    /// </summary>
    private static void OnGCFromCacheToBagInAstrology(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCFromCacheToBagInAstrology oMsg = new GCFromCacheToBagInAstrology();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().FromCacheToBagInAstrology(oMsg.result);
    }

    /// <summary>
    /// Forwards the result, count, floor and current item in the order AddAstrologyFloorVIPRes
    /// takes them.
    /// </summary>
    private static void OnGCAddAstrologyFloorVIPRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCAddAstrologyFloorVIPRes oMsg = new GCAddAstrologyFloorVIPRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().AddAstrologyFloorVIPRes(oMsg.result, oMsg.curDecNum, oMsg.curFloor, oMsg.curGetAstrology);
    }

    /// <summary>
    /// Not decoded; logs the length only.
    /// </summary>
    private static void OnGCAddAstrologyFragment(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnGCAddAstrologyFragment: received, length " + msgLen);
        }
    }

    /// <summary>
    /// Only the result is forwarded.
    /// </summary>
    private static void OnGCClearAstrologyBagRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCClearAstrologyBagRes oMsg = new GCClearAstrologyBagRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().ClearAstrologyBagRes(oMsg.result);
    }

    #endregion

    #region Pets

    /// <summary>
    /// Passes the pet info block as decoded.
    /// </summary>
    private static void OnGCMobilePetInfo(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobilePetInfo oMsg = new GCMobilePetInfo();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().PetInfo(oMsg.petInfo);
    }

    /// <summary>
    /// Forwards the die flag, the new pet's data and HP, its player pet ID and its owner's instance
    /// ID in one call.
    /// </summary>
    private static void OnGCMobilePetNewFightingNtf(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobilePetNewFightingNtf oMsg = new GCMobilePetNewFightingNtf();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().PetNewFighting(oMsg.petDieFlag, oMsg.newPetData, oMsg.petCurHp, oMsg.playerPetId, oMsg.petOwnerInsId);
    }

    /// <summary>
    /// operateType tells the receiver which base operation this result answers. The indexes and
    /// evolution level are passed beside it.
    /// </summary>
    private static void OnGCMobilePetBaseRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobilePetBaseRst oMsg = new GCMobilePetBaseRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().PetBaseRst(oMsg.operateType, oMsg.petIndex, oMsg.fightingIndex, oMsg.rst, oMsg.newEvolutionLevel);
    }

    /// <summary>
    /// Passes the new pet type, soul and experience after a level up, keyed by petIndex and
    /// soulType.
    /// </summary>
    private static void OnGCMobilePetLevelUpRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobilePetLevelupRst oMsg = new GCMobilePetLevelupRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().PetLevelUpRst(oMsg.petIndex, oMsg.soulType, oMsg.rst, oMsg.newPetType, oMsg.newSoul, oMsg.newExp);
    }

    /// <summary>
    /// Forwards the soul, its fragment count and its type.
    /// </summary>
    private static void OnGCMobilePetSoulChangeNTF(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobilePetSoulChangeNtf oMsg = new GCMobilePetSoulChangeNtf();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().PetSoulChangeNtf(oMsg.soul, oMsg.soulFragment, oMsg.soulType);
    }

    /// <summary>
    /// Forwards the result with the soul type.
    /// </summary>
    private static void OnGCMobilePetSoulCompositeRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobilePetSoulCompositeRst oMsg = new GCMobilePetSoulCompositeRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().PetSoulCompositeRst(oMsg.rst, oMsg.soulType);
    }

    /// <summary>
    /// leftDrawCount is forwarded so the receiver can show how many draws remain.
    /// </summary>
    private static void OnGCMobilePetSoulDrawRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobilePetSoulDrawRst oMsg = new GCMobilePetSoulDrawRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().PetSoulDrawRst(oMsg.rst, oMsg.soulType, oMsg.leftDrawCount);
    }

    /// <summary>
    /// Passes the matched role list along with the result and soul type.
    /// </summary>
    private static void OnGCMobilePetSoulPlunderMatchRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobilePetSoulPlunderMatchRst oMsg = new GCMobilePetSoulPlunderMatchRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().PetSoulPlunderMatchRst(oMsg.rst, oMsg.roleList, oMsg.soulType);
    }

    /// <summary>
    /// Forwards the chosen roleIndex, the remote player info, the plunder count and the robot's
    /// extra attributes with the result.
    /// </summary>
    private static void OnGCMobilePetSoulPlunderRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobilePetSoulPlunderRst oMsg = new GCMobilePetSoulPlunderRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().PetSoulPlunderRst(oMsg.rst, oMsg.roleIndex, oMsg.soulType, oMsg.remotePlayerInfo, oMsg.plunderCount, oMsg.robotExtraAttr);
    }

    /// <summary>
    /// Forwards the result with the soul type.
    /// </summary>
    private static void OnGCMobilePetSoulStartRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobilePetSoulStartRst oMsg = new GCMobilePetSoulStartRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().PetSoulStartRst(oMsg.rst, oMsg.soulType);
    }

    /// <summary>
    /// The whole decoded reply goes to PeSoultQuickRobRst.
    /// </summary>
    private static void OnGCMobilePetSoulQuickPlunderRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCPetSoulQuickPlunderRst oMsg = new GCPetSoulQuickPlunderRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().PeSoultQuickRobRst(oMsg);
    }

    /// <summary>
    /// pageIndex is cast to int for the receiver. isLastPage tells it whether more pages follow.
    /// </summary>
    private static void OnGCMobilePetRevegeList(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobilePetRevengeListRst oMsg = new GCMobilePetRevengeListRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().PetRevengeList((int)oMsg.pageIndex, oMsg.revengeList, oMsg.isLastPage);
    }

    /// <summary>
    /// revengeSeqId is cast to int. The fragment ID and count say what the revenge returned.
    /// </summary>
    private static void OnGCMobilePetRevegeRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobilePetRevengeRst oMsg = new GCMobilePetRevengeRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().PetRevengeRst(oMsg.revengeSucc, (int)oMsg.revengeSeqId, oMsg.soulFragmentId, oMsg.soulFragmentNum);
    }

    #endregion

    #region Wings and guardians

    /// <summary>
    /// Forwards the wing data and countdown together with the result.
    /// </summary>
    private static void OnGCMobileWingActiveateRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileWingActivateRst oMsg = new GCMobileWingActivateRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().ActiveWingRst(oMsg.rst, oMsg.wingData, oMsg.wingCountDown);
    }

    /// <summary>
    /// Forwards the result with the new on or off state.
    /// </summary>
    private static void OnGCMobileWingShowOnOffRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileWingShowOnOffRst oMsg = new GCMobileWingShowOnOffRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().ShowOnOffWingRst(oMsg.rst, oMsg.isOn);
    }

    /// <summary>
    /// Passes the cost and the soul returned for failures at the current level, with the fail count
    /// for that level.
    /// </summary>
    private static void OnGCMobileWingLevelUpRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileWingLevelUpRst oMsg = new GCMobileWingLevelUpRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().WingLevelUpRst(oMsg.rst, oMsg.wingType, oMsg.costSoul, oMsg.currentLevelFailReturnSoul, oMsg.currentLevelFailCount);
    }

    /// <summary>
    /// Forwards the wing info and its countdown.
    /// </summary>
    private static void OnGCMobileWingInfo(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileWingInfo oMsg = new GCMobileWingInfo();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().GetMobileWingInfo(oMsg.wingInfo, oMsg.countDown);
    }

    /// <summary>
    /// Forwards the result and whether auto resume is now on.
    /// </summary>
    private static void OnGC_MOBILE_GUARDIAN_AUTO_RESUME_ONOFF_RST(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileGuardianAutoResumeOnOffRst oMsg = new GCMobileGuardianAutoResumeOnOffRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().GuardianGuardianAutoResumeOnOffRst(oMsg.rst, oMsg.isOn);
    }

    /// <summary>
    /// Forwards the result with the guardian type that was selected.
    /// </summary>
    private static void OnGCMobileGuardianSelectRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileGuardianSelectRst oMsg = new GCMobileGuardianSelectRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().GuardianSelectRst(oMsg.rst, oMsg.selectGuardianType);
    }

    /// <summary>
    /// Passes the new time left, the guardian type, the auto resume flag and the special guardians
    /// list.
    /// </summary>
    private static void OnGCMobileGuardianResumeRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileGuardianResumeRst oMsg = new GCMobileGuardianResumeRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().GuardianResumeRst(oMsg.rst, oMsg.newLeftTime, oMsg.guardianType, oMsg.isAutoResume, oMsg.specialGuardians);
    }

    /// <summary>
    /// Forwards general guardian info and the special guardians list separately.
    /// </summary>
    private static void OnGCMobileGuardianInfo(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileGuardianInfo oMsg = new GCMobileGuardianInfo();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().GetMobileGuardianInfo(oMsg.guardianInfo, oMsg.specialGuardians);
    }

    #endregion

    #region Union

    /// <summary>
    /// Passes the list of union names found for the IDs asked about.
    /// </summary>
    private static void OnGCFindUnionNameByUnionIDRes(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCFindUnionNameByUnionIDRes oMsg = new GCFindUnionNameByUnionIDRes();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().FindUnionNameByUnionIDRes(oMsg.resultList);
    }

    /// <summary>
    /// Forwards the result with the created union's info.
    /// </summary>
    private static void OnGCMobileCreateUnionRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileCreateUnionRst oMsg = new GCMobileCreateUnionRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().CreateUnionRst(oMsg.unionCreateRst, oMsg.unionCreateInfo);
    }

    /// <summary>
    /// bidManorId travels with the union and member info, so one call sets all of the player's own
    /// union state.
    /// </summary>
    private static void OnGCMobileSelfUnionInfo(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileSelfUnionInfoRst oMsg = new GCMobileSelfUnionInfoRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().SelfUnionInfo(oMsg.selfUnionQryRst, oMsg.selfUnionInfo, oMsg.selfMemberInfo, oMsg.bidManorId);
    }

    /// <summary>
    /// startIndex and validEleNum say which slice of the member list this reply fills and how many
    /// entries in it are valid.
    /// </summary>
    private static void OnGCMobileUnionMemberList(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionMemberList oMsg = new GCMobileUnionMemberList();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().UnionMemberList(oMsg.startIndex, oMsg.unionMemberList, oMsg.validEleNum, oMsg.memberQryRst);
    }

    /// <summary>
    /// The whole extra-info reply goes on as decoded.
    /// </summary>
    private static void OnGCMobielUnionMemberListExtinfo(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionMemberListExtInfo oMsg = new GCMobileUnionMemberListExtInfo();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().UnionMemberListExtraInfo(oMsg);
    }

    /// <summary>
    /// Forwards a page of applications, with startIndex and validEleNum marking its place and size.
    /// </summary>
    private static void OnMobileUnionApplyListRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionApplyListRst oMsg = new GCMobileUnionApplyListRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().UnionApplyListRst(oMsg.applyListGetRst, oMsg.startIndex, oMsg.applyList, oMsg.validEleNum);
    }

    /// <summary>
    /// Forwards the result with the union that was applied to.
    /// </summary>
    private static void OnGCMobileUnionApplyRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionApplyRst oMsg = new GCMobileUnionApplyRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().UnionApplyRst(oMsg.unionApplyRst, oMsg.unionToApply);
    }

    /// <summary>
    /// Passes the union found and its member count.
    /// </summary>
    private static void OnGCMobileUnionSearchRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionSearchRst oMsg = new GCMobileUnionSearchRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().UnionSearchRst(oMsg.unionSearchRst, oMsg.unionSearched, oMsg.memberNum);
    }

    /// <summary>
    /// isListStart and isListEnd let the receiver tell the first and last parts of a list that
    /// spans several replies.
    /// </summary>
    private static void OnGCMobileUnionGetUnionListRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionGetUnionListRst oMsg = new GCMobileUnionGetUnionListRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().UnionGetUnionListRst(oMsg.isListStart, oMsg.isListEnd, oMsg.unionList, oMsg.validEleNum, oMsg.unionListGetRst);
    }

    /// <summary>
    /// Forwards the operation type last, after the request ID, target role, apply conditions,
    /// description and union ID it concerns.
    /// </summary>
    private static void OnGCMobileUnionOpRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionOpRst oMsg = new GCMobileUnionOpRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().UnionOpRst(oMsg.unionOpRst, oMsg.applyRequestID, oMsg.tgtRoleInfo, oMsg.unionApplyCond, oMsg.unionDesc, oMsg.unionID, oMsg.unionOpType);
    }

    /// <summary>
    /// Passes the player's updated member info after a donation.
    /// </summary>
    private static void OnGCMobileUnionDonateRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionDonateRst oMsg = new GCMobileUnionDonateRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().UnionDonateRst(oMsg.unionOpRst, oMsg.unionID, oMsg.selfMemberInfo);
    }

    /// <summary>
    /// Forwards the shop info keyed by union ID.
    /// </summary>
    private static void OnGCMobileUnionShopInfo(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionShopInfoRst oMsg = new GCMobileUnionShopInfoRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().UnionShopInfo(oMsg.shopQryRst, oMsg.unionID, oMsg.unionShopInfo);
    }

    /// <summary>
    /// Forwards the purchase result with the item bought.
    /// </summary>
    private static void OnGCMobileUnionShopBuyRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionShopBuyRst oMsg = new GCMobileUnionShopBuyRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().UnionShopBuyRst(oMsg.unionBuyRst, oMsg.unionBuyItemInfo);
    }

    /// <summary>
    /// Forwards the fastest kill record.
    /// </summary>
    private static void OnGCMobileUnionBossFastestKillInfoRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionBossFastestKillInfoRst oMsg = new GCMobileUnionBossFastestKillInfoRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().UnionBossKillRecord(oMsg.killInfo);
    }

    /// <summary>
    /// Forwards the player's own boss fight info and the union boss info.
    /// </summary>
    private static void OnGCMobileUnionBossInfoRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionBossInfoRst oMsg = new GCMobileUnionBossInfoRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().UnionBossInfoRst(oMsg.selfBossFightInfo, oMsg.unionBossInfo);
    }

    /// <summary>
    /// Forwards the result with the boss index that was fought.
    /// </summary>
    private static void OnGCMobileUnionBossFightingRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionBossFightingRst oMsg = new GCMobileUnionBossFightingRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().UnionBossFightingRst(oMsg.bossFightingRst, oMsg.bossIndex);
    }

    /// <summary>
    /// Passes both buff type IDs that were bought.
    /// </summary>
    private static void OnGCMobileUnionBossFightingBuffBuyRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionBossFightingBuffBuyRst oMsg = new GCMobileUnionBossFightingBuffBuyRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().UnionBossFightingBuffBuyRst(oMsg.buffBuyRst, oMsg.buff1TypeID, oMsg.buff2TypeID);
    }

    /// <summary>
    /// Spawns a union boss monster from a server notice through GamePlayEvent.
    /// </summary>
    private static void OnGCMobileUnionBossFightingNewMonster(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionBossFightingNewMonster oMsg = new GCMobileUnionBossFightingNewMonster();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        // Spawned as the Cheat console spawns a boss: facing the entry, on the boss team (9999).
        Vector3 pos = new Vector3(oMsg.monsterPos.intX * 0.01f, oMsg.monsterPos.intY * 0.01f, oMsg.monsterPos.intZ * 0.01f);
        // Quaternion.AngleAxis(180f, Vector3.up) turns the monster half a turn about the vertical
        // axis. Type ID and both HP values are cast to int for SyncSpawnMonster.
        GamePlayEvent.Instance().SyncSpawnMonster((int)oMsg.monsterTypeID, oMsg.monsterInsID, pos, Quaternion.AngleAxis(180f, Vector3.up), 9999, 0, 0, oMsg.isNewBoss, (int)oMsg.monsterHp, (int)oMsg.monsterMaxHp);
    }

    /// <summary>
    /// Forwards whether the boss fight succeeded.
    /// </summary>
    private static void OnGCMobileUnionBossFightingEnd(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionBossFightingEnd oMsg = new GCMobileUnionBossFightingEnd();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GamePlayEvent.Instance().SyncUnionBossFightingEnd(oMsg.isSucceed);
    }

    /// <summary>
    /// bossType is cast to EBossFightType without a range check. HP values and the rank arrays pass
    /// unchanged.
    /// </summary>
    private static void OnGCMobileUnionBossFightingNewRank(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionBossFightingNewRank oMsg = new GCMobileUnionBossFightingNewRank();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().UnionBossFightingNewRank((EBossFightType)oMsg.bossType, oMsg.bossHpMax, oMsg.bossHpLeft, oMsg.selfRankInfo, oMsg.rankInfoArr, oMsg.curPlayerNum);
    }

    /// <summary>
    /// The whole kingdom boss reply goes on as decoded.
    /// </summary>
    private static void OnGCMobileKindomBossInfoRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileKindomBossInfoRst oMsg = new GCMobileKindomBossInfoRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().KindomBossInfoRst(oMsg);
    }

    /// <summary>
    /// pageIndex is cast to int. isEnd marks the final page.
    /// </summary>
    private static void OnGCMobileUnionRankListRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionRankListRst oMsg = new GCMobileUnionRankListRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().SetGCMobileUnionRankListRst((int)oMsg.pageIndex, oMsg.items, oMsg.isEnd);
    }

    /// <summary>
    /// The whole manor reply goes to UnionManorInfo.
    /// </summary>
    private static void OnGCMobileUnionGetManorInfoRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionGetManorInfoRst oMsg = new GCMobileUnionGetManorInfoRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().UnionManorInfo(oMsg);
    }

    /// <summary>
    /// The whole bid result goes on.
    /// </summary>
    private static void OnGCMobileUnionBidRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionBidRst oMsg = new GCMobileUnionBidRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().UnionBidRst(oMsg);
    }

    /// <summary>
    /// The whole bid list goes on.
    /// </summary>
    private static void OnGCMobileUnionGetBidListRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionGetBidListRst oMsg = new GCMobileUnionGetBidListRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().UnionGetBidList(oMsg);
    }

    /// <summary>
    /// The whole fight info goes on.
    /// </summary>
    private static void OnGCMobileUnionGetFightInfoRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionGetFightInfoRst oMsg = new GCMobileUnionGetFightInfoRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().UnionGetFightInfoRst(oMsg);
    }

    /// <summary>
    /// The whole end notice goes on.
    /// </summary>
    private static void OnGCMobileUnionFightEndNtf(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionFightEndNtf oMsg = new GCMobileUnionFightEndNtf();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().UnionFightEndNtf(oMsg);
    }

    /// <summary>
    /// Decoded as GCMobileUnionFightRst and passed whole to UnionJoinFightRst.
    /// </summary>
    private static void OnGCMobileUnionJoinFightRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionFightRst oMsg = new GCMobileUnionFightRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().UnionJoinFightRst(oMsg);
    }

    /// <summary>
    /// The whole joined info goes on.
    /// </summary>
    private static void OnGCMobileUnionFightJoinedInfo(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionFightJoinedInfo oMsg = new GCMobileUnionFightJoinedInfo();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().UnionFightJoinedInfo(oMsg);
    }

    /// <summary>
    /// Decoded and logged by type name; the reward result is not shown.
    /// </summary>
    private static void OnGCMobileUnionFightPickRewardRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionFightPickRewardRst oMsg = new GCMobileUnionFightPickRewardRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        if (Logger.ms_bEnabled)
        {
            Logger.Log("OnGCMobileUnionFightPickRewardRst: received " + oMsg.GetType().Name);
        }
    }

    /// <summary>
    /// The whole die data notice goes on.
    /// </summary>
    private static void OnGCMobileUnionFightDieDataNtf(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionFightDieDataNtf oMsg = new GCMobileUnionFightDieDataNtf();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().UnionFightDieDataNtf(oMsg);
    }

    /// <summary>
    /// unionFightEndTime is cast to int before being passed with canEnter.
    /// </summary>
    private static void OnGCMobileUnionFightQuickEntryRst(MComm inMComm, byte[] rcvBuf, int bufOffset, ushort msgLen)
    {
        GCMobileUnionFightQuickEntryRst oMsg = new GCMobileUnionFightQuickEntryRst();
        oMsg.FromByteArray(rcvBuf, bufOffset, msgLen);
        GlobalEvent.Instance().UnionFightQuickEntryRst(oMsg.canEnter, (int)oMsg.unionFightEndTime);
    }

    #endregion
}
