/*
 * Runs a union boss battle on top of the global boss policy. On entry it marks the union boss as
 * the current fight, replays any stored rank data, and subscribes to gameplay, reward and
 * buff-button events. It also loads the union boss config and finds the boss monster. Buff IDs in
 * m_iBuff1 and m_iBuff2 come from the server's buff list or from a purchase result, and
 * _RefreshBuffUI pushes them to the buff panel. Reward notices fill fields that the fight-end
 * handler reads for the win or failure screen. OnExit removes each subscription made in OnEnter
 * before base cleanup.
 */
using UnityEngine;

public class GamePolicyUnionBoss : GamePolicyGlobalBoss
{
	/// <summary>
	/// Supplies the buff costs, the buff caps that disable buying, and the contribution reward
	/// base.
	/// </summary>
	UnionBossConfig m_UnionBossCfg = null;
	/// <summary>
	/// Buff IDs for slot 0 and slot 1.
	/// </summary>
	int m_iBuff1;
	int m_iBuff2;

	/// <summary>
	/// Filled by reward notices during the fight and read at fight end; each stays 0 if no matching
	/// notice arrives.
	/// </summary>
	int m_iDPSReward = 0;
	int m_iDPSRewardExp = 0;
	int m_iRankReward = 0;
	int m_iLastKillReward = 0;
	int m_iComtributionReward = 0;
	UIItem m_RewardItem = null;

	public GamePolicyUnionBoss( LevelConfig cfg ) : base(cfg)
	{

	}

	public override void OnEnter()
	{
		base.OnEnter();

		TSingleton<GlobalBossFightInfo>.Instance().m_eCurrentBossFightType = EBossFightType.E_BFT_UNIONBOSS;
		BossFightInfo bossFightInfo = TSingleton<GlobalBossFightInfo>.Instance().GetBossFightInfo( EBossFightType.E_BFT_UNIONBOSS );
		// Stored info, if any, goes through the rank handler so that damage, remaining HP and
		// ranks already known appear on entry.
		if ( bossFightInfo != null )
		{
			HandleOnUnionBossFightingNewRank( EBossFightType.E_BFT_UNIONBOSS,
				                              bossFightInfo.m_uiTotalDamage,
				                              bossFightInfo.m_uiLeftHP,
				                              bossFightInfo.m_SelfRankInfo,
				                              bossFightInfo.m_arrRankInfo,
				                              bossFightInfo.m_curPlayerNum );
		}

		// events
		GamePlayEvent.Instance().OnBuffListInWorldBoss += HandleOnBuffListInWorldBoss;
		GamePlayEvent.Instance().OnWorldBossBuyBuffRst += HandleOnWorldBossBuyBuffRst;
		GamePlayEvent.Instance().OnGeneralRewardNtf += HandleOnGeneralRewardNtf;
		GamePlayEvent.Instance().OnSyncUnionBossFightingEnd += HandleOnSyncUnionBossFightingEnd;
		GamePlayEvent.Instance().OnMonsterSpawned += HandleOnMonsterSpawned;
		// Must be loaded before _RefreshBuffUI below, which reads costs and caps from it.
		this.m_UnionBossCfg = UnionBossConfigManager.Instance().GetUnionBossCfg( GameInfo.Instance().UnionBossID );
		
		GUIGlobalEventHandler.Instance().OnBuffGoldBtnCallBack += HandleOnBuffGoldBtnCallBack;
		GUIGlobalEventHandler.Instance().OnBuffCrystalBtnCallBack += HandleOnBuffCrystalBtnCallBack;
		
		_RefreshBuffUI();
		
		// If several monsters are of WorldBoss type, the last one enumerated is kept;
		// HandleOnMonsterSpawned covers a boss spawned later.
		foreach( Monster m in ActorManager.Instance().Monsters.Values )
		{
			if( m.MonsterType == EMonsterType.WorldBoss )
			{
				m_GlobalBoss = m;
			}
		}
		// Negative remaining time is clamped to 0 so the uint timer never starts from a negative
		// value.
		uint uiSeconds = (uint)(GameInfo.Instance().LevelLeftTime > 0 ? GameInfo.Instance().LevelLeftTime : 0);
		GUIGlobalEvent.Instance().ShowLevelTimer( uiSeconds, ELevelType.UnionBoss);
		
		if( ComponentSingleton<LoadingUI>.Ins.IsShow )
		{
			ComponentSingleton<LoadingUI>.Ins.Hide();
		}	
	}

