/*
 * Runs a PVE copy level: the base policy's flow plus bag, timeout, quit and reward handlers, a
 * star rating that falls with elapsed time, and the clearing screens at the end. OnEnter
 * subscribes the handlers and enters the achievement battle state. OnExit removes the same
 * handlers and exits that state, and reports the finished level only when the player claimed the
 * clearing rewards. A copy score starts a coroutine on the level that waits out the QTE time and
 * pauses the level. It then shows either the QTE clearing UI, when a QTE handler exists, or the
 * flip-card draw UI with experience and coin scaled for the harder difficulties. Timeout, quit,
 * the blood castle reward screen and the reward claim each end with a leave-copy request.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// GamePolicyPVE
/// level, boss, normal monster, may contain plot
/// </summary>
public class GamePolicyPVE : GamePolicyBase
{
	/// <summary>
	/// 是否完成关卡
	/// </summary>
	bool m_finishLevel = false;

	/// <summary>
	/// 更新星形计数器的时间统计
	/// </summary>
	float m_fUpdateStarElapsed = 0.0f;

	
	/// <summary>
	/// ctor
	/// </summary>
	/// <param name="cfg"></param>
	public GamePolicyPVE(LevelConfig cfg)
		: base(cfg)
	{

	}



	/// <summary>
	/// enter state
	/// </summary>
	public override void OnEnter()
	{		
		// The base entry runs first, before the PVE handlers are added.
		base.OnEnter();

		GUIGlobalEventHandler.Instance().OnOpenCommonSystemMenu += HandleOpenBagUI;
		GUIGlobalEventHandler.Instance().OnCloseBagMenu += HandleCloseBagUI;
		GUIGlobalEventHandler.Instance().OnLevelClearingGetRewards += HandleOnLevelClearingGetRewards;

		GamePlayEvent.Instance().OnCopyFightTimeOut += GamePolicyPVE_OnCopyFightTimeOut;

		GamePlayEvent.Instance().OnCopyFightBossDieTimeOut += GamePolicyPVE_OnCopyFightBossDieTimeOut;

		// The quit delegate is assigned, not added, so it replaces any handler set before.
		ComponentSingleton<AbyssVectorUI>.Ins.delegateQuitLevel = HandleOnQuitLevel;
		GlobalEvent.Instance().OnBloodyCastleRewardRst += GamePolicyPVE_OnBloodyCastleRewardRst;

		// time policy begin.
		AchievementManager.Instance().enterBattle();
	}

	/// <summary>
	/// On a boss-death timeout, the death of beKilled by killer is sent to the server.
	/// </summary>
	private void GamePolicyPVE_OnCopyFightBossDieTimeOut(Actor killer, Actor beKilled)
	{
		NetworkProxy.SendActorDie(killer, beKilled);
	}

	private void GamePolicyPVE_OnCopyFightTimeOut()
	{
		Helper.showOpMsg(1007041); // 时间到，副本失败！ 。

		// The leave-copy request waits for the message box's OK, which is set after the message is
		// shown.
		ComponentSingleton<MSGBoxUI>.Ins.delegateOnOK = () =>
		{
			NetworkProxy.SendLeaveCopyRequest();
		};
	}

	/// <summary>
	/// 进入等级检测阶段后- 开始倒数，根据当前的停留时间进行判断 - 使得星级发生改变
	/// </summary>
	public override void Update()
	{
		base.Update();

		// Unscaled time keeps the 5-second check at real-time pace even when the time scale slows
		// or stops the game.
		m_fUpdateStarElapsed += Time.unscaledDeltaTime;

        //每隔5秒判断一次
		if (m_fUpdateStarElapsed > 5.0f)
		{
			m_fUpdateStarElapsed = 0.0f;

			//默认三星
			float rate = 1f;
			// The rate falls from 1.0 to about 0.666 over Star03 seconds, then to 0.333 by Star02,
			// and stays there. With Star03 = 60 and Star02 = 120: at 30 s the rate is 0.666 +
			// 0.333 × 30/60 ≈ 0.83; at 90 s fTotal = 60, fRemain = 30, so the rate is 0.333 +
			// 0.333 × 0.5 ≈ 0.50.
			if (m_fPolicyElapsed <= m_LevelConfig.Star03)
			{
				float fTotal = m_LevelConfig.Star03;
				float fRemain = m_LevelConfig.Star03 - m_fPolicyElapsed;
				rate = 0.666f + 0.333f * (fRemain / fTotal);
			}
			else if (m_fPolicyElapsed <= m_LevelConfig.Star02)
			{
				float fTotal = m_LevelConfig.Star02 - m_LevelConfig.Star03;
				float fRemain = fTotal - (m_fPolicyElapsed - m_LevelConfig.Star03);
				rate = 0.333f + 0.333f * (fRemain / fTotal);
			}
			else
			{
				rate = 0.333f;
			}

			// The star counter is refreshed once per 5-second check, not every frame.
			GUIGlobalEvent.Instance().RefreshLevelStarCounter(rate);
		}
	}

	/// <summary>
	/// exit state
	/// </summary>
	public override void OnExit()
	{
		base.OnExit();

		// The new chapter and level index are reported only after the rewards were claimed, since
		// m_finishLevel is set only in HandleOnLevelClearingGetRewards.
		if (m_LevelConfig != null && m_finishLevel)
		{
			int chapterID = WorldMapManager.Instance().GetCurNewChapter();
			LevelMap map = WorldMapManager.Instance().GetCurNewLevel(m_LevelConfig.ID);

			if (map != null && KoreaTrackingTool.Instance != null)
			{
				KoreaTrackingTool.Instance.UpgradeBarrierAdbrix(chapterID, map._index);
			}
		}

        GUIGlobalEventHandler.Instance().OnOpenCommonSystemMenu -= HandleOpenBagUI;
        GUIGlobalEventHandler.Instance().OnCloseBagMenu -= HandleCloseBagUI;
		GUIGlobalEventHandler.Instance().OnLevelClearingGetRewards -= HandleOnLevelClearingGetRewards;

		GamePlayEvent.Instance().OnCopyFightTimeOut -= GamePolicyPVE_OnCopyFightTimeOut;
		GamePlayEvent.Instance().OnCopyFightBossDieTimeOut -= GamePolicyPVE_OnCopyFightBossDieTimeOut;
		GlobalEvent.Instance().OnBloodyCastleRewardRst -= GamePolicyPVE_OnBloodyCastleRewardRst;

		// Paired with enterBattle in OnEnter.
		AchievementManager.Instance().exitBattle();
	}

	public override void OnLocalPlayerCreated(Actor actor, int iTeamID = -1)
	{
		base.OnLocalPlayerCreated(actor, iTeamID);

		_UseNoSkillAutoFightAI(actor);
	}

	public override void OnPlayerInited(Actor actor)
	{
		base.OnPlayerInited(actor);


		// Only the local player, and only with auto fight active, switches to hybrid control;
		// LocalSpawned is added only when the blackboard lacks it.
		if(actor.PlayerType == EPlayerType.Local &&
			GameInfo.Instance().AutoFightType != E_AutoBattle_Type.Inacitve)
		{
			(actor as LocalPlayer).SwitchCtrlType(ELocalCtrlType.Hybrid);
	
			if ( !_Level.Instance().BlackBoard.HaveBoolValue( "LocalSpawned" ) )
			{
				_Level.Instance().AddBoolValue( "LocalSpawned", true );
			}
		}		
	}

	private void HandleOpenBagUI()
	{
		BagManager.Instance().EnterBattleBagState();
	}

	private void HandleCloseBagUI()
	{
		BagManager.Instance().ExitBattleBagState();
	}

	protected override void _ShowMainUI()
	{
		//UI
        ComponentSingleton<MainBattleUI>.Ins.Show();
        ComponentSingleton<MainBattleUI>.Ins.SetCityOrBattle(MainBattleUI.E_MainUIType.BattleState);
		ComponentSingleton<BattleHUDUI>.Ins.Show();

        // Only above level 5 does the auto button get the current AutoFightType.
        if (MyPlayerInfo.Instance().Level > 5)
        {
            GUIGlobalEvent.Instance().SetAutoBtnState(true, GameInfo.Instance().AutoFightType );
        }
	}

	private void HandleOnQuitLevel()
	{
		NetworkProxy.SendLeaveCopyRequest();
	}

	/// <summary>
	/// The blood castle's end: its reward screen with the score, the score's experience, the flips
	/// and the chests. The message carries no kill tallies, fight experience or grade: those show
	/// as none.
	/// </summary>
	private void GamePolicyPVE_OnBloodyCastleRewardRst(GCBloodyCastleRewardRst msg)
	{
		// Quitting from the reward screen hides it and then sends the leave-copy request.
		ComponentSingleton<BloodCastleRewardUI>.Ins.delegateQuitLevel = () =>
		{
			ComponentSingleton<BloodCastleRewardUI>.Ins.Hide(true);
			HandleOnQuitLevel();
		};
		ComponentSingleton<BloodCastleRewardUI>.Ins.Show();
		GUIGlobalEvent.Instance().BloodyCastleRewardD(new int[5], 0, (int)msg.creditsExp, (int)msg.credits, (int)msg.flipNum, -1,
			msg.exps, msg.golds, msg.items, msg.itemNums, msg.flipCardIndices);
	}

	/// <summary>
	/// handle copy score - show the clearing after a delay
	/// </summary>
	public override void HandleOnMobileCopyScore(ref GlobalEvent.stLevelPrizeParam param)
	{
		if (Logger.ms_bEnabled)
		{
			Logger.Log( "### GamePolicyPVE HandleOnMobileCopyScore" );
		}

		if (Logger.ms_bEnabled)
		{
			Logger.Log( string.Format("### CopyScore in {0} sec.", param.fQteDuration) );
		}

		// The clearing runs as a coroutine on the level object, so it stops if that object is
		// destroyed or disabled before the wait ends.
		_Level.Instance().StartCoroutine(_DelayCopyScore(param));

		// The reborn panel closes at once, without waiting for the delay.
		if (ComponentSingleton<RebornUI>.Ins.IsShowAndActive())
		{
			ComponentSingleton<RebornUI>.Ins.Hide(true);
		}
	}

	/// <summary>
	/// 延后显示score过程
	/// </summary>
	private IEnumerator _DelayCopyScore(GlobalEvent.stLevelPrizeParam param)
	{
		// A zero QTE duration falls back to a fixed 3-second wait; any other value, e.g. 4.5,
		// waits that many seconds.
		if (param.fQteDuration == 0f)
		{
			yield return new WaitForSeconds(3.0f);
		}
		else
		{
			yield return new WaitForSeconds(param.fQteDuration);
		}

		if (Logger.ms_bEnabled)
		{
			Logger.Log( "### Show LevelClearingUI." );
		}

		// Open menus are closed and cached before any clearing UI shows.
		MenuPlatform.Ins.CloseAndCacheMenus(true);

		// A present QTE handler selects the QTE clearing path; otherwise the flip-card draw path
		// runs.
		bool isCopyQTELevel = (TSingleton<QTEHandler>.Instance(false, false) != null);
		if (isCopyQTELevel)//副本战斗胜利处理
		{
			ComponentSingleton<LevelClearingUI>.Ins.Show();
		}


		// In both paths the level's reactor is paused and the star counter stops, so the rating no
		// longer changes.
		_Level.Instance().SetReactorPause( true );
		GUIGlobalEvent.Instance().ActiveLevelStarCounter( false );

		if (isCopyQTELevel)
		{
		    LevelPVEClearingData clearingData = new LevelPVEClearingData(param);
		    clearingData.levelName = m_LevelConfig.Name;
		    clearingData.type = ((TSingleton<QTEHandler>.Instance(false, false) == null) 
				? LevelClearingUI.E_LevelType.ELEVEL_NORMAL_TYPE 
				: LevelClearingUI.E_LevelType.ELEVEL_QTE_TYPE);
		
		    // Drop items are null when there is no play state.
		    clearingData.dropItems = GameStatePlay.Instance() != null ? GameStatePlay.Instance().bossDropItems : null;
		
		    LevelConfig levelCfg = LevelConfigManager.Instance().GetLevelConfig(GameInfo.Instance().LevelID);
            if (levelCfg != null)
            {
                // The shown experience is the level's sweep experience, and stays unset if the
                // level config is missing.
                clearingData.exp = levelCfg.SweepExp;
            }
		
		    GUIGlobalEvent.Instance().SetLevelClearingDatas(clearingData);
			//显示胜利动画
            BattleHelper.ShowFightEndAnim(true, true);
		}
        else //翻牌战斗胜利处理
        {
			ClearingDrawData clearignDrawData = new ClearingDrawData(param);
			clearignDrawData.drawItems = GameStatePlay.Instance().bossDropItems;
            clearignDrawData.unpickedItems = GameStatePlay.Instance().bossUnpickedItems;

			//Copy实际经验
			LevelConfig levelCfg = LevelConfigManager.Instance().GetLevelConfig(GameInfo.Instance().LevelID);
			if (levelCfg != null)
			{
				int expCnt = levelCfg.SweepExp;
                int coinCnt = levelCfg.SweepMoney;
				// Harder and hardest difficulties scale experience and coin by a world parameter
				// taken as a percent and truncated to int: SweepExp 1000 with parValue 150 gives
				// 1500, and SweepMoney 333 with 150 gives 499. Normal difficulty, or a missing
				// parameter, keeps the base value.
				if (GameInfo.Instance().m_eLevelDiffcult == EMobileCopyDiffcult.ECopyDiffcultHarder)
				{                   
					WorldParConfig expWPC = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.LEVEL_HARDER_EXP_RADIO);
					if (expWPC != null)
					{
						expCnt = (int)(expCnt * expWPC.parValue / 100.0f);
					}
                    WorldParConfig moneyWPC = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.LEVEL_HARDER_GOLD_RATIO);
                    if (moneyWPC != null)
                    {
                        coinCnt = (int)(coinCnt * moneyWPC.parValue / 100.0f);
                    }
				}
				else if (GameInfo.Instance().m_eLevelDiffcult == EMobileCopyDiffcult.ECopyDiffcultHardest)
				{                   
					WorldParConfig expWPC = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.LEVEL_HARDEST_EXP_RADIO);
					if (expWPC != null)
					{
						expCnt = (int)(expCnt * expWPC.parValue / 100.0f);
					}
                    WorldParConfig moneyWPC = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.LEVEL_HARDEST_GOLD_RATIO);
                    if (moneyWPC != null)
                    {
                        coinCnt = (int)(coinCnt * moneyWPC.parValue / 100.0f);
                    }
				}


				clearignDrawData.exp = expCnt;
				clearignDrawData.coin = coinCnt;
                //通关级数-分享消息
                ShareInfoConfig sic = ShareInfoConfigManager.Instance().GetSharenInfoConfigFromCSV((int)ShareInfoType.THROUGH_LEVELNUMBER);
                if (sic != null && ShareInfoUI.CanShareInfo)
                {
                    int shareStars = int.MaxValue;
                    int.TryParse(sic.Rule, out shareStars);
                    int chapterStars = PlayerPrefs.GetInt("CurrentChapterStars");
                    int levelStars = PlayerPrefs.GetInt("CurrentStageStars");
                    // The chapter total swaps this stage's stored stars for the stars just earned,
                    // and the share fires only when that total first reaches the rule: with rule
                    // 30, chapter 28, stage 1 and 3 earned, the total is 30, and 28 < 30 ≤ 30
                    // shares.
                    int totalStars = clearignDrawData.starCount - levelStars + chapterStars;
                    if (chapterStars < shareStars && totalStars >= shareStars)
                    {
                        string ChapterName = PlayerPrefs.GetString("CurrentChapterName");
                        // The stored chapter name is used, or the level's name when it is empty.
                        ComponentSingleton<ShareInfoUI>.Ins.ChapterStarsShare(string.IsNullOrEmpty(ChapterName) ? levelCfg.Name : ChapterName, totalStars);     
                    }
                    if (Logger.ms_bEnabled)
                    {
                        Logger.Log(chapterStars.ToString() + "/" + totalStars.ToString());
                    }
                }
			}

			GUISFXHelper.PlaySFXVectory();

            //显示胜利动画
            BattleHelper.ShowFightEndAnim(true, false, () =>
                {
                    GameDirector.Instance().StartCoroutine(DelayShowClearingDrawUI(clearignDrawData));
                });
        }//end.
	}

	IEnumerator DelayShowClearingDrawUI(ClearingDrawData clearignDrawData)
	{
		//延时1.5s，播放胜利动画              
		yield return new WaitForSeconds(1.5f);

		// Shows the draw UI, hands it the clearing data, then sets both single-copy union buff
		// effects to 1.0.
		ComponentSingleton<ClearingDrawUI>.Ins.Show();
		GUIGlobalEvent.Instance().ClearingDrawSetData(clearignDrawData);

		GUIGlobalEvent.Instance().SetUnionBuffEffect(EBuffTypeInUnion.EBuffType_SingleCopy_COIN, 1.0f);
		GUIGlobalEvent.Instance().SetUnionBuffEffect(EBuffTypeInUnion.EBuffType_SingleCopy_EXP, 1.0f);
	}

	/// <summary>
	/// handle level clearing get rewards
	/// </summary>
	private void HandleOnLevelClearingGetRewards()
	{		
		// Sets the local player moving, marks the level finished for OnExit's report, and sends
		// the leave-copy request.
		LocalPlayer me = ActorManager.Instance().LocalPlayer;
		me.ChangeState(EActorState.Move, true);
		m_finishLevel = true;
		NetworkProxy.SendLeaveCopyRequest();
	}

}
