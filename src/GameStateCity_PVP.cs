/*
 * Handles arena rank-match results, the two arena countdowns and the match timeout while the arena
 * UI is shown, and detaches the arena handlers on exit. HandleOnPVPCopyTeamRst turns copy-team
 * server results into cancel, match-end or hint messages. The flags m_bInMatch, m_bCancelMatch and
 * m_bPVPMatchSuccess are shared fields of the partial class. HandleOnSendInvitePlayer also sets
 * m_bInMatch true, so the 30-second timeout in Update_PVP can end that wait too, but only while
 * the arena UI is shown.
 */
using System.Text;
using UnityEngine;

public partial class GameStateCity : GameStateBase
{
    #region PVP

    #region 回调(GCCopyTeam)
    // 回调
    private void HandleOnPVPCopyTeamRst(ECopyTeamRstType rst,
                        uint uiLevelCfgID,
                        uint uiCopyTeamID,
                        bool bIsInvite,
                        bool bIsAcceptInvite,
                        uint countdownOfCopyStart)
    {
        // Results that arrive while the arena UI is hidden or inactive are dropped, so no flag
        // changes in that case.
        if (!ComponentSingleton<ArenaUI>.Ins.IsShowAndActive()) { return; }

        // Queuing changes nothing: the match stays pending and Update_PVP keeps timing it.
        if (rst == ECopyTeamRstType.ECopyTeamTeamQueuing)
        {
            //队列中
        }
        else if (rst == ECopyTeamRstType.ECopyTeamSuc)
        {
            m_bInMatch = false;
        }
        else if (rst == ECopyTeamRstType.ECopyTeamTeamQuitSuc)
        {
            // m_bCancelMatch separates a cancel the player asked for, which gets the cancel
            // refresh, from any other quit, which gets the generic match-end refresh with no
            // result.
            if (m_bCancelMatch)
                GUIGlobalEvent.Instance().RefreshPVPCancelMatch();
            else
                GUIGlobalEvent.Instance().RefreshPVPMatchEnd(false, null); //===取消匹配
            m_bInMatch = false;
        }
        else if (rst == ECopyTeamRstType.ECopyTeamCancelTeamFailedAlreadyCreated
            || rst == ECopyTeamRstType.ECopyTeamCancelTeamFailedTeamTypeDismatch
            || rst == ECopyTeamRstType.ECopyTeamQuitTeamCopyTypeDismatch)
        {
            // The result code doubles as the key into the operation-feedback strings; if no string
            // exists, no hint is shown and the match state is left as it was.
            string strMsg = StringTable.GetString(EStrCategory.OperationFeedback, (int)rst);
            if (strMsg != null)
                ComponentSingleton<HintBoxUI>.Ins.CreateHintBox(strMsg);
        }
        else if (rst == ECopyTeamRstType.ECopyTeamPvpSoloFightSt)
        {
            // The opponent is looked up in the locally cached player list by PVPOpponentID, so
            // that entry must be stored before this result arrives, or the match is ended as
            // failed.
            Helper.FightMirror();
            //GetPlayerInfo
            PlayerInfo playerInfo = PlayerInfoManager.Instance().GetPlayerInfo(GameInfo.Instance().PVPOpponentID);
            if (playerInfo == null)
            {
                Logger.LogError("Failed to Solo Fight.");
                //EndRivalMatch
                GUIGlobalEvent.Instance().RefreshPVPMatchEnd(false, null);
            }
            else
            {
                // Builds the team-info change locally and feeds it, with the mirror level id and
                // team id 0, into the same HandleOnPVPCopyTeamInfoChg path that server-sent
                // changes use.
                CopyTeamInfoChg infoChg = new CopyTeamInfoChg();
                infoChg.infoType = 0;
                infoChg.roleJob = (uint)(playerInfo.JobType);
                infoChg.roleLevel = (ushort)playerInfo.Level;
                infoChg.roleName = playerInfo.Name;
                // The score is world parameter 93 narrowed to ushort; the power is 90% of the
                // local player's own Power, truncated, e.g. 12345 * 0.9 = 11110.5 is stored as
                // 11110.
                infoChg.scoreMatchInfoOfRole.curScore = (ushort)TSingleton<WorldParamConfig>.Instance(true, false).GetParam(93);
                infoChg.scoreMatchInfoOfRole.fightNum = (uint)((float)MyPlayerInfo.Instance().Power * 0.9f);

                HandleOnPVPCopyTeamInfoChg((uint)GamePlayConfig.MIRROR_PVP_LEVEL, 0, infoChg);
            }
        }
        else if (!m_bPVPMatchSuccess)
        {
            // Any other result ends a pending match and shows the operation message for its code;
            // once m_bPVPMatchSuccess is set, such results are ignored.
            GUIGlobalEvent.Instance().RefreshPVPMatchEnd(false, null);
            m_bInMatch = false;

            Helper.showOpMsg((int)rst);
        }
    }
    #endregion

