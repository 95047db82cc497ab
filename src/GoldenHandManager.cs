/*
 * Manages the golden hand, which trades crystal for gold a limited number of times, with the limit
 * read from the VIP config. The constructor subscribes to the use-result event for the whole life
 * of the singleton, while OnEnter and OnExit attach and detach the UI events and show or hide the
 * UI. Each result updates _remainTimes and sends the next use's cost and gold to the UI. The index
 * into the reward table is the count of uses already spent, total minus remaining. Exchange checks
 * the remaining uses and the cost against the player's crystal before sending a request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoldenHandManager : ICommonManager
{	
	public enum Type
	{
		/// <summary>
		/// 一次
		/// </summary>
		Once=0,	
		/// <summary>
		/// 重复
		/// </summary>
		Repeat
	}
	private static GoldenHandManager _instance =null;
	
	/// <summary>
	/// Created on first access, which also subscribes it to the use-result event.
	/// </summary>
	public static GoldenHandManager Instance
	{
		get{
			if(_instance==null)
			{
				_instance = new GoldenHandManager();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Upper limit on uses in one Repeat exchange; fewer are used when fewer remain.
	/// </summary>
	private const uint _repeatUseCount = 5;
	
	public uint RemainTiems
	{
		get
		{
			return _remainTimes;
		}
	}
	
	/// <summary>
	/// Total uses allowed at the current VIP level, read again on every call so a VIP change is
	/// picked up.
	/// </summary>
	public uint MaxUseTime
	{
		get
		{
			return (uint)VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.GoldenHandTimes, (int) VipManager.Instance().VipLevel);	
		}
	}

	uint _remainTimes ;
	bool _InTutorial;
	#region ICommonManager implementation

	public GoldenHandManager()
	{
		// OnExit does not remove this handler, so results keep updating the count while the screen
		// is closed, for example after Init.
		GlobalEvent.Instance().OnUseGoldenHandRes +=OnUseGoldenHandRes;
	}
	public void OnEnter ()
	{
		GUIGlobalEventHandler.Instance().GoldHandExchangeDelegate += Exchange;
		GUIGlobalEventHandler.Instance().GoldenHandShowSecdViewDelegate += ShowSecondView;
		GUIGlobalEventHandler.Instance().OnGoldenHandUICloseDelegate +=Exit;

		ComponentSingleton<GoldenHandUI>.Ins.Show ();

		GuideStep guideStep = TSingleton<GuideHandler>.Instance(true, false).Step;
		// Tutorial mode is set on each OnEnter from the current guide step.
		if (guideStep != null && guideStep.ButtonName == "AddCoin")
		{
			_InTutorial = true;
		}
		else
		{
			_InTutorial = false;
		}
		
		SendMsg();

	}

	public void OnExit ()
	{
		GUIGlobalEventHandler.Instance().GoldHandExchangeDelegate -= Exchange;
		GUIGlobalEventHandler.Instance().GoldenHandShowSecdViewDelegate -= ShowSecondView;
		GUIGlobalEventHandler.Instance().OnGoldenHandUICloseDelegate -=Exit;

		ComponentSingleton<GoldenHandUI>.Ins.Hide (true);

		// After closing, it returns to the daily task menu when both jump flags are set and clears
		// them so this happens only once; otherwise it opens the routine tasks UI when that flag
		// is set.
		if (GameInfo.Instance().DailyTaskJumpMark &&
		    GameInfo.Instance().DailyTaskJumpGoldenHander)
	     {
				GUIGlobalEventHandler.Instance().OpenDailyTaskMenu();
				GameInfo.Instance().DailyTaskJumpMark = false;
				GameInfo.Instance().DailyTaskJumpGoldenHander = false;
	    }
		else if (GameInfo.Instance().OpenRoutineTasksUIMark == true)
		{
			GUIGlobalEventHandler.Instance().openRoutineTasksUI();
		}
	}

	public void OnReset ()
	{
	}

	#endregion

	void Exit()
	{
		OnExit ();
	}

	/// <summary>
	/// Requests the use count without opening the screen; the reply comes through the handler the
	/// constructor subscribed.
	/// </summary>
	public void Init()
	{
		SendMsg();
	}

	void SendMsg()
	{
		NetworkProxy.SendGoldenHandReq(true, 0, false);
	}

	void ShowSecondView()
	{
		if (_remainTimes == 0)
		{
			string strContent = GUIHelper.ParseStringTable(1050087, new object[0]);
			Action actionClose = delegate()
			{				
					Instance.OnExit();
					GamePayManager.Instance().ShowPayUI();
			};
			
			ComponentSingleton<HintBoxExUI>.Ins.ShowHintBoxEx(strContent, GUIHelper.ParseStringTable(1050088, new object[0]), actionClose, GUIHelper.ParseStringTable(1050089, new object[0]), null);
			return;
		}
		// The preview uses the same batch size and spent-uses index as a Repeat exchange, so the
		// view shows what that exchange would cost.
		uint cost = 0;
		//计算需要花费的晶石
		uint num = _repeatUseCount;
		// Example: with 3 remaining num becomes 3, and with 8 remaining it becomes 5.
		num = _remainTimes > num ? num : _remainTimes;
		uint count = (uint)VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.GoldenHandTimes, (int) VipManager.Instance().VipLevel);
		// The index is the number of uses already spent; for example, a total of 10 with 3
		// remaining gives 7.
		uint index = (uint)(count - _remainTimes < 0 ? 0 : count - _remainTimes);
		// Returns the gold to show and writes the crystal cost into cost through the ref argument.
		uint gold = GoldenHandConfigManager.Instance().GetRewardGold(index, num, MyPlayerInfo.Instance().Level,ref cost);
		
		GUIGlobalEvent.Instance().ShowGoldenHandSecondView(num, cost, gold);			
	}

	void Exchange(Type type)
	{
		// In tutorial mode the use-count and cost checks are skipped and a single tutorial request
		// is sent.
		if (_InTutorial)
		{
			NetworkProxy.SendGoldenHandReq(false, 1, true);
			return;
		}
		if (_remainTimes == 0)
		{
			string strContent = GUIHelper.ParseStringTable(1050087, new object[0]);
			Action actionClose = delegate()
			{				
				Instance.OnExit();
				GamePayManager.Instance().ShowPayUI();
			};
			ComponentSingleton<HintBoxExUI>.Ins.ShowHintBoxEx(strContent, GUIHelper.ParseStringTable(1050088, new object[0]), actionClose, GUIHelper.ParseStringTable(1050089, new object[0]), null);
			return;

		}

		uint cost = 0;
		
		uint num = 0;
		uint count = (uint)VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.GoldenHandTimes, (int) VipManager.Instance().VipLevel);
		// Same spent-uses index as ShowSecondView; the cost of num uses starting there is written
		// into cost.
		uint index = (uint)(count - _remainTimes);

		if (type == Type.Once)
		{
			num = 1;
			GoldenHandConfigManager.Instance().GetRewardGold(index, num, MyPlayerInfo.Instance().Level, ref cost);			
		}
		else if (type == Type.Repeat)
		{
			num = _repeatUseCount;
			num = _remainTimes > num ? num : _remainTimes;
			GoldenHandConfigManager.Instance().GetRewardGold(index, num, MyPlayerInfo.Instance().Level, ref cost);			
		}

		GoldenHandConfig goldenHandConfig = GoldenHandConfigManager.Instance().GetGoldenConfig ((int)index);
		// A CostType of 1 checks the cost against totalCrystal; any other type, or a missing
		// config, checks it against blue_crystal. In both cases a shortfall offers the pay UI and
		// sends nothing.
		if (null != goldenHandConfig && 1 == goldenHandConfig.CostType)
		{
			if (cost > MyPlayerInfo.Instance().MyAssetProperty.totalCrystal)
			{
				string strContent = GUIHelper.ParseStringTable(1050134, new object[0]);
				Action actionClose = delegate() {	
					Instance.OnExit();
					GamePayManager.Instance().ShowPayUI();
				};
				
				ComponentSingleton <HintBoxExUI>.Ins.ShowHintBoxEx (strContent, GUIHelper.ParseStringTable (1050093, new object[0]), actionClose, GUIHelper.ParseStringTable (1050089, new object[0]), null);
			}
			else
			{
				NetworkProxy.SendGoldenHandReq(false, num, false);
			}
		}
		else
		{
			if (cost > MyPlayerInfo.Instance().MyAssetProperty.blue_crystal)
			{
				string strContent = GUIHelper.ParseStringTable(1050134, new object[0]);
				Action actionClose = delegate()
				{				
					Instance.OnExit();
					GamePayManager.Instance().ShowPayUI();
				};
				
				ComponentSingleton<HintBoxExUI>.Ins.ShowHintBoxEx(strContent, GUIHelper.ParseStringTable(1050093, new object[0]), actionClose, GUIHelper.ParseStringTable(1050089, new object[0]), null);
			}
			else
			{
				NetworkProxy.SendGoldenHandReq(false, num, false);
			}
		}
	}
    
    /// <summary>
    /// Handles both info replies and use replies; when init is false the results are shown as well.
    /// </summary>
    void OnUseGoldenHandRes (bool init, uint remainUseNum, List<GoldenHandResStruct> list)
	{
		if (_InTutorial)
		{
			_remainTimes = (uint)VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.GoldenHandTimes, (int) VipManager.Instance().VipLevel);
			SetBaiscInfo(remainUseNum);
		}
		else 
		{
			_remainTimes = remainUseNum;
			SetBaiscInfo(remainUseNum);
		}
		if (!init)
		{
			ShowUseResult(list);
		}
	}

	void SetBaiscInfo(uint remainTimes)
	{
		_remainTimes = remainTimes;
		uint totalTimes = (uint)VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.GoldenHandTimes, (int) VipManager.Instance().VipLevel);
		// Example: a total of 10 with 10 remaining gives index 0, so the UI receives the cost and
		// gold of the first single use.
		uint index = (uint)(totalTimes - remainTimes);
		uint cost = 0;
		uint curGold = GoldenHandConfigManager.Instance().GetRewardGold(index, 1, MyPlayerInfo.Instance().Level, ref cost);
		
		GUIGlobalEvent.Instance().SetGoldenBasicData(remainTimes, totalTimes,cost ,curGold);
	}
	
	void ShowUseResult (List<GoldenHandResStruct> list)
	{
		// Null or empty lists are not passed to the UI.
		if (null != list && list.Count != 0)
		{
			GUIGlobalEvent.Instance().SetUseGoldenHand(list);
		}	
		//统计点金之手 使用晶石
		SetTalkingDataGoldenHand (list);
	}

	/// <summary>
	/// Adds up costCrystal over the entries, skipping a null or empty list and null items.
	/// </summary>
	void SetTalkingDataGoldenHand(List<GoldenHandResStruct> list)
	{
		if (null == list || list.Count == 0) 
		{
						return;
				}
		uint costCrystal = 0;
		for (int i = 0; i < list.Count; i++) 
		{
						GoldenHandResStruct data = list [i];
						if (null == data)
								continue;
						costCrystal += data.costCrystal;
				}
		if(costCrystal > 0 )
		{
		}
	}
}
