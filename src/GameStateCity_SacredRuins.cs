/*
 * Runs the sacred ruins match flow for copy level 6017. Match and cancel requests from the UI go
 * to the server. Copy-team results and team changes for that level come back as match state,
 * player entries and VIP info requests. Cross-battle notices and one broadcast type feed the ruins
 * open status. The copy-team events are shared with other handlers of this class, so each handler
 * here filters on the level id itself.
 */
using System;
using System.Collections.Generic;

partial class GameStateCity
{
    void OnEnter_SacredRuins()
    {
        GlobalEvent.Instance().OnCopyTeamInfoChg += HandleOnSacredRuinsTeamInfoChg;
        GlobalEvent.Instance().OnCopyTeamRst += HandleOnSacredRuinsCopyTeamRst;
        GlobalEvent.Instance().OnReceiveSystemBroadcast += ScaredRuinsSystemBroadcast;
        GlobalEvent.Instance().OnCrossBattleStatusNoti += HandleOnCrossBattleStatusNoti;

        GUIGlobalEventHandler.Instance().OnRequestSacredRuinsMecth += HandleOnRequestSacredRuinsMecth;
        GUIGlobalEventHandler.Instance().OnRequestSacredRuinsCancelMecth += HandleOnRequestSacredRuinsCancelMecth;
        GUIGlobalEventHandler.Instance().OnRequestSacredRuinsGetOpenStatus += HandleOnRequestSacredRuinsGetOpenStatus;
    }

    void HandleOnCrossBattleStatusNoti(ECrossBattleStatusType type, uint seconds)
    {
        GUIGlobalEvent.Instance().HandleOnSacredRuinsOpenStatus(type, seconds);
    }

    void HandleOnSacredRuinsCopyTeamRst(ECopyTeamRstType rst,
        uint uiLevelCfgID,
        uint uiCopyTeamID,
        bool bIsInvite,
        bool bIsAcceptInvite,
        uint countdownOfCopyStart)
    {
        // Results for any other copy level are ignored.
        if (uiLevelCfgID != 6017u) { return; }

        // Success and queuing both count as a started match, and the local player is then added as
        // the first team entry.
        if ((rst == ECopyTeamRstType.ECopyTeamSuc ||
             rst == ECopyTeamRstType.ECopyTeamTeamQueuing))
        {
            GUIGlobalEvent.Instance().HandleOnSacredRuinsMatchResult(true);

            CopyTeamInfoChg infoChg = new CopyTeamInfoChg();
            MyPlayerInfo myPlayerInfo = MyPlayerInfo.Instance();
            infoChg.roleUID = myPlayerInfo.RoleID;
            infoChg.roleOpenID = myPlayerInfo.roleOpenID;
            infoChg.roleName = myPlayerInfo.Name;
            infoChg.roleLevel = (ushort)myPlayerInfo.Level;
            infoChg.roleJob = (uint)myPlayerInfo.JobType;
            // A fresh score object is created so only the fight power is set; the score is left at
            // its default.
            infoChg.scoreMatchInfoOfRole = new PvpScoreInfoOfRole();
            infoChg.scoreMatchInfoOfRole.fightNum = (uint)myPlayerInfo.ServerPower;
            GUIGlobalEvent.Instance().HandleSacredRuinsMatchPlayerEnd(infoChg);
            // The VIP lookup takes an array, so the single id is wrapped in a one-element list
            // first.
            List<UInt64> uids = new List<ulong>();
            uids.Add(infoChg.roleUID);
            VipManager.Instance().RequestPlayerVipInfo(uids.ToArray());
        }
        else if (rst == ECopyTeamRstType.ECopyTeamTeamQuitSuc)
        {
            GUIGlobalEvent.Instance().HandleOnSacredRuinsMatchResult(false);
        }
        else if (rst == ECopyTeamRstType.ECopyTeamCancelTeamFailedAlreadyCreated
            || rst == ECopyTeamRstType.ECopyTeamCancelTeamFailedTeamTypeDismatch
            || rst == ECopyTeamRstType.ECopyTeamQuitTeamCopyTypeDismatch)
        {
            // The result code doubles as the key into the operation-feedback strings; a missing
            // string shows nothing.
            string strMsg = StringTable.GetString(EStrCategory.OperationFeedback, (int)rst);
            if (strMsg != null)
                ComponentSingleton<HintBoxUI>.Ins.CreateHintBox(strMsg);
        }
        else if (rst == ECopyTeamRstType.ECopyTeamAskForTeamTooFrequently)
        {
        }
        else if (rst == ECopyTeamRstType.ECopyTeamQuitTeamFailedNotInTeam
            || rst == ECopyTeamRstType.ECopyTeamCancelTeamFailedNotInLatentTeam
            || rst == ECopyTeamRstType.ECopyTeamCancelTeamRejected)
        {
            // A too-frequent request is dropped with no message above; these three codes get the
            // generic operation message, and any code not listed is ignored.
            Helper.showOpMsg((int)rst);
        }
    }

