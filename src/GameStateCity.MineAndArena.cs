/*
 * Drives two city-screen features, treasure mining ("scoop mine") and the PVP arena, as handlers
 * that turn UI events into network requests and server replies into UI refreshes. Mining follows a
 * loop: opening the menu or changing state sends a system-info request, and
 * HandleOnScoopMineSysInfo rebuilds the gold, exp and item totals that GetMineRewar later checks
 * against free bag slots. The arena keeps shared state: the last info reply, a queue of unclaimed
 * season awards with a cursor, and match flags, all hooked up by OnEnter_PVP. The award cursor
 * moves only forward, through _ShowNextAwardOnUI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//游戏状态：主城
public partial class GameStateCity : GameStateBase
{
	/// <summary>
	/// Checks crystal first, then bag space against m_bagNums, which is set only in the Scooping
	/// case of HandleOnScoopMineSysInfo. The reward request goes out only when both checks pass.
	/// needEnouhBag is always sent as true.
	/// </summary>
	private void GetMineRewar(bool consumeCrystal,int nums)
	{
		bool needEnouhBag = true;
		int emptyNums = BagManager.Instance().getAllEmptySlot();
		if(consumeCrystal == true && nums > MyPlayerInfo.Instance().MyAssetProperty.totalCrystal)
		{
			String str = StringTable.GetString(EStrCategory.OperationFeedback,1005);
			ComponentSingleton<HintBoxExUI>.Ins.ShowHintBoxEx(str,GUIHelper.ParseStringTable(1050094),
			()=>{GamePayManager.Instance().ShowPayUI ();},
			GUIHelper.ParseStringTable(1050095),
			()=>{});
			return;
		}
		
		// The confirm button of this hint closes the mining UI and opens the common system menu so
		// the player can free slots; the second button does nothing.
		if(emptyNums < m_bagNums)
		{
			String str = StringTable.GetString(EStrCategory.OperationFeedback,1040020);
			String msg = String.Format(str,m_bagNums);
			str =  StringTable.GetString(EStrCategory.OperationFeedback,1040021);
			ComponentSingleton<HintBoxExUI>.Ins.ShowHintBoxEx(msg,str,()=>{
				ComponentSingleton<ScoopMineUI>.Ins.Hide ();
				GUIGlobalEventHandler.Instance ().OpenCommonSystemMenu ();
			},
			GUIHelper.ParseStringTable(1050096),
			()=>{
			     	});
		}
		else
		{
			NetworkProxy.SendGetMineRewarReq(needEnouhBag,consumeCrystal);
	
		}
	}
	void ScoopMineOnOpenMineMenu()
	{
		// The flag makes the next system-info reply open the mining UI instead of only refreshing
		// data.
		ScoopMineUIisOpen = true;
		NetworkProxy.SendScoopMineSysReq();
	}
	//特色玩法 寻宝 不用判断是否购买了寻宝熊猫
	void UsePandaBuff()
	{
		// With item 12048 already in the bag the buff is used at once; otherwise it is bought
		// through the mall and used in the purchase callback, or a message box appears when no
		// mall entry exists.
		if(BagManager.Instance().checkHasItem(12048,1))
		{
			NetworkProxy.SendCGUseScoopMineBuffReq();
		}
		else
		{
			ItemMallConfig itemCfg = ItemMallConfigManager.Instance().GetItemCfgListByBuyTypeForAutoBuy(12048);
			if(null != itemCfg)
			{
				AutoBuyManager.Instance().autoBuyOne(
				                                 1041001,1,12048,
				                                 ()=>
				                                 {
				    NetworkProxy.SendCGUseScoopMineBuffReq();
				},
				E_OperateAutoModelType.NormalMode);
			}
			else
			{
				ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.ONLY_OK,GUIHelper.ParseStringTable(1050097));
			}
		}
	}
	
	/// <summary>
	/// Builds a new dictionary from the config's three drop slots, each slot's amount times its
	/// count, summing slots that share an item ID. Example: slot 1 is item 5 ×2, slot 3 is item 5
	/// ×3, counts (1,0,4) give {5: 2 + 12 = 14}. Counts of zero or below skip their slot.
	/// </summary>
	static Dictionary<int,int> DictionaryAddvalue(ScoopMineConfig cfg,int count1,int count2,int count3)
	{
		Dictionary<int,int> rewar = new Dictionary<int,int>();
		if(count1 > 0)
		{
			if(rewar.ContainsKey((int)cfg.FallItem1_ID))
			{
				rewar[(int)cfg.FallItem1_ID] = rewar[(int)cfg.FallItem1_ID] + (int)cfg.FallItem1_Num * count1;
			}
			else
			{
				rewar.Add((int)cfg.FallItem1_ID,(int)cfg.FallItem1_Num * count1);
			}
		}
		if(count2 > 0)
		{
			if(rewar.ContainsKey((int)cfg.FallItem2_ID))
			{
				rewar[(int)cfg.FallItem2_ID] = rewar[(int)cfg.FallItem2_ID] + (int)cfg.FallItem2_Num * count2;
			}
			else
			{
				rewar.Add((int)cfg.FallItem2_ID,(int)cfg.FallItem2_Num * count2);
			}
		}
		if(count3 > 0)
		{
			if(rewar.ContainsKey((int)cfg.FallItem3_ID))
			{
				rewar[(int)cfg.FallItem3_ID] = rewar[(int)cfg.FallItem3_ID] + (int)cfg.FallItem3_Num * count3;
			}
			else
			{
				rewar.Add((int)cfg.FallItem3_ID,(int)cfg.FallItem3_Num * count3);
			}
		}
		return rewar;
	}
	
	/// <summary>
	/// Adds per-ten-minute gold and exp and one unit of each drop for mines 1..mineid onto the
	/// running totals without clearing them, so the caller must reset them first. A missing config
	/// stops the loop and leaves partial totals; mineid of 0 or less adds nothing.
	/// </summary>
	void initMininfo(int mineid)
	{
		for(int i = 1; i <= mineid ; i++)
		{
			ScoopMineConfig cfg = ScoopMineConfigmanager.Instance().GetMineConfig(i);
			if(cfg == null)
			{
				Logger.LogError("寻宝配置文件读取失败：mineid（"+i+")");
				return;
			}
			m_curGoldCount = m_curGoldCount + cfg.CoinPerTenMinu;    //金币数量
			m_curExpCount = m_curExpCount + cfg.ExpPerTenMinu;		//经验数量
			Dictionary<int,int> reward = DictionaryAddvalue(cfg,1,1,1);
			foreach(int key in reward.Keys)
			{
				if(m_inBagRewar.ContainsKey(key))
				{
					m_inBagRewar[key] = m_inBagRewar[key] + reward[key];
				}
				else
				{
					m_inBagRewar.Add(key,reward[key]);
				}
			}
		}
	}
	void HandleOnScoopMineSysInfo(GCScoopMineSysRes msg)
	{
		// The mining UI is opened only after ScoopMineOnOpenMineMenu has set the flag; other
		// replies only refresh data.
		if(true == ScoopMineUIisOpen)
		{
			if(false == ComponentSingleton<ScoopMineUI>.Ins.IsShow)
			{
				ComponentSingleton<MainUI>.Ins.Hide();
				ComponentSingleton<ScoopMineUI>.Ins.Show();
			}
		}
		// Totals are reset here because initMininfo only adds to them.
		m_isExcess = false;
		m_inBagRewar.Clear();
		m_curGoldCount = 0;
		m_curExpCount = 0;
		ScoopMineSysStruct msgStruct = msg.scoopMineSys;
		m_CurMineStatus = (CurMineStatus)msgStruct.curMineStatus;
		int buffState = 0;
		// The configured duration is added as hours to the buff start time, and the seconds left
		// until that end are clamped at 0. Example: start 10:00, value 2, now 11:30 gives 1800.
		if(0 < msg.scoopMineBuffStartTime)
		{
			DateTime actStartTime = Helper.StandardTimeToDateTime((uint)msg.scoopMineBuffStartTime);
			uint buffTotalTimeInSec = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.SCOOPMINE_BUFFDURATION).parValue;
			DateTime endTime = actStartTime.AddHours(buffTotalTimeInSec);
			buffState = Mathf.Max(0,(int)(endTime-GameInfo.Instance().CurrentTime).TotalSeconds);
		}
		else
		{
			buffState = 0;
		}
		// The server's mine count is capped at m_MaxMineNum before totals are built.
		if(msgStruct.mineID > m_MaxMineNum)
		{
			m_creMineNum = m_MaxMineNum;
		}
		else
		{
			m_creMineNum = (int) msgStruct.mineID;
		}
		initMininfo (m_creMineNum);
		switch(msgStruct.curMineStatus)
		{
		case (int)CurMineStatus.NoStatus_Mine:				 //无操作
			GameInfo.Instance().m_MineStartTime = 0;
			GUIGlobalEvent.Instance().RefreshMineUIInfo(CurMineStatus.NoStatus_Mine,m_creMineNum,m_curGoldCount,m_curExpCount,0,0,m_inBagRewar,new Dictionary<int,int>(),0,buffState);
			break;
		case (int)CurMineStatus.Scooping_Mine:				//正在寻宝
			GameInfo.Instance().m_MineStartTime = msgStruct.startTime;
			GUIGlobalEvent.Instance().RefreshMineRedTip();
	
			// When the UI is hidden the reply returns here and skips the item totals and
			// m_bagNums; the status was already stored above.
			if(false == ComponentSingleton<ScoopMineUI>.Ins.IsShow)
			{
				return;
			}
			itemlist.Clear();
			OnFlooritemlist.Clear();
			allitemlist.Clear();
			allOnFlooritemlist.Clear();
			// Mine entries are read from index 1 up to m_creMineNum, matching the config IDs, and
			// each mine's basket and floor counts are merged into all-mine totals.
			for(int i = 1; i <= m_creMineNum ; i++)
			{
				ScoopMineConfig cfg = ScoopMineConfigmanager.Instance().GetMineConfig(i);
				itemlist = DictionaryAddvalue(cfg,(int)msgStruct.mine[i].awardItemListInBasket[0],(int)msgStruct.mine[i].awardItemListInBasket[1],(int)msgStruct.mine[i].awardItemListInBasket[2]);
				OnFlooritemlist = DictionaryAddvalue(cfg,(int)msgStruct.mine[i].awardItemListOnFloor[0],(int)msgStruct.mine[i].awardItemListOnFloor[1],(int)msgStruct.mine[i].awardItemListOnFloor[2]);
				foreach(int key in itemlist.Keys)
				{
					if(allitemlist.ContainsKey(key))
					{
						allitemlist[key] = allitemlist[key] + itemlist[key];
					}
					else
					{
						allitemlist.Add(key,itemlist[key]);
					}
				}
				foreach(int key in OnFlooritemlist.Keys)
				{
					if(allOnFlooritemlist.ContainsKey(key))
					{
						allOnFlooritemlist[key] = allOnFlooritemlist[key] + OnFlooritemlist[key];
					}
					else
					{
						allOnFlooritemlist.Add(key,OnFlooritemlist[key]);
					}
				}
			}
			// Gold and exp are scaled by base multiplier plus buff multiplier times effect
			// percent. Example: gold 100, coinAndExp 3, buff count 2, effect 50 gives 100 × (3 + 2
			// × 0.5) = 400.
			uint buffEffect = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.SCOOPMINE_BUFF_EFFECT).parValue;
			GUIGlobalEvent.Instance().RefreshMineUIInfo(CurMineStatus.Scooping_Mine,
			                                     m_creMineNum,Mathf.RoundToInt(m_curGoldCount * ((float)msgStruct.coinAndExp + msg.coinAndExpByBuff * ((float)buffEffect/(float)100.0))),Mathf.RoundToInt(m_curExpCount * ((float)msgStruct.coinAndExp + msg.coinAndExpByBuff * ((float)buffEffect/(float)100.0))),
			                                   Mathf.RoundToInt(m_curGoldCount * ((float)msgStruct.coinAndExpOnFloor + msg.coinAndExpByBuffOnFloor * ((float)buffEffect/(float)100.0))), Mathf.RoundToInt(m_curExpCount * ((float)msgStruct.coinAndExpOnFloor + msg.coinAndExpByBuffOnFloor * ((float)buffEffect/(float)100.0))),allitemlist,
			                                   allOnFlooritemlist,msgStruct.startTime,buffState);
			// m_bagNums counts distinct item IDs across basket and floor, one slot per ID.
			// Example: basket {A,B}, floor {B,C} gives 3.
			m_bagNums = allitemlist.Count;
			// Any floor gold or exp marks the haul as exceeding the basket.
			if(msgStruct.coinAndExpOnFloor > 0)
			{
				m_isExcess = true;
			}
			foreach(int key in allOnFlooritemlist.Keys)
			{
				if(!allitemlist.ContainsKey(key))
				{
					m_bagNums = m_bagNums +1;
				}
			}
			break;
		case (int)CurMineStatus.AlreadyPaid_Mine:			//已经结束，等待支付
			break;
		case (int)CurMineStatus.WaitPickUp_Mine:			//已经结束，等待收取
			break;
		}
		m_CurMineStatus = (CurMineStatus)msgStruct.curMineStatus;
	}
	
	
	void HandleOnStartMining()
	{
		// The status is set locally at once; the follow-up info request brings the server's full
		// state.
		m_CurMineStatus = CurMineStatus.Scooping_Mine;
		GUISFXHelper.PlaySFX(E_SfxType.xunbao_kaishi);
		NetworkProxy.SendScoopMineSysReq();
	}
	void HandleOnGetMineReward(CurMineStatus state)
	{
		m_CurMineStatus = state;
		// Every case is empty, so the effect is only storing the state and re-requesting system
		// info.
		switch(m_CurMineStatus)
		{
		case CurMineStatus.NoStatus_Mine:
			break;
		case CurMineStatus.Scooping_Mine:
			break;
		case CurMineStatus.AlreadyPaid_Mine:
			break;
		case CurMineStatus.WaitPickUp_Mine:		
			break;
		}
		NetworkProxy.SendScoopMineSysReq();
	}
	
	void OnEnter_PVP()
	{
		// Each arena UI event and server reply is routed to its handler here; the handlers below
		// fire only after this has run.
		GUIGlobalEventHandler.Instance().OnOpenPVPArenaMenu += GameStateCity_OnOpenPVPArenaMenu;
		GUIGlobalEventHandler.Instance().OnStartPVPRivalMatch += GameStateCity_OnStartPVPRivalMatch;
		GUIGlobalEventHandler.Instance().OnCancelPVPRivalMatch += GameStateCity_OnCancelPVPRivalMatch;
		GUIGlobalEventHandler.Instance().OnOpenPVPOldRanklistMenu += GameStateCity_OnOpenPVPOldRanklistMenu;
		GUIGlobalEventHandler.Instance().OnStartPVPEnterFray += GameStateCity_OnStartPVPEnterFray;
		GUIGlobalEventHandler.Instance().OnExitPVPArenaMenu += GameStateCity_OnExitPVPArenaMenu;
		GUIGlobalEventHandler.Instance().OnOpenPVPMedalShop += GameStateCity_OnOpenPVPMedalShop;
		GUIGlobalEventHandler.Instance().OnGetArenaRankWithGroupid += GameStateCity_OnGetArenaRankWithGroupid;
		GUIGlobalEventHandler.Instance().OnGetPVPPrizes += GameStateCity_OnGetPVPPrizes;
		GUIGlobalEventHandler.Instance().OnPVPBuyChallengesNumber += GameStateCity_OnPVPBuyChallengesNumber;
		GUIGlobalEventHandler.Instance().OnAutoPVPRivalMatch += AutoPvpRivalMatch;
		GlobalEvent.Instance().OnPvpInfoRst += HandleOnPvpInfoRst;
		GlobalEvent.Instance().OnPvpRankListRst += HandleOnPvpRankListRst;
		GlobalEvent.Instance().OnPvpGetPrizeRst += HandleOnPvpGetPrizeRst;
		GlobalEvent.Instance().OnPvpDoublePrizeTimeInfo += HandleOnPvpDoublePrizeTimeInfo;
		GlobalEvent.Instance().OnPvpAddChallengeNum += GameStateCity_OnPvpAddChallengeNum;
		GamePlayEvent.Instance().OnPlayerAppear += HandleOnPVPPlayerAppear;
		GamePlayEvent.Instance().OnPlayerDisappear += HandleOnPVPPlayerDisappear;
		GlobalEvent.Instance().OnCopyTeamInfoChg += HandleOnPVPCopyTeamInfoChg;
		GlobalEvent.Instance().OnCopyTeamRst += HandleOnPVPCopyTeamRst;
		// When the last battle began from the arena, returning to the city reopens the arena menu.
		if(GameInfo.Instance().BeforeBattlePage == GUIMenuConfig.E_UINameType.MenuArenaPVP)
		{
			GameStateCity_OnOpenPVPArenaMenu();
		}
	}
	
	void GameStateCity_OnPvpAddChallengeNum(EAddPvpChallengeNumReturnCode eReturn)
	{
		if(eReturn == EAddPvpChallengeNumReturnCode.AddPvpChallenge_SUCCESS)
		{
			// On success the cached info reply is replayed so the arena panel redraws with the new
			// challenge count read from the player info; failures show feedback for the return
			// code.
			if(m_PvpInfo != null)
			{
				HandleOnPvpInfoRst(m_PvpInfo);
			}
		}
		else
		{
			Helper.ShowOpFeedback((int)eReturn);
		}
	}
	
	void GameStateCity_OnPVPBuyChallengesNumber(int number)
	{
		NetworkProxy.SendPVPBuyChallengeNumber(number);
	}
	
	void _PVPReset()
	{
		m_bInPVPMatch = false;
		m_bPVPMatchSuccess = false;
	}
	
	void GameStateCity_OnGetPVPPrizes()
	{
		// Index -1 means no award has been shown yet; an index past the end means the queue is
		// used up.
		if(m_iCurrPVPAwardIdx == -1 || m_iCurrPVPAwardIdx >= m_listPVPAwards.Count)
		{
			ComponentSingleton<RewarUI>.Ins.Hide();
			Logger.LogError("Failed to find current award!!");
			return;
		}
		NetworkProxy.SendPVPGetPrizeReq(m_listPVPAwards[m_iCurrPVPAwardIdx].m_iSection,false);
		// After the last queued award is claimed, fresh info is requested and the reward panel
		// closes. The following _ShowNextAwardOnUI call then moves the cursor past the end and
		// returns. Example: two awards, cursor 1 claims, hides, and moves to 2.
		if(m_iCurrPVPAwardIdx == m_listPVPAwards.Count - 1)
		{
			NetworkProxy.SendPVPInfoReq();
			ComponentSingleton<RewarUI>.Ins.Hide();
			GUISFXHelper.PlaySFX(E_SfxType.jiangli_lingqu);
		}
		_ShowNextAwardOnUI();
	}
	
	void GameStateCity_OnOpenPVPMedalShop()
	{
	}
	
	void GameStateCity_OnExitPVPArenaMenu()
	{
		// The arena panel is hidden inside the daily-task check's callback, not directly.
		GUIHelper.CheckDailyTaskBeforeOpenMainUI(()=>{
			ComponentSingleton<ArenaUI>.Ins.Hide();
		},false);
	}
	
	void GameStateCity_OnStartPVPEnterFray()
	{
		GameInfo.Instance().BeforeBattlePage = GUIMenuConfig.E_UINameType.MenuArenaPVP;
	}
	
	void GameStateCity_OnGetArenaRankWithGroupid(int groupid)
	{
		// The award queue is cleared before the rank request.
		m_listPVPAwards.Clear();
		NetworkProxy.SendPVPRankListReq(groupid);
	}
	
	void GameStateCity_OnOpenPVPOldRanklistMenu()
	{
	}
	
	void GameStateCity_OnCancelPVPRivalMatch()
	{
		// Guards against sending a second cancel while one is pending; StartPVPRivalMatch clears
		// the flag.
		if(m_bCancelMatch)
		{
			return;
		}
		m_bCancelMatch = true;
		NetworkProxy.SendCancelTeamRequest(6001,false);
	}
	
	void AutoPvpRivalMatch()
	{
		m_iCurrPVPAwardIdx = -1;
		m_listPVPAwards.Clear();
		// Like opening the arena menu, but isAutoShowMatchUI lets the next match start even with
		// no challenges left, and the main arena view is shown with false.
		isAutoShowMatchUI = true;
		NetworkProxy.SendPVPInfoReq();
		ComponentSingleton<ActivityUI>.Ins.Hide();
		ComponentSingleton<MainUI>.Ins.Hide();
		ComponentSingleton<ArenaUI>.Ins.Show();
		GUIGlobalEvent.Instance().RefreshHeroInfo((E_JOB_TYPE)MyPlayerInfo.Instance().JobType,MyPlayerInfo.Instance().Name,MyPlayerInfo.Instance().Level);
		ComponentSingleton<ArenaUI>.Ins.ShowArenaMainUI(false);
		GameInfo.Instance().BeforeBattlePage = GUIMenuConfig.E_UINameType.MenuArenaPVP;
	}
	
	void GameStateCity_OnStartPVPRivalMatch()
	{
		// A forbidden-time window blocks matching and also drops the auto-show flag.
		if(m_fPVPForbiddenTimeLeft > 0f)
		{
			isAutoShowMatchUI = false;
			Helper.showOpMsg(1007012);
			return;
		}
		// With no challenges left and no double-prize time, matching is refused unless it came
		// from the auto-match path.
		if(MyPlayerInfo.Instance().LeftPVPTimes == 0 && m_fPVPDoublePrizeTimeLeft <= 0f && !isAutoShowMatchUI)
		{
			Helper.showOpMsg(1007013);
			return;
		}
		isAutoShowMatchUI = false;
		if(m_bInPVPMatch)
		{
			return;
		}
		m_bInMatch = true;
		m_bCancelMatch = false;
		m_fPVPMatchElapsed = 0f;
		// Player records are cleared so only the opponent that appears during this match is
		// tracked.
		PlayerInfoManager.Instance().Clear();
		GUIGlobalEvent.Instance().RefreshPVPStartMatch();
		// 6001 is the same copy ID the cancel request uses.
		NetworkProxy.SendEnterCopyRequest(6001,false,false,0,false,false,false,0,EMobileCopyDiffcult.ECopyDiffcultNormal,1);
	}
	
	void GameStateCity_OnOpenPVPArenaMenu()
	{
		m_iCurrPVPAwardIdx = -1;
		m_listPVPAwards.Clear();
		NetworkProxy.SendPVPInfoReq();
		ComponentSingleton<ActivityUI>.Ins.Hide();
		ComponentSingleton<MainUI>.Ins.Hide();
		ComponentSingleton<ArenaUI>.Ins.Show();
		ComponentSingleton<ArenaUI>.Ins.ShowArenaMainUI(true);
		GameInfo.Instance().BeforeBattlePage = GUIMenuConfig.E_UINameType.MenuArenaPVP;
	}
	
	void HandleOnPvpDoublePrizeTimeInfo(GCMobilePvpDoublePrizeTimeInfo msg)
	{
	}
	
	void HandleOnPvpGetPrizeRst(GCMobilePvpGetPrizeRst msg)
	{
	}
	
	void HandleOnPvpRankListRst(GCMobilePvpRankListRst msg)
	{
		// Ranks arrive in two pages: start index 0 is stored, and start index 5 is joined to it in
		// a ten-slot array sent to the UI. The first page must arrive before the second, and the
		// two pages together must fit in ten entries or CopyTo throws. Other start indices are
		// ignored.
		if(msg.rankStIndex == 0)
		{
			if(pvprankeinfolist != null)
			{
				pvprankeinfolist = null;
			}
			pvprankeinfolist = msg.rankInfos;
		}
		else if(msg.rankStIndex == 5)
		{
			PvpRankInfoEle[] ranks = new PvpRankInfoEle[10];
			pvprankeinfolist.CopyTo(ranks,0);
			msg.rankInfos.CopyTo(ranks,pvprankeinfolist.Length);
			GUIGlobalEvent.Instance().SetRefreshPVPRanks(ranks);
		}
	}
	
	void HandleOnPvpInfoRst(GCMobilePvpInfoRst msg)
	{
		// The reply is cached for replay when challenges are bought.
		m_PvpInfo = msg;
		// Integer division gives the level bracket. Example: level 47 gives 1; level 25 gives 0,
		// since −5 / 10 truncates to 0.
		int group = (MyPlayerInfo.Instance().Level - 30) / 10;
		string playerName = MyPlayerInfo.Instance().Name;
		// Season and section are kept per player name in PlayerPrefs. A new season or first visit
		// resets the cross-group flag to 0; a section change within the same season shows a hint
		// and sets it to 1.
		if(PlayerPrefs.HasKey(playerName + "curMatchSeasonID"))
		{
			int savedSeasonID = PlayerPrefs.GetInt(playerName + "curMatchSeasonID");
			if(savedSeasonID == (int)msg.curMatchSeasonID)
			{
				if(PlayerPrefs.HasKey(playerName + "curMatchSectionID"))
				{
					int savedSectionID = PlayerPrefs.GetInt(playerName + "curMatchSectionID");
					if(savedSectionID != msg.curMatchSectionID)
					{
						// Example: level 47 gives base 40, so the hint gets 40, 49, 30 and 39.
						int levelBase = MyPlayerInfo.Instance().Level / 10 * 10;
						string hint = String.Format(GUIHelper.ParseStringTable(1050098),levelBase,levelBase + 9,levelBase - 10,levelBase - 1);
						ComponentSingleton<HintBoxExUI>.Ins.ShowHintBoxEx(hint,GUIHelper.ParseStringTable(1050083),()=>{},String.Empty,()=>{});
						PlayerPrefs.SetInt(playerName + "curMatchSectionID",(int)msg.curMatchSectionID);
						PlayerPrefs.SetInt(playerName + "isspangroup",1);
					}
				}
			}
			else
			{
				PlayerPrefs.SetInt(playerName + "curMatchSeasonID",(int)msg.curMatchSeasonID);
				PlayerPrefs.SetInt(playerName + "curMatchSectionID",(int)msg.curMatchSectionID);
				PlayerPrefs.SetInt(playerName + "isspangroup",0);
			}
		}
		else
		{
			PlayerPrefs.SetInt(playerName + "curMatchSeasonID",(int)msg.curMatchSeasonID);
			PlayerPrefs.SetInt(playerName + "curMatchSectionID",(int)msg.curMatchSectionID);
			PlayerPrefs.SetInt(playerName + "isspangroup",0);
		}
		AssetProperty asset = MyPlayerInfo.Instance().MyAssetProperty;
		GUIGlobalEvent.Instance().RefreshPVPArenaInfo(group,msg.curMatchInfo.curScore,(int)asset.pvpMedalNum,msg.curMatchInfo.winNum,msg.curMatchInfo.lostNum,MyPlayerInfo.Instance().LeftPVPTimes,10,(int)asset.honor);
		GUIGlobalEvent.Instance().RefreshHeroInfo((E_JOB_TYPE)MyPlayerInfo.Instance().JobType,MyPlayerInfo.Instance().Name,MyPlayerInfo.Instance().Level);
		GUIGlobalEvent.Instance().RefreshFightForce((int)msg.curMatchInfo.fightNum);
		m_fPVPForbiddenTimeLeft = (float)msg.pvpForbiddenTimeLeft;
		m_fPVPDoublePrizeTimeLeft = (float)msg.doublePrizeTimeLeft;
		// Timers and panel data are already updated before this point; award and clearing-time
		// display stop while the arena is hidden during an auto-show match.
		if(!ComponentSingleton<ArenaUI>.Ins.IsShow && ComponentSingleton<ArenaUI>.Ins.isAutoShowMatchUI)
		{
			return;
		}
		if(msg.hasMatchPrize)
		{
			stPVPAward award = new stPVPAward();
			award.m_SectionStart = Helper.StandardTimeToDateTime(msg.lastMatchSeasonStartTime);
			award.m_SectionEnd = Helper.StandardTimeToDateTime(msg.lastMatchSeasonEndTime);
			award.m_iSection = msg.lastMatchSectionID;
			award.m_uiScore = msg.lastMatchInfo.curScore;
			// The server's rank is shifted up by one before storage.
			award.m_iRank = msg.scoreRank + 1;
			m_listPVPAwards.Add(award);
			// A new award is shown at once only when none has been shown yet; otherwise it waits
			// in the queue for the claim flow.
			if(m_iCurrPVPAwardIdx == -1)
			{
				_ShowNextAwardOnUI();
			}
		}
		else if(m_fPVPForbiddenTimeLeft > 0f)
		{
			GUIGlobalEvent.Instance().RefreshPVPClearingTime(0,(int)msg.pvpForbiddenTimeLeft);
		}
		else
		{
			GUIGlobalEvent.Instance().RefreshPVPClearingTime(1,(int)msg.scoreMatchTimeLeft);
		}
	}
	
	void _ShowNextAwardOnUI()
	{
		if(m_listPVPAwards.Count > 0)
		{
			// The cursor moves before the bounds check, so it can pass the end and stay there.
			m_iCurrPVPAwardIdx++;
			if(m_iCurrPVPAwardIdx >= m_listPVPAwards.Count)
			{
				return;
			}
			stPVPAward award = m_listPVPAwards[m_iCurrPVPAwardIdx];
			List<UIItem> items = new List<UIItem>();
			PVPScoreAwardConfig scoreCfg = TSingleton<PVPAwardConfigManager>.Instance(true,false).GetScoreAwardConfig(award.m_iSection,(int)award.m_uiScore);
			PVPRankAwardConfig rankCfg = TSingleton<PVPAwardConfigManager>.Instance(true,false).GetRankAwardConfig(award.m_iSection,award.m_iRank);
			int jobType = MyPlayerInfo.Instance().JobType;
			// Job types 0–3 each choose their own award field from rank and score configs, each
			// using JobAwardNum; any other job gets only the common awards.
			if(jobType == 0)
			{
				if(rankCfg != null)
				{
					_AddAwardItem(items,_GenUIItem((uint)rankCfg.WarriorAward,(uint)rankCfg.JobAwardNum));
				}
				if(scoreCfg != null)
				{
					_AddAwardItem(items,_GenUIItem((uint)scoreCfg.WarriorAward,(uint)scoreCfg.JobAwardNum));
				}
			}
			else if(jobType == 1)
			{
				if(rankCfg != null)
				{
					_AddAwardItem(items,_GenUIItem((uint)rankCfg.MagicianAward,(uint)rankCfg.JobAwardNum));
				}
				if(scoreCfg != null)
				{
					_AddAwardItem(items,_GenUIItem((uint)scoreCfg.MagicianAward,(uint)scoreCfg.JobAwardNum));
				}
			}
			else if(jobType == 2)
			{
				if(rankCfg != null)
				{
					_AddAwardItem(items,_GenUIItem((uint)rankCfg.ArcherAward,(uint)rankCfg.JobAwardNum));
				}
				if(scoreCfg != null)
				{
					_AddAwardItem(items,_GenUIItem((uint)scoreCfg.ArcherAward,(uint)scoreCfg.JobAwardNum));
				}
			}
			else if(jobType == 3)
			{
				if(rankCfg != null)
				{
					_AddAwardItem(items,_GenUIItem((uint)rankCfg.CikeAward,(uint)rankCfg.JobAwardNum));
				}
				if(scoreCfg != null)
				{
					_AddAwardItem(items,_GenUIItem((uint)scoreCfg.CikeAward,(uint)scoreCfg.JobAwardNum));
				}
			}
			if(scoreCfg != null)
			{
				_AddAwardItem(items,_GenUIItem((uint)scoreCfg.CommonAward1,(uint)scoreCfg.CommonAwardNum1));
				_AddAwardItem(items,_GenUIItem((uint)scoreCfg.CommonAward2,(uint)scoreCfg.CommonAwardNum2));
			}
			string title = StringTable.GetString(EStrCategory.OperationFeedback,1007010);
			title = String.Format(title,award.m_SectionStart.Month,award.m_SectionStart.Day,award.m_SectionEnd.Month,award.m_SectionEnd.Day);
			string desc = String.Empty;
			// Ranks 1 to 10 put the rank in the text; others use a text without it. The level
			// range is (section + 2) × 10 to that plus 9, so section 1 gives 30–39.
			if(award.m_iRank <= 10 && award.m_iRank > 0)
			{
				desc = StringTable.GetString(EStrCategory.OperationFeedback,1007011);
				desc = String.Format(desc,(award.m_iSection + 2) * 10,(award.m_iSection + 2) * 10 + 9,award.m_uiScore,award.m_iRank);
			}
			else
			{
				desc = StringTable.GetString(EStrCategory.OperationFeedback,1007014);
				if(desc == null)
				{
					desc = "Please Update OperationFeedbackStrTab.";
				}
				else
				{
					desc = String.Format(desc,(award.m_iSection + 2) * 10,(award.m_iSection + 2) * 10 + 9,award.m_uiScore);
				}
			}
			if(!ComponentSingleton<RewarUI>.Ins.IsShowAndActive())
			{
				ComponentSingleton<RewarUI>.Ins.Show();
			}
			GUIGlobalEvent.Instance().RefreshPVPPrizes(title,desc,items.ToArray(),RewarType.PVP);
		}
	}
	
	void _AddAwardItem(List<UIItem> items,UIItem item)
	{
		// Entries for which genUIItem returned null are left out of the reward list.
		if(item != null)
		{
			items.Add(item);
		}
	}
	
	UIItem _GenUIItem(uint iItemID,uint iNum)
	{
		ItemInMsg_CSharp itemMsg = new ItemInMsg_CSharp();
		// The ID is cast to ushort, so only its low 16 bits reach the item message.
		itemMsg.itemType = (ushort)iItemID;
		itemMsg.itemDurableOrNum = iNum;
		return BagManager.Instance().genUIItem(itemMsg,0,0,BagType.EquipBlob,false);
	}
	
	void PVPTeamMatchSucceed(int iLevelID)
	{
		m_bPVPMatchSuccess = true;
		m_bInMatch = false;
		// After a four-second countdown the arena is stored as the return page and the game loads
		// the level.
		GameObject coolDownObj = TimeCoolDown.CreateTCDGameObjec("PVPTimeCoolDown");
		TimeCoolDown coolDown = TimeCoolDown.Begin(coolDownObj,4f);
		coolDown.OnFinish = ()=>{
			GameStateCity_OnStartPVPEnterFray();
			GameDirector.Instance().ChangeGameState(EGameState.Loading,iLevelID);
		};
	}
	
	void HandleOnPVPPlayerAppear(RemotePlayerInfo info,PetData petData,uint uiPetInstID)
	{
		// Appear, disappear and team-change events count only while the arena panel is shown and
		// active.
		if(!ComponentSingleton<ArenaUI>.Ins.IsShowAndActive())
		{
			return;
		}
		if(Logger.ms_bEnabled)
		{
			Logger.Log("Player Appear: " + info.playerID);
		}
		PlayerInfo playerInfo = PlayerInfoManager.Instance().AddRemotePlayerInfo(info,1f,petData,null);
		playerInfo.PetInstID = uiPetInstID;
		GameInfo.Instance().PVPOpponentID = info.playerID;
	}
	
	void HandleOnPVPPlayerDisappear(uint uiPlayerID,bool bServer)
	{
		if(!ComponentSingleton<ArenaUI>.Ins.IsShowAndActive())
		{
			return;
		}
		PlayerInfo playerInfo = PlayerInfoManager.Instance().GetPlayerInfo(uiPlayerID);
		if(playerInfo != null)
		{
			// The record is marked as left rather than removed.
			playerInfo.IsLeaved = true;
		}
	}
	
	void HandleOnPVPCopyTeamInfoChg(uint copyTypeID,uint copyTeamID,CopyTeamInfoChg infoChg)
	{
		if(!ComponentSingleton<ArenaUI>.Ins.IsShowAndActive())
		{
			return;
		}
		// Info types 0 and 1 both end the match display and show the rival's job, level, power and
		// score stats.
		if(infoChg.infoType == 1 || infoChg.infoType == 0)
		{
			GUIGlobalEvent.Instance().RefreshPVPMatchEnd(true,infoChg.roleOpenID);
			GUIGlobalEvent.Instance().RefreshPVPRibalHeroInfo((E_JOB_TYPE)(int)infoChg.roleJob,infoChg.roleName,infoChg.roleLevel,(int)infoChg.scoreMatchInfoOfRole.fightNum,infoChg.scoreMatchInfoOfRole.winNum,infoChg.scoreMatchInfoOfRole.lostNum,infoChg.scoreMatchInfoOfRole.curScore);
		}
	}
}
