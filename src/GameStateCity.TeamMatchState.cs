/*
 * Tracks a team copy wait from start to end. A random match or a chat invite resets the wait state
 * and asks the server to enter the copy, and the server's team changes then fill or empty the two
 * teammate slots on the match screen. Copy team results record the team ID, end the wait or show
 * an error. A full team moves to loading after a three second count-down, and Update_TeamMatch
 * cancels a wait that runs past its time. Most handlers do nothing unless the team match screen is
 * showing and active.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The city's team copy matching (random match, invites, accepting an invite from chat) and the
/// state of the arena (PVP) matching and prizes.
/// </summary>
public partial class GameStateCity
{
    // Team match: a match or invite is waiting (the arena's match uses it too, while it shows).
    private bool m_bInMatch = false;
    /// <summary>
    /// Set once the team is complete; it stops the timeout in Update_TeamMatch and makes
    /// HandleOnPVECopyTeamRst ignore later failing results.
    /// </summary>
    private bool m_bMatchSucceed = false;
    // true: a random match; false: an invite.
    private bool m_bMatchOrInvite = true;
    private bool m_bInviteNPC = false;
    private int m_iLevelID = 0;
    private int m_iTmpLevelID = 0;
    private int m_iBigMapID = 0;
    private int m_iInviteType = 0;
    private uint m_uiInviteTeamID = 0;
    // The teammates by role uid, each with its slot (0 or 1) on the match screen.
    private Dictionary<ulong, int> m_dictTeamate = new Dictionary<ulong, int>();
    // Teammates in the team.
    private int m_iPlayeyIdx = 0;
    /// <summary>
    /// Seconds since the wait began; Update_TeamMatch adds to it each frame and compares it with
    /// m_matchWaitTime.
    /// </summary>
    private float m_fTeamMatchElapsed = 0f;
    // Seconds a match waits before it is given up.
    private int m_matchWaitTime = 0;

    // Arena (PVP).
    private int m_iCurrPVPAwardIdx = -1;
    private List<stPVPAward> m_listPVPAwards = new List<stPVPAward>();
    private float m_fPVPForbiddenTimeLeft = 0f;
    private float m_fPVPDoublePrizeTimeLeft = 0f;
    private float m_fPVPMatchElapsed = 0f;
    private bool m_bCancelMatch = false;
    private bool m_bPVPMatchSuccess = false;
    private bool m_bInPVPMatch = false;
    private bool isAutoShowMatchUI = false;
    private PvpRankInfoEle[] pvprankeinfolist = null;
    private GCMobilePvpInfoRst m_PvpInfo = null;

    /// <summary>
    /// Slots on the match screen for players other than the local one; a join is refused when both
    /// are taken.
    /// </summary>
    const int TEAM_SLOT_COUNT = 2;

    /// <summary>
    /// Resets all team state for a new wait, clearing the teammate slots, the NPC invite flag and
    /// the success flag. The timeout comes from the world parameter TEAM_MATCH_TIME, or 30 seconds
    /// when that parameter is missing. Remote player infos from an earlier wait are cleared as
    /// well.
    /// </summary>
    void _StartTeamWait(int levelID, bool match)
    {
        m_iLevelID = levelID;
        m_dictTeamate.Clear();
        m_iPlayeyIdx = 0;
        m_bInviteNPC = false;
        m_bMatchOrInvite = match;
        m_bMatchSucceed = false;
        m_bInMatch = true;
        m_fTeamMatchElapsed = 0f;
        WorldParConfig waitCfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.TEAM_MATCH_TIME);
        m_matchWaitTime = waitCfg != null ? (int)waitCfg.parValue : 30;
        PlayerInfoManager.Instance().Clear();
    }

    void HandleOnBeginRandomMatchTeam(int levelId)
    {
        _StartTeamWait(levelId, true);
        // The team ID is 0 here, while the invite path passes the inviter's team.
        NetworkProxy.SendEnterCopyRequest((uint)levelId, false, false, 0, false, false, false, 0, EMobileCopyDiffcult.ECopyDiffcultNormal);
    }

    // An invite link in chat: ID is the copy's world map entry, teamID the inviter's team.
    void HandleOnJionTeam(uint ID, int inviteType, uint teamID)
    {
        WorldMapConfig cfg = WorldMapConfigManager.Instance().GetWorldMapConfig((int)ID);
        // An unknown map entry logs an error and leaves the current wait untouched.
        if (cfg == null)
        {
            Logger.LogError("HandleOnJionTeam: no world map config " + ID);
            return;
        }
        _StartTeamWait(cfg.LevelID, false);
        m_iBigMapID = (int)ID;
        m_iInviteType = inviteType;
        m_uiInviteTeamID = teamID;
        // Unlike the random match, this request carries the inviter's team ID.
        NetworkProxy.SendEnterCopyRequest((uint)cfg.LevelID, false, false, 0, false, true, true, teamID, EMobileCopyDiffcult.ECopyDiffcultNormal);
        WorldMapManager.Instance().OpenCopyTeamMatchMenu(true, () =>
        {
            GUIGlobalEvent.Instance().EnterInviteTeamMenu(cfg.Name);
        });
    }

    void HandleOnPVEPlayerAppear(RemotePlayerInfo info, PetData petData, uint uiPetInstID)
    {
        if (!ComponentSingleton<TeamMatchUI>.Ins.IsShowAndActive())
        {
            return;
        }
        // Players are added only while the match screen shows, and the pet instance ID is stored
        // on the new info.
        PlayerInfo playerInfo = PlayerInfoManager.Instance().AddRemotePlayerInfo(info, 1f, petData);
        playerInfo.PetInstID = uiPetInstID;
    }

    void HandleOnPVEPlayerDisappear(uint uiPlayerID, bool bServer)
    {
        if (!ComponentSingleton<TeamMatchUI>.Ins.IsShowAndActive())
        {
            return;
        }
        PlayerInfo playerInfo = PlayerInfoManager.Instance().GetPlayerInfo(uiPlayerID);
        if (playerInfo != null)
        {
            // The info is kept and only marked as left, so a later lookup still finds it.
            playerInfo.IsLeaved = true;
        }
    }

    // A teammate joins (takes the first free slot) or leaves (empties its slot).
    void HandleOnPVECopyTeamInfoChg(uint copyTypeID, uint copyTeamID, CopyTeamInfoChg infoChg)
    {
        // Changes about the local player are ignored, so only other players take slots.
        if (!ComponentSingleton<TeamMatchUI>.Ins.IsShowAndActive() || infoChg.roleUID == MyPlayerInfo.Instance().RoleID)
        {
            return;
        }
        int pos;
        if (infoChg.infoType == (byte)CopyTeamInfoType.COPYTEAM_INFO_TYPE_ENTER_TEAM)
        {
            // A repeated join for someone already seated is ignored, so no one holds two slots.
            if (m_dictTeamate.ContainsKey(infoChg.roleUID))
            {
                return;
            }
            // Finds the lowest free slot: with A in slot 0, B gets slot 1; if A then leaves and C
            // joins, C gets slot 0.
            pos = 0;
            while (m_dictTeamate.ContainsValue(pos))
            {
                pos++;
            }
            // A third player reaches pos 2 and is dropped without a slot.
            if (pos >= TEAM_SLOT_COUNT)
            {
                return;
            }
            m_dictTeamate.Add(infoChg.roleUID, pos);
            m_iPlayeyIdx = m_dictTeamate.Count;
            GUIGlobalEvent.Instance().MatchPlayerEnd(pos, infoChg.roleName, infoChg.roleLevel, (E_JOB_TYPE)infoChg.roleJob,
                m_bMatchOrInvite, null, infoChg.roleOpenID, infoChg.roleUID);
            VipManager.Instance().RequestPlayerVipInfo(new ulong[] { infoChg.roleUID });
            // With both slots filled, the cancel button is disabled.
            if (m_iPlayeyIdx >= TEAM_SLOT_COUNT)
            {
                GUIGlobalEvent.Instance().DisactiveCancelTM();
            }
        }
        else if (infoChg.infoType == (byte)CopyTeamInfoType.COPYTEAM_INFO_TYPE_LEAVE_TEAM)
        {
            if (!m_dictTeamate.TryGetValue(infoChg.roleUID, out pos))
            {
                return;
            }
            m_dictTeamate.Remove(infoChg.roleUID);
            m_iPlayeyIdx = m_dictTeamate.Count;
            // The emptied slot is redrawn blank, with no job limit and role ID 0.
            GUIGlobalEvent.Instance().MatchPlayerEnd(pos, string.Empty, 0, E_JOB_TYPE.NOTLIMIT, m_bMatchOrInvite, null, string.Empty, 0);
        }
    }

    void HandleOnPVECopyTeamRst(ECopyTeamRstType rst, uint uiLevelCfgID, uint uiCopyTeamID, bool bIsInvite, bool bIsAcceptInvite, uint countdownOfCopyStart)
    {
        if (!ComponentSingleton<TeamMatchUI>.Ins.IsShowAndActive())
        {
            return;
        }
        // Queuing and success keep the wait going; only the team ID is updated.
        if (rst == ECopyTeamRstType.ECopyTeamTeamQueuing || rst == ECopyTeamRstType.ECopyTeamSuc)
        {
            // The team now waiting is the one an invite names.
            m_uiInviteTeamID = uiCopyTeamID;
        }
        else if (rst == ECopyTeamRstType.ECopyTeamTeamQuitSuc)
        {
            m_bInMatch = false;
            m_dictTeamate.Clear();
            m_iPlayeyIdx = 0;
        }
        else if (rst == ECopyTeamRstType.ECopyTeamCancelTeamFailedAlreadyCreated
            || rst == ECopyTeamRstType.ECopyTeamCancelTeamFailedTeamTypeDismatch
            || rst == ECopyTeamRstType.ECopyTeamQuitTeamCopyTypeDismatch)
        {
            // These cancel or quit failures only show a hint looked up by the result code, and the
            // wait goes on; nothing shows when the table has no text for it.
            string strMsg = StringTable.GetString(EStrCategory.OperationFeedback, (int)rst);
            if (strMsg != null)
                ComponentSingleton<HintBoxUI>.Ins.CreateHintBox(strMsg);
        }
        else if (!m_bMatchSucceed)
        {
            m_bInMatch = false;
            GUIGlobalEvent.Instance().HideMatchMenu();
            Helper.showOpMsg((int)rst);
        }
    }

    // The team copy's team is complete: after a short count-down the level loads.
    void TeamMatchSucceed(int iLevelID)
    {
        m_bMatchSucceed = true;
        m_bInMatch = false;
        GUIGlobalEvent.Instance().DisactiveCancelTM();
        GameObject coolDownObj = TimeCoolDown.CreateTCDGameObjec("TeamMatchTimeCoolDown");
        // When the 3 second timer finishes, the state changes to loading with the level ID
        // captured at the call.
        TimeCoolDown coolDown = TimeCoolDown.Begin(coolDownObj, 3f);
        coolDown.OnFinish = () =>
        {
            GameDirector.Instance().ChangeGameState(EGameState.Loading, iLevelID);
        };
    }

    // A match or invite not filled within the wait time is given up as if cancelled.
    void Update_TeamMatch()
    {
        if (!m_bInMatch || m_bMatchSucceed || !ComponentSingleton<TeamMatchUI>.Ins.IsShowAndActive())
        {
            return;
        }
        m_fTeamMatchElapsed += Time.deltaTime;
        // A wait time of 0 or less disables the timeout. With 30, the first frame after 30 seconds
        // closes the menu and runs the same cancel handler as the player's own cancel.
        if (m_matchWaitTime > 0 && m_fTeamMatchElapsed > m_matchWaitTime)
        {
            m_bInMatch = false;
            GUIGlobalEvent.Instance().HideMatchMenu();
            HandleOnCancelMatchOrInvite(m_bMatchOrInvite);
        }
    }

    /// <summary>
    /// Detaches every team match handler from the global event sources, so none of them runs after
    /// this.
    /// </summary>
    void OnExit_TeamMatch()
    {
        GUIGlobalEventHandler.Instance().OnBeginRandomMatchTeam -= HandleOnBeginRandomMatchTeam;
        GamePlayEvent.Instance().OnPlayerAppear -= HandleOnPVEPlayerAppear;
        GamePlayEvent.Instance().OnPlayerDisappear -= HandleOnPVEPlayerDisappear;
        GlobalEvent.Instance().OnCopyTeamInfoChg -= HandleOnPVECopyTeamInfoChg;
        GlobalEvent.Instance().OnCopyTeamRst -= HandleOnPVECopyTeamRst;
        GUIGlobalEventHandler.Instance().OnJionTeam -= HandleOnJionTeam;
        GUIGlobalEventHandler.Instance().OnSendInvitePlayer -= HandleOnSendInvitePlayer;
        GUIGlobalEventHandler.Instance().OnCancelMatchOrInvite -= HandleOnCancelMatchOrInvite;
        GUIGlobalEventHandler.Instance().OnInviteNPCPlayer -= HandleInviteNPCPlayer;
    }
}
