/*
 * Runs the reward draw shown after a devil square fight. SetLotteryReward stores the rewards the
 * server picked, in draw order, and resets the cursor _moveIndex. EnterLottery subscribes four GUI
 * handlers and shows the lottery UI. Each single or all draw hands the next unrevealed rewards to
 * the UI and moves the cursor on. The confirm and animation-over handlers compare the cursor with
 * the list length to choose between the remaining-draws prompt, the result summary or closing,
 * which unsubscribes the handlers, hides the UI and releases the singleton.
 */
using UnityEngine;
using System.Collections.Generic;

public class DevilSquareManager : TSingleton<DevilSquareManager>
{
	/// <summary>
	/// Makes a second EnterLottery call return early, so the handlers are never subscribed twice;
	/// ExitLottery clears it.
	/// </summary>
	public bool _IsEnter = false;

	private List<DevilSquareRewardInfo> _rewardLottery = null;
	private uint _defeatWaves = 0;
	/// <summary>
	/// Number of rewards already revealed, from 0 up to _rewardLottery.Count.
	/// </summary>
	private int _moveIndex = 0;

	public void EnterLottery()
	{
		if (_IsEnter == true)
		{
			return;
		}
		_IsEnter = true;

		GUIGlobalEventHandler.Instance().OnDevilSquareAllLotteryDelegate += SetDevilSquareAllLottery;
		GUIGlobalEventHandler.Instance().OnDevilSquareOnceLotteryDelegate += SetDevilSquareOnceLottery;
		GUIGlobalEventHandler.Instance().OnDevilSquareConfirmRstDelegate += SetDevilSquareConfirmRst;
		GUIGlobalEventHandler.Instance().OnDevilSquareLotteryAniOverDelegate += SetDevilSquareLotteryAniOver;

		ComponentSingleton<DevilSquareLotteryUI>.Ins.Show();
	}

	private void ExitLottery()
	{
		GUIGlobalEventHandler.Instance().OnDevilSquareAllLotteryDelegate -= SetDevilSquareAllLottery;
		GUIGlobalEventHandler.Instance().OnDevilSquareOnceLotteryDelegate -= SetDevilSquareOnceLottery;
		GUIGlobalEventHandler.Instance().OnDevilSquareConfirmRstDelegate -= SetDevilSquareConfirmRst;
		GUIGlobalEventHandler.Instance().OnDevilSquareLotteryAniOverDelegate -= SetDevilSquareLotteryAniOver;
		ComponentSingleton<DevilSquareLotteryUI>.Ins.Hide(true);
		_IsEnter = false;
	}

	/// <summary>
	/// Reveals every reward not yet drawn. With three rewards and _moveIndex 1, rewards 1 and 2 are
	/// sent and the cursor jumps to 3, so any later draw returns early.
	/// </summary>
	private void SetDevilSquareAllLottery()
	{
		if (_rewardLottery == null)
		{
			return;
		}
		if (_moveIndex < 0 || _moveIndex >= _rewardLottery.Count)
		{
			return;
		}

		List<DevilSquareRewardInfo> rst = new List<DevilSquareRewardInfo>();
		for (int i = _moveIndex; i < _rewardLottery.Count; i++)
		{
			rst.Add(_rewardLottery[i]);
		}
		_moveIndex = _rewardLottery.Count;
		GUIGlobalEvent.Instance().SetDevilSquareLotteryRst(rst, false);
	}

	/// <summary>
	/// Reveals one reward and advances the cursor by one; the call passes true where the all-draw
	/// passes false.
	/// </summary>
	private void SetDevilSquareOnceLottery()
	{
		if (_rewardLottery == null)
		{
			return;
		}
		if (_moveIndex < 0 || _moveIndex >= _rewardLottery.Count)
		{
			return;
		}

		DevilSquareRewardInfo rst = _rewardLottery[_moveIndex];
		_moveIndex++;
		GUIGlobalEvent.Instance().SetDevilSquareLotteryRst(new List<DevilSquareRewardInfo>() { rst }, true);
	}