	/// <summary>
	/// Sends the buy request with false and disables the button until the result arrives; the
	/// result handler re-enables it through _RefreshBuffUI.
	/// </summary>
	void HandleOnBuffCrystalBtnCallBack (GameObject go)
	{
		NetworkProxy.SendWorldBossBuyBuffReq( false );
		GUIGlobalEvent.Instance().SetBuffBuyBtnEnable( false );
	}

	/// <summary>
	/// Same flow as the crystal button, but the request is sent with true.
	/// </summary>
	void HandleOnBuffGoldBtnCallBack (GameObject go)	
	{
		NetworkProxy.SendWorldBossBuyBuffReq( true );
		GUIGlobalEvent.Instance().SetBuffBuyBtnEnable( false );
	}

	/// <summary>
	/// On success, stores the buff ID for slot 0 or 1; other indexes only refresh the UI. Unless
	/// the server controls the fight, it also applies the buff to the local player. On failure the
	/// panel refreshes with bSucceed false, which re-enables buying unless both caps are already
	/// reached.
	/// </summary>
	void HandleOnWorldBossBuyBuffRst (EWorldBossBuyBuffResponseCode eRet, int iBuffIdx, int iBuffID)
	{
		if( eRet == EWorldBossBuyBuffResponseCode.E_WBBBRC_SUCCESS )
		{
			LocalPlayer localPlayer = ActorManager.Instance().LocalPlayer;
			if( iBuffIdx == 0 )
			{
				m_iBuff1 = iBuffID;
				if( null != localPlayer && !GameInfo.Instance().IsServerControl )
				{
					localPlayer.BuffHandler.AddBuff( m_iBuff1, (Actor)localPlayer );
				}
			}
			else if( iBuffIdx == 1 )
			{
				m_iBuff2 = iBuffID;
				if( null != localPlayer && !GameInfo.Instance().IsServerControl )
				{
					localPlayer.BuffHandler.AddBuff( m_iBuff2, (Actor)localPlayer );
				}
			}
			_RefreshBuffUI();
		}
		else
		{
			_RefreshBuffUI( false );
		}
	}

	/// <summary>
	/// Replaces both slots without applying buffs to the player.
	/// </summary>
	void HandleOnBuffListInWorldBoss (int iBuffID1, int iBuffID2)
	{
		m_iBuff1 = iBuffID1;
		m_iBuff2 = iBuffID2;
		_RefreshBuffUI();
	}

	/// <summary>
	/// Entries for IDs with no config get empty strings. Buying stays enabled unless both slots
	/// equal their caps: with caps 5 and 8, buffs 5 and 7 leave the button enabled.
	/// </summary>
	void _RefreshBuffUI( bool bSucceed = true )
	{
		BuffConfig cfg1 = BuffConfigManager.Instance().GetBuffConfig( m_iBuff1 );
		BuffConfig cfg2 = BuffConfigManager.Instance().GetBuffConfig( m_iBuff2 );

		WorldBossBuff[] buffs = new WorldBossBuff[2];
		buffs[0] = new WorldBossBuff();
		buffs[0].buffName = cfg1==null?string.Empty:cfg1.m_strName;
		buffs[0].buffDesc = cfg1==null?string.Empty:cfg1.m_strDesc;
		buffs[1] = new WorldBossBuff();
		buffs[1].buffName = cfg2==null?string.Empty:cfg2.m_strName;
		buffs[1].buffDesc = cfg2==null?string.Empty:cfg2.m_strDesc;

		WorldBossBuffCost cost = new WorldBossBuffCost();
		cost.goldCost = m_UnionBossCfg.CoinCost;
		cost.crystalCost = m_UnionBossCfg.CrystalCost;

		GUIGlobalEvent.Instance().RefreshBuffWorldBoss( buffs, cost, bSucceed );

		if( m_iBuff1 == m_UnionBossCfg.Buff1Max && m_iBuff2 == m_UnionBossCfg.Buff2Max )
		{
			GUIGlobalEvent.Instance().SetBuffBuyBtnEnable( false );
		}
		else
		{
			GUIGlobalEvent.Instance().SetBuffBuyBtnEnable( true );
		}
	}