    /// <summary>
    /// Only team changes for level 6017 reach the ruins UI; changes for other copies are ignored.
    /// </summary>
    void HandleOnSacredRuinsTeamInfoChg(uint copyTypeID,
        uint copyTeamID,
        CopyTeamInfoChg infoChg)
    {
        // Each accepted change is passed on as a team entry, and the VIP info for that one role is
        // requested.
        if (copyTypeID != 6017u) { return; }
        GUIGlobalEvent.Instance().HandleSacredRuinsMatchPlayerEnd(infoChg);
        List<UInt64> uids = new List<ulong>();
        uids.Add(infoChg.roleUID);
        VipManager.Instance().RequestPlayerVipInfo(uids.ToArray());
    }

    void HandleOnRequestSacredRuinsMecth()
    {
        // Match is requested as an enter-copy request for 6017, not cross-server, at normal
        // difficulty.
        NetworkProxy.SendEnterCopyRequest(6017u, /*crossServer=*/false, false, 0, false, /*inviteTime=*/false, false, 0, EMobileCopyDiffcult.ECopyDiffcultNormal);
    }

    void HandleOnRequestSacredRuinsCancelMecth()
    {
        // Cancelling uses the same 6017 level id as the match request.
        NetworkProxy.SendCancelTeamRequest(6017u, false);
    }

    void HandleOnRequestSacredRuinsGetOpenStatus()
    {
        NetworkProxy.SendGetSacredRunisOpenReq();
    }

    void ScaredRuinsSystemBroadcast(GC_Mobile_SystemBroadcast systemBroadcast)
    {
        if (systemBroadcast.reasonType == 121)
        {
            // For broadcast reason 121, arg0 is read as the seconds value; uint.Parse throws if it
            // is not a whole number that fits in a uint.
            GUIGlobalEvent.Instance().HandleOnSacredRuinsOpenStatus(ECrossBattleStatusType.ECBST_OPENING, uint.Parse(systemBroadcast.arg0));
        }
    }

    void OnExit_SacredRuins()
    {
        // Detaches each handler attached on enter; removing a method group matches by target and
        // method.
        GlobalEvent.Instance().OnCopyTeamInfoChg -= HandleOnSacredRuinsTeamInfoChg;
        GlobalEvent.Instance().OnCopyTeamRst -= HandleOnSacredRuinsCopyTeamRst;
        GlobalEvent.Instance().OnCrossBattleStatusNoti -= HandleOnCrossBattleStatusNoti;
        GlobalEvent.Instance().OnReceiveSystemBroadcast -= ScaredRuinsSystemBroadcast;

        GUIGlobalEventHandler.Instance().OnRequestSacredRuinsMecth -= HandleOnRequestSacredRuinsMecth;
        GUIGlobalEventHandler.Instance().OnRequestSacredRuinsCancelMecth -= HandleOnRequestSacredRuinsCancelMecth;
        GUIGlobalEventHandler.Instance().OnRequestSacredRuinsGetOpenStatus -= HandleOnRequestSacredRuinsGetOpenStatus;
    }
}
