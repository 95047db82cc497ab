/*
 * Runs a reconnect state machine for the game client. Reconnect starts it, and the callbacks
 * subscribed in the constructor move m_eSubState through WaitConnect, WaitLogin, SelectRole and
 * EnterMap to Succeed. Those callbacks ignore events unless a reconnect is in progress. _GotoState
 * does each state's work and restarts a timeout clock that Update advances in unscaled time; a
 * stall past the limit forces Error unless the clock is stopped. Error retries automatically, then
 * asks the player, then restarts the game, while LoginError and a kicked player end in a restart.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Reconnector  : TSingleton<Reconnector>
{
    /// <summary>
    /// Timeout in real seconds, compared against m_fConnectElapsed. A negative elapsed value stops
    /// the clock.
    /// </summary>
    const float CONNECT_OVER_TIME = 10.0f;
    float m_fConnectElapsed = 0.0f;
    /// <summary>
    /// Stored by Reconnect and passed back in by _TryAgain, so the flag survives retries.
    /// </summary>
    bool m_bReconnectForLoadingUIOverTime = false;
    /// <summary>
    /// Counts retries made by _TryAgain and is reset to 0 on Succeed and on a login queue. The
    /// Error state reads it to choose between an automatic retry, a prompt and a restart.
    /// </summary>
    int m_iTryCount = 0;
    ESubState m_eSubState = ESubState.Unknow;
    int m_iMapID = -1;

    /// <summary>
    /// From WaitConnect on, the states are consecutive from 1, and Unknow (-1) means no reconnect
    /// is running.
    /// </summary>
    enum ESubState
    {
        Unknow = -1,
        WaitConnect = 1,
        WaitLogin,
        SelectRole,
        EnterMap,
        Succeed,
        Error,
        LoginError,

        Num,
    }

    public Reconnector()
    {
        MComm.CommIns.ConnectedHandler += HandleConnectedHandler;
        GlobalEvent.Instance().OnOnlineRst += HandleOnOnlineRst;
        GlobalEvent.Instance().OnRoleList += HandleOnRoleList;
        GlobalEvent.Instance().OnEnterMap += HandleOnEnterMap;
        GlobalEvent.Instance().OnSwitchLevel += HandleOnSwitchLevel;
        GlobalEvent.Instance().OnPlayerSceneLoadedAck += HandleOnPlayerSceneLoadedAck;
        GlobalEvent.Instance().OnCopyTeamRst += HandleOnCopyTeamRst;
        GlobalEvent.Instance().OnLoginQueue += Reconnector_OnLoginQueue;
    }

    /// <summary>
    /// During a reconnect, a login queue shows a message box whose OK button calls _CancelQueue.
    /// The state becomes Error at once with the clock stopped and the try count cleared.
    /// _GotoState(Error) and its retry run only after the delay.
    /// </summary>
    void Reconnector_OnLoginQueue()
    {
        if (!IsInConnect())
            return;

        string strMsg = StringTable.GetString(EStrCategory.OperationFeedback, 1007027);
        if (strMsg == null)
            strMsg = "1007027";

        string strText = StringTable.GetString(EStrCategory.OperationFeedback, 1007028);
        if (strText == null)
            strText = "1007028";
        ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.ONLY_OK , strMsg);
        ComponentSingleton<MSGBoxUI>.Ins.SetOkText(strText);
        ComponentSingleton<MSGBoxUI>.Ins.delegateOnOK = _CancelQueue;

        m_iTryCount = 0;
        m_fConnectElapsed = -1.0f;
        m_eSubState = ESubState.Error;
        GameDirector.Instance().StartCoroutine(_DelayGotoState(ESubState.Error));
    }

    IEnumerator _DelayGotoState(ESubState eState)
    {
        // WaitForSeconds uses scaled time, so scaling by the current timeScale keeps the delay
        // near 5 real seconds. At the reconnect timeScale of 0.1 it waits 0.5 scaled seconds.
        yield return new WaitForSeconds(5.0f * Time.timeScale);
        _GotoState(eState);
    }

    /// <summary>
    /// Stopping every coroutine on GameDirector also cancels a pending _DelayGotoState before the
    /// restart.
    /// </summary>
    static void _CancelQueue()
    {
        GameInfo.Instance().Queuing = false;
        ComponentSingleton<MSGBoxUI>.Ins.Hide(true);
        GameDirector.Instance().StopAllCoroutines();
        GameDirector.Instance().Restart();
    }
    
    public bool IsInConnect()
    {
        return m_eSubState != ESubState.Unknow;
    }

    /// <summary>
    /// When idle and still connected, it does nothing unless bForce or bLoadingUIOverTime is set.
    /// In any state other than Unknow or Error further calls are ignored, so only one attempt runs
    /// at a time.
    /// </summary>
    public void Reconnect(bool bLoadingUIOverTime = false, bool bForce = false)
    {
        m_bReconnectForLoadingUIOverTime = bLoadingUIOverTime;

        if( Logger.ms_bEnabled )
        {
            if(Logger.ms_bEnabled) Logger.Log("### Reconnect.");
            string strstk = StackTraceUtility.ExtractStackTrace();
            if(Logger.ms_bEnabled) Logger.Log(strstk);
        }

        if (m_eSubState == ESubState.Unknow && !bForce && !m_bReconnectForLoadingUIOverTime && MComm.CommIns.IsConnected())
            return;

        if (m_eSubState != ESubState.Unknow && m_eSubState != ESubState.Error)
            return;

        // A kicked player gets a message and the game restarts on OK. No reconnect is attempted.
        if (GameInfo.Instance().Kicked)
        {
            Helper.showOpMsg(1007004);
            ComponentSingleton<MSGBoxUI>.Ins.delegateOnOK = _FatalErrorCallBack;
            return;
        }

        // The state returns to Unknow with a fresh clock before WaitConnect is entered. Remote
        // players are removed and the level reactor stays paused until Succeed unpauses it.
        _Reset();

        _RemoveAllRemotePlayer();
        if (_Level.Instance())
            _Level.Instance().SetReactorPause(true);

        if (m_bReconnectForLoadingUIOverTime || bForce)
            MComm.CommIns.ForceReconnect(MyPlayerInfo.Instance().ID);
        else
            MComm.CommIns.Reconnect(MyPlayerInfo.Instance().ID);

        _GotoState(ESubState.WaitConnect);

        // Slows the game to a tenth of normal speed until Succeed restores 1.0. Timeouts use
        // unscaled time, so they are unaffected.
        Time.timeScale = 0.1f;
    }

    void _RemoveAllRemotePlayer()
    {
        // IDs are copied first, so RemotePlayers is not being enumerated while PlayerDisappear
        // runs for each one.
        List<UInt32> listID = new List<UInt32>();

        foreach (RemotePlayer player in ActorManager.Instance().RemotePlayers.Values)
        {
            listID.Add(player.ID);
        }

        foreach( UInt32 id in listID)
        {
            GamePlayEvent.Instance().PlayerDisappear(id);
        }
    }

    /// <summary>
    /// A failed re-entry into a team copy is handled by loading the default city and counting the
    /// reconnect as succeeded.
    /// </summary>
    void HandleOnCopyTeamRst(ECopyTeamRstType rst, UInt32 uiLevelCfgID, UInt32 uiCopyTeamID, bool bIsInvite, bool bIsAcceptInvite, UInt32 copywaittime)
    {
        if (!IsInConnect())
            return;

        switch (rst)
        {
            case ECopyTeamRstType.ECopyTeamReconnEnterFailed:
                {
                    Logger.LogError("[Reconnect]ECopyTeamReconnEnterFailed");
                    GameDirector.Instance().ChangeGameState(EGameState.Loading, GameInfo.Instance().DefaultCityID );
                    _GotoState(ESubState.Succeed);
                }
                break;
            default:
                break;
        }
    }

    void HandleOnTimeAndStarNotify(UInt32 uiPastTime, byte uiStarCount)
    {
    }

    void HandleOnPlayerSceneLoadedAck()
    {
        if (!IsInConnect())
            return;

        _GotoState(ESubState.Succeed);
    }

    /// <summary>
    /// Acted on only in EnterMap. Returning to the same level only reports loading complete and
    /// waits for the scene-loaded ack. Being sent to the default city loads it and succeeds. Any
    /// other level goes to Error and its retry ladder.
    /// </summary>
    void HandleOnSwitchLevel(int iLevelID)
    {
        if (!IsInConnect())
            return;

        if (m_eSubState != ESubState.EnterMap)
            return;

        if (GameInfo.Instance().LevelID == iLevelID)
        {
            NetworkProxy.SendCopyLoadingComplete(true);
        }
        else if (iLevelID == GameInfo.Instance().DefaultCityID)
        {
            GameDirector.Instance().ChangeGameState(EGameState.Loading, iLevelID);
            _GotoState(ESubState.Succeed);
        }
        else
        {
            if (Logger.ms_bEnabled) Logger.Log("### HandleOnSwitchLevel Goto Error State");
            _GotoState(ESubState.Error);
        }
    }

    /// <summary>
    /// Only the first map entry after SelectRole advances the state. Repeats while already in
    /// EnterMap are ignored.
    /// </summary>
    void HandleOnEnterMap(uint mapID,  PosInMsg_CSharp playerPos)
    {
        if (!IsInConnect())
            return;

        if( m_eSubState == ESubState.SelectRole)
        {
            m_iMapID = (int)mapID;
            _GotoState(ESubState.EnterMap);
        }
        else if (m_eSubState == ESubState.EnterMap)
        {
        }
    }

    /// <summary>
    /// After a relogin, the local player and its pet take their IDs from MyPlayerInfo. HUD entries
    /// are keyed by ID, so each one is deleted under the old ID before the change and added again
    /// under the new one.
    /// </summary>
    static void _AssignNewPlayerID()
    {
        if (ActorManager.Instance().LocalPlayer != null)
        {
            LocalPlayer player = ActorManager.Instance().LocalPlayer;

            GUIGlobalEvent.Instance().DeleteBattleHUD(player.ID, player.HeadTransform);
            if( GameInfo.Instance().LevelType == ELevelType.UnionFight )
                GUIGlobalEvent.Instance().DeleteManorPlayerHUD(player.ID);

            player.ID = MyPlayerInfo.Instance().ID;

            GUIGlobalEvent.Instance().AddBattleHUD(Camera.main, player.HeadTransform, player.ID, BattleHUDUI.E_HUDColor_Type.Friend, BattleHUDUI.E_HUDFrame_Type.Player, string.Empty);
            GUIGlobalEvent.Instance().RefreshBattleHPslider(player.HeadTransform, player.ActorData.HP, player.ActorData.MaxHP);
            if (GameInfo.Instance().LevelType == ELevelType.UnionFight)
                GUIGlobalEvent.Instance().AddManorPlayerHUD(true, MyPlayerInfo.Instance());

            // The pet is removed under its old ID and added back after the change. The loop breaks
            // right after, so Pets is not enumerated again once changed, and only the first pet
            // owned by the local player is handled.
            foreach (Pet pet in ActorManager.Instance().Pets.Values)
            {
                if (pet.Master == ActorManager.Instance().LocalPlayer)
                {
                    ActorManager.Instance().RemovePet(pet.ID);
                    GUIGlobalEvent.Instance().DeleteBattleHUD(pet.ID, pet.HeadTransform);

                    pet.ID = MyPlayerInfo.Instance().PetInstID;
                    ActorManager.Instance().AddPet(pet);
                    GUIGlobalEvent.Instance().AddBattleHUD(Camera.main, pet.HeadTransform, MyPlayerInfo.Instance().PetInstID, BattleHUDUI.E_HUDColor_Type.Friend, BattleHUDUI.E_HUDFrame_Type.Pet, pet.PetCfg.name);
                    GUIGlobalEvent.Instance().RefreshBattleHPslider(pet.HeadTransform, pet.ActorData.HP, pet.ActorData.MaxHP);
                    break;
                }
            }
        }
        else
        {
            // Without a LocalPlayer, the locally controlled actor, if any, gets the new ID and a
            // player HUD. No pet is handled here.
            Actor actor = ActorManager.Instance().GetLocalControlPlayer();
            if (actor)
            {
                GUIGlobalEvent.Instance().DeleteBattleHUD(actor.ID, actor.HeadTransform);
                actor.ID = MyPlayerInfo.Instance().ID;
                GUIGlobalEvent.Instance().AddBattleHUD(Camera.main, actor.HeadTransform, actor.ID, BattleHUDUI.E_HUDColor_Type.Friend, BattleHUDUI.E_HUDFrame_Type.Player, string.Empty);
                GUIGlobalEvent.Instance().RefreshBattleHPslider(actor.HeadTransform, actor.ActorData.HP, actor.ActorData.MaxHP);
            }
        }
    }

    /// <summary>
    /// A successful connection while creating a character ends the reconnect at once; otherwise
    /// login starts from WaitConnect or Error. Queuing is cleared on any success, and a failure
    /// goes to Error.
    /// </summary>
    void HandleConnectedHandler( bool isConnSucceed )
    {
        if (!IsInConnect())
            return;

        if (isConnSucceed)
        {
            if( GameDirector.Instance().CurGameState.GetGameState() == EGameState.CharacterCreating)
            {
                _GotoState(ESubState.Succeed);
            }
            else if (m_eSubState == ESubState.WaitConnect || m_eSubState == ESubState.Error)
            {
                _GotoState(ESubState.WaitLogin);
            }
            GameInfo.Instance().Queuing = false;
        }
        else
        {
            if (Logger.ms_bEnabled) Logger.Log("### HandleConnectedHandler failed. Goto Error State");
            _GotoState(ESubState.Error);
        }
    }

    void HandleOnRoleList(int roleNum, BasicRoleInfo_CSharp[] roleList)
    {
        if (!IsInConnect())
            return;

        if (m_eSubState != ESubState.WaitLogin && m_eSubState != ESubState.Error )
            return;

        _GotoState(ESubState.SelectRole);
    }

    void _Reset()
    {
        m_eSubState = ESubState.Unknow;
        m_fConnectElapsed = 0.0f;
    }

    /// <summary>
    /// Acts only in WaitLogin or Error. Code 33000 succeeds early during role selection or in a
    /// newbie level, and otherwise waits for the role list. Either way, the IDs are reassigned when
    /// GameStatePlay exists. 33003 retries, 33008 leaves the state as it is, and any other code
    /// becomes a LoginError that shows the code.
    /// </summary>
    void HandleOnOnlineRst( int onlineRst , int timeZone)
    {
        if (!IsInConnect())
            return;

        if (m_eSubState != ESubState.WaitLogin && m_eSubState != ESubState.Error)
            return;

        if (onlineRst == 33000)
        {
            if (GameDirector.Instance().CurGameState.GetGameState() == EGameState.SelectRole)
            { 
               _GotoState(ESubState.Succeed);
            }

            if (GameDirector.Instance().CurGameState.GetGameState() == EGameState.Play)
            {
                if (GameStatePlay.Instance().GetLevelType() == ELevelType.Newbie)
                {
                    _GotoState(ESubState.Succeed);
                }
            }

            if( GameStatePlay.Instance() != null)
            { 
                _AssignNewPlayerID();
            }
        }
        else if (onlineRst == 33008)
        {
            // 加入队列不再重连
        }
        else if (onlineRst == 33003)
        {
            if (Logger.ms_bEnabled) Logger.Log(" ### TryAgain. OnlineRst:" + onlineRst);
            // Error is set directly, without _GotoState, so none of the Error side effects run and
            // the forced Reconnect in _TryAgain passes its state check.
            m_eSubState = ESubState.Error;
            _TryAgain();
        }
        else
        {
            _GotoState(ESubState.LoginError , onlineRst);
        }
    }

    /// <summary>
    /// Uses unscaled time because Reconnect drops timeScale to 0.1. Just over 10 real seconds in
    /// one state exceeds CONNECT_OVER_TIME even though only about 1 scaled second has passed.
    /// </summary>
    public void Update()
    {
        if (m_fConnectElapsed >= 0.0f)
        {
			m_fConnectElapsed += Time.unscaledDeltaTime;
        }

        if (m_fConnectElapsed > CONNECT_OVER_TIME && m_eSubState != ESubState.Error && m_eSubState != ESubState.LoginError )
        {
            if (Logger.ms_bEnabled) Logger.Log("### Over Time. Goto Error State");
            _GotoState(ESubState.Error);
        }
    }

    void _GotoNextState()
    {
        _GotoState((ESubState)((int)m_eSubState + 1));
    }

    /// <summary>
    /// Every transition restarts the clock, then does the new state's work. Some branches call
    /// _GotoState(Succeed) recursively, after which the state is already Unknow.
    /// </summary>
    void _GotoState(ESubState eState , int iCode = -1)
    {
        m_eSubState = eState;
        m_fConnectElapsed = 0.0f;

        if (Logger.ms_bEnabled) Logger.Log("Reconnect. goto state: " + eState);

        if (eState == ESubState.WaitConnect)
        {
            ComponentSingleton<UILoadingUI>.Ins.Show();
        }
        else if (eState == ESubState.WaitLogin)
        {
            MComm.CommIns.StartLoginProcedure(MyPlayerInfo.Instance().Account, MyPlayerInfo.Instance().Password , EPlatformType.E_PT_TW, SDKManager_Tw.instance.accessToken, SDKManager_Tw.instance.userId);
        }
        else if (eState == ESubState.SelectRole)
        {
            // A RoleID of 0 or a newbie level ends the reconnect here. Otherwise the select
            // request is sent and HandleOnEnterMap continues.
            if (MyPlayerInfo.Instance().RoleID == 0 )
                _GotoState(ESubState.Succeed);
            else if( GameStatePlay.Instance() != null && GameStatePlay.Instance().GetLevelType() == ELevelType.Newbie)
                _GotoState(ESubState.Succeed);
            else
                NetworkProxy.SendSelectRole(MyPlayerInfo.Instance().RoleID);
        }
        else if (eState == ESubState.EnterMap)
        {
            // City levels need no re-entry. During Loading the game switches to Reloading the
            // current level and succeeds before the enter-copy request goes out, so the now idle
            // handlers ignore what follows. AutoPVP and PetSoul succeed directly, and other levels
            // request re-entry and wait for HandleOnSwitchLevel.
            if( GameInfo.Instance().LevelType == ELevelType.City )
            {
                _GotoState(ESubState.Succeed);
            }
            else if (GameDirector.Instance().CurGameState.GetGameState() == EGameState.Loading)
            {
                GameDirector.Instance().ChangeGameState(EGameState.Reloading, GameInfo.Instance().LevelID);
                _GotoState(ESubState.Succeed);
                
                NetworkProxy.SendEnterCopyRequest((uint)GameInfo.Instance().LevelID, GameInfo.Instance().IsSolo, false);
            }
            else if (GameInfo.Instance().LevelType == ELevelType.AutoPVP || GameInfo.Instance().LevelType == ELevelType.PetSoul)
            {
                _GotoState(ESubState.Succeed);
            }
            else
            {
                NetworkProxy.SendEnterCopyRequest((uint)GameInfo.Instance().LevelID, GameInfo.Instance().IsSolo, false);
            }
        }
        else if (eState == ESubState.Succeed)
        {
            // Undoes the reconnect setup: hides the boxes, restores the time scale, clears the try
            // count, unpauses the reactor and goes back to idle. It then refreshes game data and
            // fires the reconnect callbacks.
            ComponentSingleton<MSGBoxUI>.Ins.Hide(true);
            ComponentSingleton<UILoadingUI>.Ins.Hide(true);
            Time.timeScale = 1.0f;
            m_iTryCount = 0;

            if (_Level.Instance())
                _Level.Instance().SetReactorPause(false);

            _Reset();

            if (GameDirector.Instance().CurGameState.GetGameState() == EGameState.Loading
                || GameDirector.Instance().CurGameState.GetGameState() == EGameState.Play
                || GameDirector.Instance().CurGameState.GetGameState() == EGameState.City)
            {
                NetworkProxy.ResendFailedMsg();
                MailManager.Instance().Init();
                PetManager.Instance().requestPetInfo();
            }

            if (ActorManager.Instance().LocalPlayer != null)
                ActorManager.Instance().LocalPlayer.BuffHandler.Reset();

            GlobalEvent.Instance().ReconnectedCallback();
            GUIGlobalEvent.Instance().ReconnectedCallback();

            // The bag is reinitialised only for a chosen role outside role selection, and only if
            // equipment is not already marked ready.
            if (GameDirector.Instance().CurGameState.GetGameState() != EGameState.SelectRole && MyPlayerInfo.Instance().RoleID != 0 && !BagManager.Instance().equipReady)
            {
                BagManager.Instance().init();
                AstrologyManager.Instance().HandleOnCancelAstrology();
            }
        }
        else if (eState == ESubState.Error)
        {
            if( Logger.ms_bEnabled)
            {
                if(Logger.ms_bEnabled) Logger.Log("### eState == ESubState.Error");
                if(Logger.ms_bEnabled) Logger.Log(StackTraceUtility.ExtractStackTrace());
            }

            // The stopped clock keeps Update from counting while a retry is pending. Tries 0 to 3
            // reset the comm state and retry after 0.1 scaled seconds (1 real second at timeScale
            // 0.1). Tries 4 to 9 ask the player first, and 10 or more restart the game.
            m_fConnectElapsed = -1.0f;

            if (m_iTryCount >= 10)
            {
                GameDirector.Instance().Restart();
            }
            else if (m_iTryCount > 3)
            {
                MComm.CommIns.ResetCommStat();
                Helper.showOpMsgWithOK(1000006, _TryAgain);
            }
            else
            {
                MComm.CommIns.ResetCommStat();
                GameDirector.Instance().StartCoroutine( _DelayTryAgain() );
            }
        }
        else if (eState == ESubState.LoginError)
        {
            if (Logger.ms_bEnabled)
            {
                if(Logger.ms_bEnabled) Logger.Log("### eState == ESubState.LoginError");
                if(Logger.ms_bEnabled) Logger.Log(StackTraceUtility.ExtractStackTrace());
            }

            // The clock is stopped and OK restarts the game. The failing login code is shown in
            // the message.
            m_fConnectElapsed = -1.0f;
            Helper.ShowOpMsgWithOK(1000019, _FatalErrorCallBack, iCode.ToString());
            ComponentSingleton<UILoadingUI>.Ins.Hide(true);
        }
    }

    /// <summary>
    /// Each retry increments the try count and forces Reconnect. The force skips the idle-connected
    /// check, and the state check passes because callers leave the state at Error.
    /// </summary>
    void _TryAgain()
    {
        ComponentSingleton<UILoadingUI>.Ins.Show();
        ComponentSingleton<MSGBoxUI>.Ins.Hide(true);

        m_iTryCount++;
        Reconnect(m_bReconnectForLoadingUIOverTime, true);
    }

    IEnumerator _DelayTryAgain()
    {
        yield return new WaitForSeconds(0.1f);
        _TryAgain();
    }

    void _ReconnectWaitOver(ActionBase action)
    {
        if (Logger.ms_bEnabled) Logger.Log("_ReconnectWaitOver!!!");
        ComponentSingleton<UILoadingUI>.Ins.Hide(true);

        Reconnect(m_bReconnectForLoadingUIOverTime, true);
    }

    void _FatalErrorCallBack()
    {
        GameDirector.Instance().Restart();
    }
}