	/// <summary>
	/// Once the cursor reaches the end this closes everything; otherwise it shows the prompt with
	/// the total waves and the draws left, e.g. 5 waves and cursor 2 give 5 and 3.
	/// </summary>
	private void SetDevilSquareConfirmRst()
	{
		if (_moveIndex >= _rewardLottery.Count)
		{
			ExitLottery();
			GUIGlobalEventHandler.Instance().SetDevilSquareLotteryClose();
			TSingleton<DevilSquareManager>.Release();
		}
		else
		{
			string rst = string.Format(GUIHelper.ParseStringTable(1050132) , _defeatWaves , _defeatWaves - _moveIndex);
			GUIGlobalEvent.Instance().SetDevilSquareLotteryChildUI(DevilSquareLotteryUI.EType.IsLottery , rst);
		}
	}

	private void SetDevilSquareLotteryAniOver(List<DevilSquareRewardInfo> rst)
	{
		// When all rewards are revealed, lists each one as reward:count in draw order and switches
		// the UI to the result view; otherwise it returns to the lottery prompt.
		if (_moveIndex >= _rewardLottery.Count)
		{
			List<string> list = new List<string>();
			for (int i = 0; i < _rewardLottery.Count; i++)
			{
				list.Add(_rewardLottery[i].reward.ToString() + ":" + _rewardLottery[i].rewardNum);
			}
			GUIGlobalEvent.Instance().SetDevilSquareLotteryChildUI(DevilSquareLotteryUI.EType.IsResult, string.Empty);
			GUIGlobalEvent.Instance().SetDevilSquareLotteryRstDes(list);
		}
		else
		{
			string strtip = string.Format(GUIHelper.ParseStringTable(1050132) , _defeatWaves , _defeatWaves - _moveIndex);
			GUIGlobalEvent.Instance().SetDevilSquareLotteryChildUI(DevilSquareLotteryUI.EType.IsLottery , strtip);
		}
	}

	public void SetLotteryReward(GCMobileDevilSquareFightRewardRst rst)
	{
		if (_rewardLottery == null)
		{
			_rewardLottery = new List<DevilSquareRewardInfo>();
		}
		_rewardLottery.Clear();
		_moveIndex = 0;
		_defeatWaves = rst.defeatWaves;
		// Gives one reward per defeated wave: wave i gets rollRewards[rollRewardsGotIndices[i]],
		// so the draw order is set here from server data.
		int count = (int)(rst.defeatWaves);
		for (int i = 0; i < count; i++)
		{
			int ranIndex = rst.rollRewardsGotIndices[i];
			if (_rewardLottery != null)
			{
				_rewardLottery.Add(rst.rollRewards[ranIndex]);
			}
		}

		string str = string.Format(GUIHelper.ParseStringTable(1050133) , rst.defeatWaves , rst.defeatWaves);
		GUIGlobalEvent.Instance().SetDevilSquareLotteryChildUI(DevilSquareLotteryUI.EType.IsLottery , str);

		List<DevilSquareRewardInfo> rstRwd = new List<DevilSquareRewardInfo>();

		for (int i = 0; i < rst.rollRewards.Length; i++)
		{
			rstRwd.Add(rst.rollRewards[i]);
		}

		// Shuffles a copy of all roll rewards by removing a random element on each pass, so the
		// board is shown in random order while the draw order stays as stored.
		List<DevilSquareRewardInfo> disorderList = new List<DevilSquareRewardInfo>();
		while(rstRwd.Count != 0)
		{
			int randomIndex = UnityEngine.Random.Range(0, rstRwd.Count);
			DevilSquareRewardInfo addItem = rstRwd[randomIndex];
			disorderList.Add(addItem);
			rstRwd.RemoveAt(randomIndex);
		}


		GUIGlobalEvent.Instance().SetDevilSquareLotteryAllRwd(disorderList , rst.defeatWaves);
	}
}
