/*
 * Runs a fight between two unions. Players spawn at level entry points chosen by their Entry
 * index. Players are split into team 1 (own union) or team 2 (everyone else) by union ID, and the
 * manor HUD lists both sides with their HP, deaths and score. Server notices drive the rest:
 * die-count updates refresh the score, rebirth results revive actors and send them back to an
 * entry point, and the end notice freezes input and shows the result. m_iEntryIndex is set when
 * the local player spawns, and camera inversion and the local respawn point both read it, so
 * SpawnLoalPlayer must run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GamePolicyUnionFight : GamePolicyBase
{
	/// <summary>
	/// Entry index of the local player; values of 3 and up invert the camera, and the local player
	/// respawns at this entry.
	/// </summary>
	int m_iEntryIndex;


	public GamePolicyUnionFight( LevelConfig cfg ) : base(cfg)
	{
	}

	public override void OnEnter()
	{
		base.OnEnter();
		
		GlobalEvent.Instance().OnRebirthResult += GamePolicyUnionFight_OnRebirthResult;
		GlobalEvent.Instance().OnUnionFightEndNtf += GamePolicyUnionFight_OnUnionFightEndNtf;
		GlobalEvent.Instance().OnUnionFightDieDataNtf += GamePolicyUnionFight_OnUnionFightDieDataNtf;
		GUIGlobalEventHandler.Instance().OnUnionManorDieCallback += GamePolicyUnionFight_OnUnionManorDieCallback;
		
		// Auto battle is off in this mode, and _ShowMainUI shows the auto button as inactive to
		// match.
		GameInfo.Instance().AutoFightType = E_AutoBattle_Type.Inacitve;
	}

	/// <summary>
	/// Input is paused for every actor even when fightId is not positive, but a result is shown
	/// only for a positive fightId. The own score is taken from whichever of the first two score
	/// entries matches the own union; if entry 0 has unionID 12 and the own union is 34, entry 1's
	/// totalScore is used. The losing side shows score 0.
	/// </summary>
	void GamePolicyUnionFight_OnUnionFightEndNtf (GCMobileUnionFightEndNtf msg)
	{
		foreach( var actor in ActorManager.Instance().Actors )
		{
			if( actor )
				actor.SetInputPaused( true, true );
		}
		
		if( msg.fightId > 0 )
		{
			if( MyUnionID == msg.winUnionId )
			{
				MenuPlatform.Ins.CloseAndCacheMenus();
				int iScore = 0;
				if( msg.scones[0].unionID == MyUnionID )
				{
					iScore = (int)msg.scones[0].totalScore;
				}
				else
				{
					iScore = (int)msg.scones[1].totalScore;
				}
				ComponentSingleton<LevelClearingUI>.Ins.Show();
				GUIGlobalEvent.Instance().Set1v1Win( 0, iScore, true );
				BattleHelper.ShowFightEndAnim( true, true );
				GUISFXHelper.PlaySFX( E_SfxType.jiesuan_huanhu );
			}
			else
			{
				MenuPlatform.Ins.CloseAndCacheMenus();
				ComponentSingleton<LevelClearingUI>.Ins.Show();
				GUIGlobalEvent.Instance().Set1v1Win( 0, 0, false );
				BattleHelper.ShowFightEndAnim( false, true );
				GUISFXHelper.PlaySFX( E_SfxType.jiesuan_shibai );
			}
		}
	}

	/// <summary>
	/// The timer appears only when a time limit is set, and the score starts at 0 to 0.
	/// </summary>
	protected override void _ShowMainUI()
	{
		ComponentSingleton<MainBattleUI>.Ins.Show();
		ComponentSingleton<MainBattleUI>.Ins.SetCityOrBattle( MainBattleUI.E_MainUIType.OneVOne );
		ComponentSingleton<BattleHUDUI>.Ins.Show();
		GUIGlobalEvent.Instance().SetAutoBtnState( false, E_AutoBattle_Type.Inacitve );
		if( GameInfo.Instance().LevelTimeLimit != 0 )
		{
			GUIGlobalEvent.Instance().ShowLevelTimer( (uint)GameInfo.Instance().LevelTimeLimit, ELevelType.UnionFight );
		}
		
		// The own player is added first, then each known player goes to the own list when their
		// union ID matches and to the enemy list otherwise.
		List<PlayerInfo> lstMyUnion = new List<PlayerInfo>();
		List<PlayerInfo> lstEnemyUnion = new List<PlayerInfo>();
		
		lstMyUnion.Add( MyPlayerInfo.Instance() );
		foreach( var pair in PlayerInfoManager.Instance().Dict )
		{
			if( pair.Value.UnionID == MyUnionID )
			{
				lstMyUnion.Add( pair.Value );
			}
			else
			{
				lstEnemyUnion.Add( pair.Value );
			}
		}
		
		if(Logger.ms_bEnabled) Logger.Log( "==================== 以下RemotePlayerInfo数据" );
		foreach( var info in lstMyUnion )
		{
			if(Logger.ms_bEnabled) Logger.Log( "+++++++++ " + info.Name + " " + info.ID );
		}
		foreach( var info in lstEnemyUnion )
		{
			if(Logger.ms_bEnabled) Logger.Log( "+++++++++ " + info.Name + " " + info.ID );
		}
		
		// The HUD is given the remaining time, while the timer above is given the full limit.
		GUIGlobalEvent.Instance().InitManorFightHUD( (uint)GameInfo.Instance().LevelLeftTime, lstMyUnion.ToArray(), lstEnemyUnion.ToArray() );
		GUIGlobalEvent.Instance().RefreshManorFightScore( 0, 0 );
	}
	
	/// <summary>
	/// Read from UnionManager on each access, not cached.
	/// </summary>
	uint	MyUnionID
	{
		get{ return UnionManager.Instance().GetUnionID(); }
	}
	
	/// <summary>
	/// Position and yaw use the same index, so Entry must be valid for both level config arrays.
	/// </summary>
	public override void SpawnLoalPlayer ()
	{
		m_iEntryIndex = MyPlayerInfo.Instance().Entry;
		if(Logger.ms_bEnabled) Logger.Log( "++++ Spawn local player Entry:" + m_iEntryIndex );
		ActorHelper.CreateLocalPlayer( MyPlayerInfo.Instance().ID, m_LevelConfig.Entry[m_iEntryIndex], Quaternion.AngleAxis( m_LevelConfig.EntryYaw[m_iEntryIndex], Vector3.up ) );
	}
	
	/// <summary>
	/// Players flagged as having left are skipped, and robots are created with the AI remote player
	/// type.
	/// </summary>
	public override void SpawnRemotePlayers ()
	{
		foreach( var info in PlayerInfoManager.Instance().Dict.Values )
		{
			if( info.IsLeaved )
			{
				if(Logger.ms_bEnabled) Logger.Log( "Player is leave:" + info.ID );
			}
			else
			{	
				if(Logger.ms_bEnabled) Logger.Log( "++++ Spawn remote player:" + info.ID + " Entry:" + info.Entry );
				ActorHelper.CreateRemotePlayer( info.ID, m_LevelConfig.Entry[info.Entry], Quaternion.AngleAxis( m_LevelConfig.EntryYaw[info.Entry], Vector3.up ), info.IsRobot ? "AIRemotePlayer" : "RemotePlayer" );
			}
		}
	}
	
	/// <summary>
	/// The local player always joins team 1, whatever iTeamID is passed.
	/// </summary>
	public override void OnLocalPlayerCreated (Actor actor, int iTeamID = -1)
	{
		base.OnLocalPlayerCreated (actor, 1);
		if( m_iEntryIndex >= 3 )
		{
			(actor as LocalPlayer).InvertCamera = true;
		}
	}

	public override void OnPlayerVariantCreated (Actor actor, int iTeamID = -1)
	{
		base.OnPlayerVariantCreated (actor, 1);
		if( m_iEntryIndex >= 3 )
		{
			(actor as LocalPlayer).InvertCamera = true;
		}
	}
	
	/// <summary>
	/// Own union becomes team 1 and any other union team 2; clones take their master's team
	/// instead. An actor with no player info is destroyed and not registered. The message box is
	/// hidden only for non-clones.
	/// </summary>
	public override void OnRemotePlayerCreated (Actor actor, int iTeamID = -1)
	{
		PlayerInfo info = PlayerInfoManager.Instance().GetPlayerInfo( actor.ID );
		if( info == null )
		{
			Logger.LogError( "Failed to find actor info:" + actor.ID );
			GameObject.Destroy( actor.gameObject );
			return;
		}
		if( info.UnionID == MyUnionID )
		{
			iTeamID = 1;
		}
		else
		{
			iTeamID = 2;
		}

		if( actor.CloneMaster == null )
		{
			base.OnRemotePlayerCreated( actor, iTeamID );
			ComponentSingleton<MSGBoxUI>.Ins.Hide();
		}
		else
		{
			base.OnRemotePlayerCreated( actor, actor.CloneMaster.ActorData.TeamID );
		}
	}
	
	/// <summary>
	/// Every player starts with Rage 100 and gets a PVP arrow.
	/// </summary>
	public override void OnPlayerInited (Actor actor)
	{
		base.OnPlayerInited (actor);
		GamePolicyPVP.AddPVPArrow( actor ); // 添加PVP箭头
		actor.ActorData.Rage = 100;
	}
	
	protected override void HandleOnSyncActorDie( uint uiKillerCfgID, uint uiKillerInstID, uint uiDefenderCfgID, uint uiDefenderInstID )
	{
		base.HandleOnSyncActorDie( uiKillerCfgID, uiKillerInstID, uiDefenderCfgID, uiDefenderInstID );
		
		// Passes 10, the same value OnActorDead gives the death countdown.
		GUIGlobalEvent.Instance().SetManorPlayerDead( uiDefenderInstID, 10 );
	}
	
	/// <summary>
	/// The first score value is the other union's member death total and the second is the own
	/// union's. If entry 0 is the own union with 3 deaths and entry 1 has 5, the call is
	/// RefreshManorFightScore(5, 3).
	/// </summary>
	void GamePolicyUnionFight_OnUnionFightDieDataNtf( GCMobileUnionFightDieDataNtf msg )
	{
		if( msg.dieInfos.Length < 2 )
		{
			Logger.LogError( "Failed to find die data in GCMobileUnionFightDieDataNtf" );
			return;
		}

		int iMyDiedCount = 0;
		int iEnemyDiedCount = 0;

		if( msg.dieInfos[0].unionId == MyUnionID )
		{
			iMyDiedCount = (int)msg.dieInfos[1].unionMemberDiedTotalCount;
			iEnemyDiedCount = (int)msg.dieInfos[0].unionMemberDiedTotalCount;
		}
		else if( msg.dieInfos[1].unionId == MyUnionID )
		{
			iMyDiedCount = (int)msg.dieInfos[0].unionMemberDiedTotalCount;
			iEnemyDiedCount = (int)msg.dieInfos[1].unionMemberDiedTotalCount;
		}
		else
		{
			Logger.LogError("Failed to match union id in GCMobileUnionFightDieDataNtf");
			return;
		}
		GUIGlobalEvent.Instance().RefreshManorFightScore( iMyDiedCount, iEnemyDiedCount );
	}
	
	/// <summary>
	/// Only the local player's death starts the HUD countdown, and only while the battle HUD is
	/// shown and active.
	/// </summary>
	public override void OnActorDead (Actor actor)
	{
		if( actor.PlayerType == EPlayerType.Local )
		{
			if( ComponentSingleton<BattleHUDUI>.Ins.IsShowAndActive() )
				ComponentSingleton<BattleHUDUI>.Ins.HandleTimeCountDieInUnionManor( 10 );
		}
	}
	
	/// <summary>
	/// A failed change to the Relife state is logged, but the teleport still runs. The local player
	/// returns to its own entry, sends the blood request and clears the HP countdown. Remote
	/// players return to the entry in their PlayerInfo.
	/// </summary>
	void GamePolicyUnionFight_OnRebirthResult (uint uiActorID, bool bCoin)
	{
		Actor actor = ActorManager.Instance().FindActor( uiActorID );
		if( actor != null )
		{
			actor.Relife( bCoin );
			bool bSuccess = actor.ChangeState( EActorState.Relife );
			if( !bSuccess )
			{
				Logger.LogError( "GamePolicyUnionFight_OnRebirthResult change to relife failed. current state is:" + actor.State );
			}
			if( actor.PlayerType == EPlayerType.Local )
			{
				actor.OnTeleport( m_LevelConfig.Entry[m_iEntryIndex] );
				NetworkProxy.SendUseBloodConditionReq();
				GUIGlobalEvent.Instance().ClearHpCountDownLabel();
			}
			else
			{
				PlayerInfo pi = PlayerInfoManager.Instance().GetPlayerInfo( uiActorID );
				actor.OnTeleport( m_LevelConfig.Entry[pi.Entry] );
			}
			GUISFXHelper.PlaySFX( E_SfxType.tianshi_shouhushou );
		}
		else
		{
			Logger.LogError( "Failed to find actor to relife:" + uiActorID );
		}
	}
	
	void GamePolicyUnionFight_OnUnionManorDieCallback ()
	{
	}
	
	/// <summary>
	/// A HUD entry is added only when the base returns player info; the side depends on the
	/// incoming union ID.
	/// </summary>
	public override PlayerInfo HandleOnPlayerAppear (RemotePlayerInfo info, PetData petData, uint uiPetInstID)
	{
		PlayerInfo pinfo = base.HandleOnPlayerAppear( info, petData, uiPetInstID );
		if( pinfo != null )
		{
			bool bIsMyUnion = info.unionID == MyUnionID;
			GUIGlobalEvent.Instance().AddManorPlayerHUD( bIsMyUnion, pinfo );
		}
		return pinfo;
	}
	
	public override void HandleOnPlayerDisappear (uint uiPlayerID, bool bServer)
	{
		base.HandleOnPlayerDisappear (uiPlayerID, bServer);
		
		GUIGlobalEvent.Instance().DeleteManorPlayerHUD( uiPlayerID );
	}
	
	/// <summary>
	/// Waits one second, then revives the local player if they exist and are dead, with bCoin
	/// false.
	/// </summary>
	IEnumerator	_DelayRelife()
	{
		yield return new UnityEngine.WaitForSeconds( 1.0f );
		LocalPlayer p = ActorManager.Instance().LocalPlayer;
		if( p && !p.IsAlive )
		{
			GamePolicyUnionFight_OnRebirthResult( p.ID, false );
			NetworkProxy.SendUseBloodConditionReq();
		}
	}
	
	/// <summary>
	/// Removes the four handlers added in OnEnter.
	/// </summary>
	public override void OnExit()
	{
		base.OnExit();
		GlobalEvent.Instance().OnRebirthResult -= GamePolicyUnionFight_OnRebirthResult;
		GlobalEvent.Instance().OnUnionFightEndNtf -= GamePolicyUnionFight_OnUnionFightEndNtf;
		GlobalEvent.Instance().OnUnionFightDieDataNtf -= GamePolicyUnionFight_OnUnionFightDieDataNtf;
		GUIGlobalEventHandler.Instance().OnUnionManorDieCallback -= GamePolicyUnionFight_OnUnionManorDieCallback;
	}
	
	/// <summary>
	/// Each frame, pushes every actor's max HP and HP to its HUD slider.
	/// </summary>
	public override void Update()
	{
		base.Update();
		
		List<Actor> actors = ActorManager.Instance().Actors;
		if( actors != null )
		{
			foreach( var actor in actors )
			{
				GUIGlobalEvent.Instance().RefreshManorPlayerBloodSlider( actor.ID, actor.ActorData.MaxHP, actor.ActorData.HP );
			}
		}
	}
}