    private void Update_PVP()
    {
        // Nothing below runs while the arena UI is hidden, so both countdowns and the match timer
        // pause then.
        if (!ComponentSingleton<ArenaUI>.Ins.IsShowAndActive()) { return; }

        //===排名战休战倒计时
        if (m_fPVPForbiddenTimeLeft > 0f)
            m_fPVPForbiddenTimeLeft -= Time.unscaledDeltaTime;

        // Both countdowns use unscaled time, so Time.timeScale does not slow them; each stops once
        // it is zero or below and may end slightly negative.
        if (m_fPVPDoublePrizeTimeLeft > 0f)
            m_fPVPDoublePrizeTimeLeft -= Time.unscaledDeltaTime;

        if (m_bInMatch)
        {
            //===计时
            m_fPVPMatchElapsed += Time.deltaTime;
            // The match timer uses scaled deltaTime; past 30 seconds it ends the match as failed
            // and resets the elapsed time.
            if (m_fPVPMatchElapsed > 30f)
            {
                GUIGlobalEvent.Instance().RefreshPVPMatchEnd(false, null); //===取消匹配
                m_bInMatch = false;
                m_fPVPMatchElapsed = 0f;
            }
        }
    }

    void OnExit_PVP()
    {
        #region 主页面逻辑
        // Each -= builds a new delegate for the same handler; delegate removal matches on target
        // and method, so it removes the one attached earlier, and removing a handler that was
        // never attached does nothing.
        GUIGlobalEventHandler.Instance().OnOpenPVPArenaMenu -= new GUIGlobalEventHandler.OpenPVPArenaMenuDelegate(GameStateCity_OnOpenPVPArenaMenu);
        GUIGlobalEventHandler.Instance().OnStartPVPRivalMatch -= new GUIGlobalEventHandler.StartPVPRivalMatchDelegate(GameStateCity_OnStartPVPRivalMatch);
        GUIGlobalEventHandler.Instance().OnCancelPVPRivalMatch -= new GUIGlobalEventHandler.CancelPVPRivalMatchDelegate(GameStateCity_OnCancelPVPRivalMatch);
        GUIGlobalEventHandler.Instance().OnOpenPVPOldRanklistMenu -= new GUIGlobalEventHandler.OpenPVPOldRanklistMenuDelegate(GameStateCity_OnOpenPVPOldRanklistMenu);
        GUIGlobalEventHandler.Instance().OnStartPVPEnterFray -= new GUIGlobalEventHandler.StartPVPEnterFrayDelegate(GameStateCity_OnStartPVPEnterFray);
        GUIGlobalEventHandler.Instance().OnExitPVPArenaMenu -= new GUIGlobalEventHandler.ExitPVPArenaMenuDelegate(GameStateCity_OnExitPVPArenaMenu);
        GUIGlobalEventHandler.Instance().OnOpenPVPMedalShop -= new GUIGlobalEventHandler.OpenPVPMedalShopDelegate(GameStateCity_OnOpenPVPMedalShop);
        GUIGlobalEventHandler.Instance().OnGetArenaRankWithGroupid -= new GUIGlobalEventHandler.GetArenaRankWithGroupidDelegate(GameStateCity_OnGetArenaRankWithGroupid);
        GUIGlobalEventHandler.Instance().OnGetPVPPrizes -= new GUIGlobalEventHandler.GetPVPPrizesDelegate(GameStateCity_OnGetPVPPrizes);
        GUIGlobalEventHandler.Instance().OnPVPBuyChallengesNumber -= new GUIGlobalEventHandler.PVPBuyChallengesNumberDelegate(GameStateCity_OnPVPBuyChallengesNumber);
        GUIGlobalEventHandler.Instance().OnAutoPVPRivalMatch -= new GUIGlobalEventHandler.AutoPVPRivalMatchDelegate(AutoPvpRivalMatch);

        GlobalEvent.Instance().OnPvpInfoRst -= new GlobalEvent.PvpInfoRstHandler(HandleOnPvpInfoRst);
        GlobalEvent.Instance().OnPvpRankListRst -= new GlobalEvent.PvpRankListRstHandler(HandleOnPvpRankListRst);
        GlobalEvent.Instance().OnPvpGetPrizeRst -= new GlobalEvent.PvpGetPrizeRstHandler(HandleOnPvpGetPrizeRst);
        GlobalEvent.Instance().OnPvpDoublePrizeTimeInfo -= new GlobalEvent.PvpDoublePrizeTimeInfoHandler(HandleOnPvpDoublePrizeTimeInfo);

        GlobalEvent.Instance().OnPvpAddChallengeNum -= new GlobalEvent.PvpAddChallengeNumHandler(GameStateCity_OnPvpAddChallengeNum);
        #endregion

        #region 排名战匹配

        GamePlayEvent.Instance().OnPlayerAppear -= new GamePlayEvent.PlayerAppearHandler(HandleOnPVPPlayerAppear);
        GamePlayEvent.Instance().OnPlayerDisappear -= new GamePlayEvent.PlayerDisappearHandler(HandleOnPVPPlayerDisappear);
        GlobalEvent.Instance().OnCopyTeamInfoChg -= new GlobalEvent.CopyTeamInfoChgHandler(HandleOnPVPCopyTeamInfoChg);
        GlobalEvent.Instance().OnCopyTeamRst -= new GlobalEvent.CopyTeamRstHandler(HandleOnPVPCopyTeamRst);

        #endregion
    }
    #endregion
}
