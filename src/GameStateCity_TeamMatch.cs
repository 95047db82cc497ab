/*
 * Handles team invites and NPC helper invites for copy levels. HandleOnSendInvitePlayer records
 * the level, clears the team state, sends the enter request and starts the wait.
 * HandleOnCancelMatchOrInvite undoes that while the team-match UI is shown and no match has
 * succeeded. HandleInviteNPCPlayer checks the VIP-priced crystal cost and asks the player to
 * confirm it; _InviteNPCCallback then sends the paid request.
 */
using System;
using System.Text;
using UnityEngine;

public partial class GameStateCity
{
    void OnEnter_TeamMatch()
    {
        GUIGlobalEventHandler.Instance().OnBeginRandomMatchTeam += new GUIGlobalEventHandler.BeginRandomMatchTeamDelegate(HandleOnBeginRandomMatchTeam);
        GamePlayEvent.Instance().OnPlayerAppear += new GamePlayEvent.PlayerAppearHandler(HandleOnPVEPlayerAppear);
        GamePlayEvent.Instance().OnPlayerDisappear += new GamePlayEvent.PlayerDisappearHandler(HandleOnPVEPlayerDisappear);
        GlobalEvent.Instance().OnCopyTeamInfoChg += new GlobalEvent.CopyTeamInfoChgHandler(HandleOnPVECopyTeamInfoChg);
        GlobalEvent.Instance().OnCopyTeamRst += new GlobalEvent.CopyTeamRstHandler(HandleOnPVECopyTeamRst);
        GUIGlobalEventHandler.Instance().OnJionTeam += new GUIGlobalEventHandler.JionTeamDelegate(HandleOnJionTeam);
        GUIGlobalEventHandler.Instance().OnSendInvitePlayer += new GUIGlobalEventHandler.SendInvitePlayerDelegate(HandleOnSendInvitePlayer);
        GUIGlobalEventHandler.Instance().OnCancelMatchOrInvite += new GUIGlobalEventHandler.CancelMatchOrInviteDelegate(HandleOnCancelMatchOrInvite);
        GUIGlobalEventHandler.Instance().OnInviteNPCPlayer += new GUIGlobalEventHandler.InviteNPCPlayerDelegate(HandleInviteNPCPlayer);
        // The teammate slot index starts from zero on each enter.
        m_iPlayeyIdx = 0;
    }

    #region 回调(GCCopyTeam)

    void HandleInviteNPCPlayer(int levelID)
    {
        int mNeedMoney = VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.EquipLevelInviteMaster, (int)VipManager.Instance().VipLevel);
        // If the crystals cannot cover the cost, the player is sent to the charge screen and no
        // box is shown.
        if (mNeedMoney > (int)MyPlayerInfo.Instance().MyAssetProperty.blue_crystal)
        {
            AutoBuyManager.Instance().gotoCharge();
            return;
        }

        string strAlertFormat = StringTable.GetString(EStrCategory.OperationFeedback, 1007003);
        var strAlert = string.Format(strAlertFormat, mNeedMoney);
        ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.OK_AND_CANCEL, strAlert);
        // The OK handler and the level id are stored on shared state, so a second invite before OK
        // replaces the level the callback sends.
        ComponentSingleton<MSGBoxUI>.Ins.delegateOnOK = _InviteNPCCallback;
        ComponentSingleton<MSGBoxUI>.Ins.SetCostText(GUIHelper.ParseCrystalFaceStr((uint)mNeedMoney, 0, (uint)mNeedMoney), true);
        m_iTmpLevelID = levelID;
    }

    void _InviteNPCCallback()
    {
        m_bInviteNPC = true;
        // The cost is read again at OK time rather than kept from the prompt.
        uint mNeedMoney = (uint)VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.EquipLevelInviteMaster, (int)VipManager.Instance().VipLevel);
        // The NPC invite is sent cross-server, with the crystal cost, for the level saved when the
        // prompt was shown.
        NetworkProxy.SendEnterCopyRequest((uint)m_iTmpLevelID, /*crossServer=*/true, true, mNeedMoney, false, /*inviteTime=*/false, false, 0, EMobileCopyDiffcult.ECopyDiffcultNormal);

        PlayerInfoManager.Instance().Clear();
    }

    void HandleOnCancelMatchOrInvite(bool match)
    {
        // Cancel does nothing while the team-match UI is hidden, or after the match has already
        // succeeded.
        if (!ComponentSingleton<TeamMatchUI>.Ins.IsShowAndActive()) { return; }

        if (m_bMatchSucceed)
        { return; }


        // 在队伍里取消匹配

        if (!match)
        {
            WorldMapConfig[] configs = WorldMapConfigManager.Instance().FindWorldMapCfgByLevelID(m_iLevelID);
            if (configs != null)
            {
                // Only the first matching map config is used to find the chat to hide.
                GUIGlobalEvent.Instance().HideInveiteChat(configs[0].BigWorldID, (int)m_uiInviteTeamID);
            }
        }

        // The last flag is the inverse of m_bMatchOrInvite, so an invite started by
        // HandleOnSendInvitePlayer cancels with true.
        NetworkProxy.SendCancelTeamRequest((uint)m_iLevelID, !m_bMatchOrInvite);

        m_dictTeamate.Clear();
        m_iPlayeyIdx = 0;
    }

    void HandleOnSendInvitePlayer(int bigID, int levelID, int inviteType)
    {
        m_iBigMapID = bigID;
        m_iLevelID = levelID;
        m_iInviteType = inviteType;
        // Old teammates and player info are cleared before a new invite, so entries from an
        // earlier team cannot show.
        m_dictTeamate.Clear();
        m_iPlayeyIdx = 0;
        m_bInviteNPC = false;

        if (Logger.ms_bEnabled)
        {
            Logger.Log("HandleOnSendInvitePlayer bigID " + bigID + " levelID " + levelID + " inviteType " + inviteType);
        }

        NetworkProxy.SendEnterCopyRequest((uint)levelID, /*crossServer=*/false, false, 0, false, /*inviteTime=*/true, false, 0, EMobileCopyDiffcult.ECopyDiffcultNormal);

        PlayerInfoManager.Instance().Clear();

        WorldMapConfig worldMapConfig = WorldMapConfigManager.Instance().GetWorldMapConfig(bigID);

        // A missing map config shows an empty name instead of failing.
        GUIGlobalEvent.Instance().EnterInviteTeamMenu(worldMapConfig == null ? string.Empty : worldMapConfig.Name);

        // 发起邀請,不是队伍匹配 
        m_bMatchOrInvite = false;
        m_bMatchSucceed = false;

        // m_bInMatch is the same field that Update_PVP times out after 30 seconds while the arena
        // UI is shown.
        m_bInMatch = true;
        m_fTeamMatchElapsed = 0f;

        // The wait length comes from the TEAM_MATCH_TIME world parameter, cast to int.
        m_matchWaitTime = (int)WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.TEAM_MATCH_TIME).parValue;
    }
    #endregion
}
