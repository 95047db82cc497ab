/*
 * Runs a world or dungeon boss fight. OnEnter restores the saved choice to show or hide other
 * players and subscribes the handlers, and OnExit removes the same handlers. While the fight runs,
 * the local player's damage, the server's reward notices and the latest rank are gathered into
 * fields, and the end-of-fight handler reads them to fill the clearing or failure screen. Server
 * rank updates also drive the boss HP bar and the world-boss HUD. Remote players are capped at
 * four and spawned as AI-driven actors at the first entry point.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class GamePolicyGlobalBoss : GamePolicyBase
{
    /// <summary>
    /// PlayerPrefs key for the show-players toggle: 1 shows other players and 0 hides them.
    /// </summary>
    private const string SHOW_PLAYER_KEY = "BossFightShowPlayer";
    /// <summary>
    /// Sum of every damage the local player deals in this fight. It is added in uint arithmetic and
    /// cast to int for the clearing screen.
    /// </summary>
    protected uint m_uiLocalDamage;

    /// <summary>
    /// Seconds handed to the revive screen when the local player dies.
    /// </summary>
    protected uint m_uiRebornTime = 30;

    /// <summary>
    /// The boss whose HP the rank updates drive. While it is null, rank updates only refresh the
    /// rank list.
    /// </summary>
    protected Monster m_GlobalBoss;

    // The local player's rank in the last ranking the server sent.
    private int m_iRank = 1;

    // The experience of the damage reward and the gold of the rank reward the server notices.
    private int m_iDPSRewardExp;
    private int m_iRankReward;


    public GamePolicyGlobalBoss(LevelConfig cfg)
        : base(cfg)
    {
    }

    /// <summary>
    /// Whether other players and their pets are drawn. It is read from PlayerPrefs in OnEnter and
    /// changed by the GUI toggle.
    /// </summary>
    private bool m_bShowPlayer = true;
    public override void OnEnter()
    {
        // The saved value is read before base.OnEnter runs, so players spawned during entry
        // already see the right visibility. When no value is saved yet, 1 (show) is stored as the
        // default.
        if (PlayerPrefs.HasKey(SHOW_PLAYER_KEY))
        {
            m_bShowPlayer = (PlayerPrefs.GetInt(SHOW_PLAYER_KEY) > 0);
        }
        else
        {
            PlayerPrefs.SetInt(SHOW_PLAYER_KEY, 1);
        }
        base.OnEnter();

        // Asks for local damage syncing for the whole fight. OnExit turns it off again.
        GameInfo.Instance().IsSyncLocalDamage = true;
        GamePlayEvent.Instance().OnSyncMonsterHP += HandleOnSyncMonsterHP;
        GamePlayEvent.Instance().OnLocalPlayerMakeDamage += HandleOnLocalPlayerMakeDamage;
        GlobalEvent.Instance().OnUnionBossFightingNewRank += HandleOnUnionBossFightingNewRank;
        GamePlayEvent.Instance().OnSyncUnionBossFightingEnd += HandleOnBossFightingEnd;
        GamePlayEvent.Instance().OnGeneralRewardNtf += HandleOnGeneralRewardNtf;
        GUIGlobalEventHandler.Instance().OnShowOrHidePlayersInBossFight += this.GamePolicyGlobalBoss_OnShowOrHidePlayersInBossFight;
        GUIGlobalEvent.Instance().ShowMissionHUD(null, null);
    }
    
    protected override void _ShowMainUI()
    {
        ComponentSingleton<MainBattleUI>.Ins.Show();
        ComponentSingleton<MainBattleUI>.Ins.SetCityOrBattle(MainBattleUI.E_MainUIType.Boss);
        GUIGlobalEvent.Instance().SetShowOrHidePlayers(m_bShowPlayer);
        ComponentSingleton<BattleHUDUI>.Ins.Show();
        // The auto-fight button is offered only above level 5.
        if (MyPlayerInfo.Instance().Level > 5)
        {
            GUIGlobalEvent.Instance().SetAutoBtnState(true, GameInfo.Instance().AutoFightType);
        }
    }

    /// <summary>
    /// The world or dungeon boss fight's end (the union boss's policy shows its own): the boss
    /// beaten, the clearing screen with the rewards the server noticed; the time up, the failure
    /// screen; with the rank of the last ranking.
    /// </summary>
    private void HandleOnBossFightingEnd(bool bPassed)
    {
        // The union boss fight shares the end event but shows its own end screen, so this policy
        // does nothing there.
        if (m_LevelConfig.Type == ELevelType.UnionBoss)
        {
            return;
        }
        ComponentSingleton<RebornUI>.Ins.Hide();
        MenuPlatform.Ins.CloseAndCacheMenus();
        if (bPassed)
        {
            ComponentSingleton<LevelClearingUI>.Ins.Show();
            // Uses the rank from the last rank update and the reward values noted before this
            // point. Reward notices that arrive later are not shown on this screen.
            GUIGlobalEvent.Instance().SetBossWinDatas(m_iRank, (int)m_uiLocalDamage, m_iDPSRewardExp, m_iRankReward, 0, null);
            BattleHelper.ShowFightEndAnim(true, true);
        }
        else
        {
            ComponentSingleton<LevelFailureUI>.Ins.Show();
            GUIGlobalEvent.Instance().SetBossFairlureInfo(m_LevelConfig.Type == ELevelType.DungeonBoss ? LevelFailureUI.EType.DUNGEON : LevelFailureUI.EType.BOSS,
                new LevelFailureUI.BossFailureData { rank = m_iRank });
        }
        // Pauses input on every actor, so no one keeps fighting behind the end screen.
        foreach (Actor actor in ActorManager.Instance().Actors)
        {
            if (actor != null)
            {
                actor.SetInputPaused(true);
            }
        }
    }

    private void HandleOnGeneralRewardNtf(GCMobileGeneralRewardNtf msg)
    {
        // Only reward type 4 (damage, stored as exp) and type 9 (rank, stored as gold) are kept.
        // Other types are ignored.
        if (msg.rewardType == 4) // the damage reward
        {
            m_iDPSRewardExp = (int)msg.exp;
        }
        else if (msg.rewardType == 9) // the rank reward
        {
            m_iRankReward = (int)msg.gold;
        }
    }

    private void HandleOnLocalPlayerMakeDamage(Actor defender, ReactSkillConfig skill, uint uiDamage)
    {
        m_uiLocalDamage += uiDamage;
    }
   

    public override void SpawnRemotePlayers()
    {
        // Creates at most four remote actors in one pass, skipping players who have left.
        int remotePlayerCount = 0;
        foreach (PlayerInfo info in PlayerInfoManager.Instance().Dict.Values)
        {
            if (info.IsLeaved)
            {
                continue;
            }
            if (remotePlayerCount >= 4)
            {
                break;
            }
            Actor actor = ActorManager.Instance().FindActor(info.ID);
            //防止已经存在相同的actor
            if(actor!=null)
            {
                return;
            }
            // Marking the info as a robot matches the AIRemotePlayer actor created for it. Every
            // actor is placed at the first entry point.
            info.IsRobot = true;
           
            ActorHelper.CreateRemotePlayer(info.ID, m_LevelConfig.Entry[0], Quaternion.identity, "AIRemotePlayer");
            remotePlayerCount++;
        }
    }

    public override void OnRemotePlayerCreated(Actor actor, int iTeamID = -1)
    {
        base.OnRemotePlayerCreated(actor, iTeamID);
        // Every remote actor except the local player's clone only performs and does not act on its
        // own.
        if (actor.ID != ActorManager.Instance().LocalPlayer.ClonedID)
        {
            actor.OnlyForPerform = true;
        }
    }

    public override void OnLocalPlayerCreated(Actor actor, int iTeamID = -1)
    {
        base.OnLocalPlayerCreated(actor, iTeamID);
        // The local player fights automatically without using skills here.
        _UseNoSkillAutoFightAI(actor);
    }

    public override void OnPlayerInited(Actor actor)
    {
        base.OnPlayerInited(actor);
        if (actor.PlayerType == EPlayerType.Local)
        {
            // With auto fight on, the local player starts in hybrid control.
            if (GameInfo.Instance().AutoFightType != AutoFightType.None)
            {
                (actor as LocalPlayer).SwitchCtrlType(ELocalCtrlType.Hybrid);
            }
        }
        else if (!m_bShowPlayer)
        {
            // When others are hidden, an AI clone owned by the local player stays visible. Every
            // other non-local actor hides its meshes.
            if (actor.PlayerType == EPlayerType.AIRemote) //克隆体由主人来控制
            {
                AIRemotePlayer remote = actor as AIRemotePlayer;
                if (remote.CloneMaster != null && remote.CloneMaster.PlayerType == EPlayerType.Local)
                    return;
            }

            actor.HideMeshes(true);
        }
    }

    public override void OnPetInited(Actor actor)
    {
        base.OnPetInited(actor);
        Pet pet = actor as Pet;
        // Pets are hidden only when their master is not the local player.
        if (!m_bShowPlayer && pet.Master != null && pet.Master.PlayerType != EPlayerType.Local)
        {
            pet.HideMeshes(true);
        }
    }

    void GamePolicyGlobalBoss_OnShowOrHidePlayersInBossFight(bool show)
    {
        // Stores the choice, applies it to the players already in the space and updates the
        // toggle. Actors and pets that initialise afterwards use m_bShowPlayer.
        m_bShowPlayer = show;
        PlayerPrefs.SetInt(SHOW_PLAYER_KEY, (show) ? 1 : 0);
        ClientSpaceInfo.ApplyOtherPlayerVisible(show);
        GUIGlobalEvent.Instance().SetShowOrHidePlayers(show);
    }

    public override PlayerInfo HandleOnPlayerAppear(RemotePlayerInfo remoteInfo, PetData petData, uint uiPetInstID)
    {
        // Stops at four remote actors. In that case no player info is added and null is returned.
        if (ActorManager.Instance().RemotePlayers.Count >= 4)
        {
            return null;
        }
        PlayerInfo info = PlayerInfoManager.Instance().AddRemotePlayerInfo(remoteInfo, 1, petData);
        if (info != null)
        {
            info.IsRobot = true;
            info.PetInstID = uiPetInstID;
            //换装Part
            info.RoleArtifactId = remoteInfo.artifactData.artifactID;
            info.RoleArtifactRank = remoteInfo.artifactData.artifactRank;
            Actor actor = ActorManager.Instance().FindActor(info.ID);
            //防止已经存在相同的actor
            if (actor != null)
            {
                // If an actor with this ID already exists, null is returned, but the info added
                // above remains.
                return null;
            }
            ActorHelper.CreateRemotePlayer(info.ID, m_LevelConfig.Entry[0], Quaternion.identity, "AIRemotePlayer");
        }
        return info;
    }


    void HandleOnSyncMonsterHP(uint uiMonsterID, int iHPChange, uint uiHPLeft)
    {
        // Puts the server's remaining HP into the local monster. The bars and the damage hint
        // change only when the change is non-zero.
        Monster monster = ActorManager.Instance().GetMonster(uiMonsterID);
        if (monster != null)
        {
            if (monster.IsAlive)
            {
                int befroeChanged = monster.ActorData.HP;
                monster.ActorData.HP = (int)uiHPLeft;
                if (iHPChange != 0)
                {
                    GUIGlobalEvent.Instance().RefreshBattleHPslider(monster.HeadTransform, monster.ActorData.HP, monster.ActorData.MaxHP);
                    GUIGlobalEvent.Instance().ShowHUDHint(monster.HeadTransform, Mathf.Abs(iHPChange).ToString(), EHintType.Normal, EActorType.Unknow);
                    // Elite and boss bars are passed the HP from before this update, so they can
                    // show the drop.
                    if (monster.MonsterType == EMonsterType.Elite || monster.MonsterType == EMonsterType.Boss || monster.MonsterType == EMonsterType.WorldBoss)
                        GUIGlobalEvent.Instance().RefreshMiddleHp(monster.ID, befroeChanged, monster.ActorData.HP, monster.ActorData.MaxHP, monster.MonsterCfg.Name, monster.MonsterCfg.Level, monster.MonsterType);
                }
            }
            else
            {
                // A dead monster's bar is cleared to 0 of 0.
                GUIGlobalEvent.Instance().RefreshBattleHPslider(monster.HeadTransform, 0, 0);
            }
        }
    }

    /// <summary>
    /// Real time of the last boss HUD update. 0 means no update yet.
    /// </summary>
    private float lastRankTime = 0f;

    protected void HandleOnUnionBossFightingNewRank(EBossFightType eType, uint uiBossHPMax, uint uiBossHPLeft, MobileFightingRankInfo selfRankInfo, MobileFightingRankInfo[] rankInfoArr, uint curPlayerNum)
    {
        // An empty ranking is ignored as a whole, including the local player's rank.
        if (rankInfoArr.Length == 0)
            return;
        // Total damage the boss has taken so far. For example, max 10000 and left 6000 gives 4000.
        uint hpLast = uiBossHPMax - uiBossHPLeft;

        // Slots 0 to 4 are filled from the ranking list and slot 5 holds the local player.
        // Unfilled slots stay null.
        UnionBossRankData[] rankData = new UnionBossRankData[6];

        for (int i = 0; i < rankInfoArr.Length; i++)
        {
            rankData[i] = new UnionBossRankData();
            // Server ranks start at 0, so 1 is added for display.
            rankData[i].iRank = (int)rankInfoArr[i].playerRank + 1;
            rankData[i].StrName = rankInfoArr[i].roleName;
            rankData[i].fDamage = rankInfoArr[i].dmgValue;
            rankData[i].uRoldUID = rankInfoArr[i].roleUID;
            // A max HP of 0 shows 0% and avoids a division by zero. Otherwise the share is capped
            // at 100: 2500 damage on 10000 max HP gives 25.
            if (uiBossHPMax == 0)
                rankData[i].fPercent = 0;
            else
                rankData[i].fPercent = Mathf.Min(100, ((float)rankInfoArr[i].dmgValue / (float)uiBossHPMax) * 100f);
        }
        rankData[5] = new UnionBossRankData();
        rankData[5].iRank = (int)selfRankInfo.playerRank + 1;
        // Kept for the end screen.
        m_iRank = rankData[5].iRank;
        rankData[5].StrName = MyPlayerInfo.Instance().Name;
        rankData[5].fDamage = selfRankInfo.dmgValue;
        rankData[5].uRoldUID = MyPlayerInfo.Instance().RoleID;
        if (uiBossHPMax == 0)
            rankData[5].fPercent = 0;
        else
            rankData[5].fPercent = Mathf.Min(100, ((float)selfRankInfo.dmgValue / (float)uiBossHPMax) * 100f);
        GUIGlobalEvent.Instance().RefreshBattleRank(rankData, curPlayerNum);

        if (m_GlobalBoss != null)
        {
            if (Logger.ms_bEnabled)
                Logger.Log("uiLeftHP : " + uiBossHPLeft);
            if (Logger.ms_bEnabled)
                Logger.Log("uiTotalDamage : " + (hpLast - selfRankInfo.dmgValue));
            // The HUD is popped only while the boss lives and is initialised. The first pop
            // reports a 5-second interval.
            if (uiBossHPLeft > 0 && m_GlobalBoss.IsInitialized)
            {
                float realInterval = (lastRankTime != 0) ? (Time.realtimeSinceStartup - lastRankTime) : 5f;
                // The HUD's damage is the boss's HP before this update minus the server's
                // remaining HP, so it must run before HandleOnSyncMonsterHP overwrites that HP.
                GUIGlobalEvent.Instance().WorldBossHUDPop((int)(m_GlobalBoss.ActorData.HP - uiBossHPLeft), (int)uiBossHPLeft, (float)uiBossHPLeft / (float)uiBossHPMax, realInterval, (int)curPlayerNum);
                // The change passed on is other players' damage: total damage taken minus the
                // local player's own. With 4000 taken and 1500 own, that is 2500.
                HandleOnSyncMonsterHP(m_GlobalBoss.ID, (int)(hpLast - selfRankInfo.dmgValue), uiBossHPLeft);
                lastRankTime = Time.realtimeSinceStartup;
            }
        }
    }

    public override void OnActorDead(Actor actor)
    {
        // Only the local player's death opens the revive screen, with the union revive type and
        // m_uiRebornTime. The base death handling is not called here.
        if (actor.PlayerType == EPlayerType.Local)
        {
            ComponentSingleton<RebornUI>.Ins.Show();
            ComponentSingleton<RebornUI>.Ins.SetRebornType(E_RebornType.Union, m_uiRebornTime);
            GamePolicyBase.RefreshReboinUIInfo();
        }
    }

    IEnumerator _DelayRelifePlayer(float fDelay, Actor actor)
    {
        yield return new WaitForSeconds(fDelay);
        // The revive runs only if the level still exists after the delay.
        if (_Level.Instance() != null)
        {
            actor.Relife(false);
            actor.ChangeState(EActorState.Relife);
        }
    }

    public override void OnExit()
    {
        base.OnExit();
        // Undoes everything OnEnter set up, so the singletons no longer call into this policy.
        GameInfo.Instance().IsSyncLocalDamage = false;
        GamePlayEvent.Instance().OnSyncMonsterHP -= HandleOnSyncMonsterHP;
        GamePlayEvent.Instance().OnLocalPlayerMakeDamage -= HandleOnLocalPlayerMakeDamage;
        GlobalEvent.Instance().OnUnionBossFightingNewRank -= HandleOnUnionBossFightingNewRank;
        GamePlayEvent.Instance().OnSyncUnionBossFightingEnd -= HandleOnBossFightingEnd;
        GamePlayEvent.Instance().OnGeneralRewardNtf -= HandleOnGeneralRewardNtf;
        GUIGlobalEventHandler.Instance().OnShowOrHidePlayersInBossFight -= this.GamePolicyGlobalBoss_OnShowOrHidePlayersInBossFight;
    }
}