	/// <summary>
	/// Replaces the boss found in OnEnter with a newly spawned one.
	/// </summary>
	void HandleOnMonsterSpawned (Actor actor)
	{
		Monster m = actor as Monster;
		if( m.MonsterType == EMonsterType.WorldBoss )
		{	
			m_GlobalBoss = m;
		}
	}

	/// <summary>
	/// Types 4, 9 and 7 fill the reward fields and other types are ignored; a later notice of the
	/// same type overwrites the earlier values. Type 9 builds a reward item only when its first
	/// item entry has a nonzero itemType.
	/// </summary>
	void HandleOnGeneralRewardNtf (GCMobileGeneralRewardNtf msg)
	{
		if( msg.rewardType == 4 ) //  世界BOSS第一控制伤害奖励
		{
			m_iDPSReward = (int)msg.gold;
			m_iDPSRewardExp = (int)msg.exp;
		}
		else if( msg.rewardType == 9 ) // 世界BOSS排名奖励
		{
			m_iRankReward = (int)msg.gold;
			if( msg.arrItem[0].itemType != 0 )
			{
				m_RewardItem = BagManager.Instance().genUIItem( msg.arrItem[0], 0,0, BagType.EquipBlob );
			}
		}
		else if( msg.rewardType == 7 ) // 世界BOSS最后一击
		{
			m_iLastKillReward = (int)msg.gold;
		}
	}

	/// <summary>
	/// Hides the reborn UI and caches menus before showing the result. Rank is zero-based, so
	/// playerRank 0 shows as 1. The contribution reward is set only on a win. Every non-null actor
	/// then has its input paused.
	/// </summary>
	void HandleOnSyncUnionBossFightingEnd( bool bSucceed )
	{
		uint selfDamage = TSingleton<GlobalBossFightInfo>.Instance().CurrentBossFightInfo().m_uiTotalDamage;
		MobileFightingRankInfo selfRankInfo = TSingleton<GlobalBossFightInfo>.Instance().CurrentBossFightInfo().m_SelfRankInfo;

		ComponentSingleton<RebornUI>.Ins.Hide();
		MenuPlatform.Ins.CloseAndCacheMenus();

		if( bSucceed )
		{
			m_iComtributionReward = (int)m_UnionBossCfg.ContributionPrizeBase;
			ComponentSingleton<LevelClearingUI>.Ins.Show();
			GUIGlobalEvent.Instance().SetBossWinDatas( (int)selfRankInfo.playerRank + 1, 
				                                       m_iDPSReward, 
				                                       m_iDPSRewardExp, 
				                                       m_iRankReward, 
				                                       m_iComtributionReward, 
				                                       m_RewardItem,
				                                       m_iLastKillReward );
			BattleHelper.ShowFightEndAnim( true, true );
		}
		else
		{
			ComponentSingleton<LevelFailureUI>.Ins.Show();
			GUIGlobalEvent.Instance().SetBossFairlureInfo( LevelFailureUI.EType.BOSS, new LevelFailureUI.BossFailureData{
				rank = (int)selfRankInfo.playerRank + 1,
				hurtExpReward = (int)m_iDPSRewardExp,
				hurtReward = (int)m_iDPSReward
			} );
		}
		
		foreach( var actor in ActorManager.Instance().Actors )
		{
			if( actor != null )
				actor.SetInputPaused( true );
		}
	}

	/// <summary>
	/// Unsubscribes before base cleanup so that later events no longer reach this policy.
	/// </summary>
	public override void OnExit()
	{
		GamePlayEvent.Instance().OnBuffListInWorldBoss -= HandleOnBuffListInWorldBoss;
		GamePlayEvent.Instance().OnWorldBossBuyBuffRst -= HandleOnWorldBossBuyBuffRst;
		GamePlayEvent.Instance().OnGeneralRewardNtf -= HandleOnGeneralRewardNtf;
		GamePlayEvent.Instance().OnSyncUnionBossFightingEnd -= HandleOnSyncUnionBossFightingEnd;
		GamePlayEvent.Instance().OnMonsterSpawned -= HandleOnMonsterSpawned;
		
		GUIGlobalEventHandler.Instance().OnBuffGoldBtnCallBack -= HandleOnBuffGoldBtnCallBack;
		GUIGlobalEventHandler.Instance().OnBuffCrystalBtnCallBack -= HandleOnBuffCrystalBtnCallBack;
		
		base.OnExit();
	}
}
