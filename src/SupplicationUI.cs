/*
 * Runs a menu where the player spends gold or crystal on repeated attempts that raise attribute
 * totals and fill a row of graded stones. InitMenuProc subscribes to two global events. A full
 * info message rebuilds the attribute rows, prices, reset countdown and stone display. Each
 * attempt result updates counters, prices and stone progress, and starts timed coroutines that
 * animate the gains into their rows. Prices come from the next attempt's cost config scaled by a
 * percentage that depends on reopen state and a configured date window, and attempt requests are
 * suppressed once the last grade is full.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SupplicationUI : UILogicBase<SupplicationUI>
{
	private SupplicationUIAccessor m_accessor;

	/// <summary>
	/// Grade id, also used as the index into m_accessor.m_Stones.
	/// </summary>
	private int m_currGrade;

	/// <summary>
	/// FullAttr of the current grade, written by updateStone; the divisor for the stone fill.
	/// </summary>
	private uint m_currGradeFullProgress;

	private uint m_currGradeProgress;

	private uint m_currCount;

	/// <summary>
	/// Nonzero switches pricing to parameter 263 and counts 40 used attempts per reopen.
	/// </summary>
	private uint m_CurrReopenNum;

	private uint m_CurrCountNeedGold = 0u;

	private uint m_CurrCountNeedCrystal = 0u;

	/// <summary>
	/// Fallback cap, replaced in InitMenuProc when SUPPLICATION_COUNT_MAX is configured.
	/// </summary>
	int maxCount = 99;

	private GameObject CurrStoneObj;

	/// <summary>
	/// Attribute type to its grid row; attrsList maps the same keys to current totals.
	/// </summary>
	private Dictionary<uint, GameObject> attrDateList = new Dictionary<uint, GameObject>();

	private Dictionary<uint, uint> attrsList = new Dictionary<uint, uint>();

	private Dictionary<int, GameObject> StoneList = new Dictionary<int, GameObject>();

	private GameObject _3DStoneNode;

	private GameObject bgStoneVfx;

	/// <summary>
	/// Set when the last grade is full; the gold and crystal handlers send nothing while it holds.
	/// </summary>
	private bool isSupplicateEnd;

	protected override GUIMenuConfig.E_UINameType MyMenuType
	{
		get
		{
			return GUIMenuConfig.E_UINameType.MenuSupplicationUI;
		}
	}

	protected override bool NeedModal
	{
		get
		{
			return false;
		}
	}

	protected override void InitMenuProc()
	{
		base.InitMenuProc();
		if (m_accessor == null)
		{
			m_accessor = uiCtrlObj.GetComponent<SupplicationUIAccessor>();
		}
		showSupplicationStone();
		// Both handlers are removed in DestroyMenuProc, so a closed menu stops receiving these
		// events.
		GUIGlobalEvent.Instance().OnMobileSupplicationinfo += MobileSupplicationInfo;
		GUIGlobalEvent.Instance().OnMobileSupplicateResult += MobileSupplicateinfo;
		CommonUI.Ins.ChangeHelpButtonType(HelpUI.HelpMenuType.Pray);
		WorldParConfig parConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.SUPPLICATION_COUNT_MAX);
		if (parConfig != null)
		{
			maxCount = (int)parConfig.parValue;
		}
	}

	protected override void DestroyMenuProc()
	{
		GUIGlobalEvent.Instance().OnMobileSupplicationinfo -= MobileSupplicationInfo;
		GUIGlobalEvent.Instance().OnMobileSupplicateResult -= MobileSupplicateinfo;
		UIModleCameraController.DestroyUIModleCamera(7777);
		StoneList.Clear();
		CurrStoneObj = null;
	}

	/// <summary>
	/// setAttrsList only clears the maps, so this destroys the old row objects before a new info
	/// message rebuilds them.
	/// </summary>
	private void clearDictionary()
	{
		foreach (GameObject item in attrDateList.Values)
		{
			if (item != null)
			{
				NGUITools.Destroy(item);
			}
		}
		attrDateList.Clear();
		attrsList.Clear();
	}

	/// <summary>
	/// Grades 1 to 4 get fixed colours; every other grade, 0 included, gets gray.
	/// </summary>
	private Color getStoneColor(int gradeid)
	{
		switch (gradeid)
		{
		case 1:
			return Color.green;
		case 2:
			return Color.blue;
		case 3:
			return GUIHelper.MakeColor(255, 100, 0, 255);
		case 4:
			return GUIHelper.MakeColor(145, 107, 255, 255);
		default:
			return Color.gray;
		}
	}

	private void updateStone()
	{
		SUPPGradeConfig gradeCfg = SupplicationConfigManager.Instance().getGradeCfg((uint)m_currGrade);
		if (gradeCfg == null)
		{
			return;
		}
		// The full value is stored before the coroutine starts, so the fill set at its end divides
		// by the new grade's total. A missing config leaves everything unchanged.
		m_currGradeFullProgress = gradeCfg.FullAttr;
		StartCoroutine(ChangeStone());
	}

	private IEnumerator ChangeStone()
	{
		// Grades outside the stone array skip the tweens but still refresh the fill.
		if (m_currGrade >= 0 && m_currGrade < m_accessor.m_Stones.Length)
		{
			// The previous stone shrinks to 0.65 first; the wait lets that finish before the
			// current one grows to 0.85 and the node moves onto it.
			if (m_currGrade - 1 >= 0)
			{
				if ((bool)bgStoneVfx)
				{
					UnityEngine.Object.Destroy(bgStoneVfx);
				}
				TweenScale.Begin(m_accessor.m_Stones[m_currGrade - 1], 0.2f, new Vector3(0.65f, 0.65f, 1f));
				yield return new WaitForSeconds(0.2f);
			}
			TweenScale.Begin(m_accessor.m_Stones[m_currGrade], 0.2f, new Vector3(0.85f, 0.85f, 1f));
			m_accessor.m_StonesNode.transform.localPosition = m_accessor.m_Stones[m_currGrade].transform.localPosition;
		}
		SetCurrStoneProgress();
		yield return 0;
	}

	private void SetCurrStoneProgress()
	{
		// The fill amount is one minus the progress fraction capped at 1: progress 30 of 120 gives
		// 0.25, so the amount is 0.75. While the full value is still 0, the float division gives
		// infinity or NaN, and both take the 1 branch, so the amount is 0.
		float num = (float)m_currGradeProgress / (float)m_currGradeFullProgress;
		num = 1f - ((num <= 1f) ? num : 1f);
		for (int i = 0; i < m_accessor.m_Stones.Length; i++)
		{
			UITexUpdate componentInChildren = m_accessor.m_Stones[i].GetComponentInChildren<UITexUpdate>();
			if (!(componentInChildren != null))
			{
				continue;
			}
			if (m_currGrade == i)
			{
				componentInChildren.amount = num;
				continue;
			}
			// Lower stones get amount 0; higher ones get 1 and are reset to the small scale.
			if (i < m_currGrade)
			{
				componentInChildren.amount = 0f;
				continue;
			}
			componentInChildren.amount = 1f;
			m_accessor.m_Stones[i].transform.localScale = new Vector3(0.65f, 0.65f, 1f);
		}
	}

	private void showSupplicationStone()
	{
		for (int i = 0; i < m_accessor.m_Stones.Length; i++)
		{
			UILabel componentInChildren = m_accessor.m_Stones[i].GetComponentInChildren<UILabel>();
			// The stone index doubles as the grade config id.
			SUPPGradeConfig gradeCfg = SupplicationConfigManager.Instance().getGradeCfg((uint)i);
			if (gradeCfg != null && componentInChildren != null)
			{
				componentInChildren.text = string.Format(GUIHelper.ParseStringTable(1050306), gradeCfg.AttrMin, gradeCfg.AttrMax);
			}
		}
	}

	private void setAttrsList(uint[] attrs)
	{
		attrsList.Clear();
		attrDateList.Clear();
		for (int i = 0; i < attrs.Length; i++)
		{
			// The config is found by the loop index but stored under its AttrType, and the value
			// is read from attrs at that AttrType. Two configs sharing an AttrType would make Add
			// throw.
			SUPPAttrConfig attrCfg = SupplicationConfigManager.Instance().getAttrCfg((uint)i);
			if (attrCfg != null)
			{
				GameObject gameObject = NGUITools.AddChild(m_accessor.m_AttrDatalistGrid.gameObject, m_accessor.m_AttrItemPrefabs);
				gameObject.SetActive(true);
				gameObject.name = attrCfg.AttrName;
				attrDateList.Add(attrCfg.AttrType, gameObject);
				attrsList.Add(attrCfg.AttrType, attrs[attrCfg.AttrType]);
			}
		}
		m_accessor.m_AttrDatalistGrid.repositionNow = true;
		SetTextList();
	}

	private void SetTextList()
	{
		int num = 0;
		// num counts only the rows actually drawn, in dictionary order. Each even-numbered row
		// hides its first sprite.
		foreach (uint key in attrsList.Keys)
		{
			SUPPAttrConfig attrCfg = SupplicationConfigManager.Instance().getAttrCfg(key);
			if (attrCfg == null)
			{
				continue;
			}
			string text = string.Empty;
			if (attrsList[key] > 0)
			{
				text = string.Format("[ffc766]{0}[-] [ffecb4]{1}[-]", attrCfg.AttrName, attrsList[key]);
			}
			else
			{
				text = string.Format("[c2b9ad]{0}[-] ", attrCfg.AttrName);
			}
			if (!attrDateList.ContainsKey(key))
			{
				continue;
			}
			GameObject gameObject = attrDateList[key];
			UIVisitor component = gameObject.GetComponent<UIVisitor>();
			if (component != null)
			{
				component.labels[0].text = text;
				if (num % 2 == 0)
				{
					GUIHelper.ShowActive(component.sprites[0].transform, false);
				}
			}
			num++;
		}
	}

	private void updateAttrValue(int attrType, uint addAttr, uint totalAttr, bool isEnd)
	{
		// The total is stored first, so SetTextList redraws every row with it. This row is then
		// overwritten with the gain appended.
		if (attrsList.ContainsKey((uint)attrType))
		{
			attrsList[(uint)attrType] = totalAttr;
		}
		if (!isEnd)
		{
			SetTextList();
		}
		if (!attrDateList.ContainsKey((uint)attrType))
		{
			return;
		}
		GameObject gameObject = attrDateList[(uint)attrType];
		UIVisitor component = gameObject.GetComponent<UIVisitor>();
		if (component != null)
		{
			string text = string.Empty;
			// If the total does not exceed the gain, only the gain is shown. Otherwise the base is
			// shown as well: a total of 30 with a gain of 5 gives 25 and +5.
			text = ((totalAttr <= addAttr) ? string.Format("[ffc766]{0}[-]   [00ff00]+{1}", gameObject.name, addAttr) : string.Format("[ffc766]{0}[-] [ffecb4]{1}[-]  [00ff00]+{2}", gameObject.name, totalAttr - addAttr, addAttr));
			component.labels[0].text = text;
		}
	}

	private void updateUIState()
	{
		SUPPGradeConfig suppGradeConfig = SupplicationConfigManager.Instance().lastGradeCfg();
		// Only the last grade at or above its FullAttr counts as finished. The panels are swapped
		// by moving one 2000 units aside.
		if (suppGradeConfig.ID == m_currGrade && m_currGradeProgress >= suppGradeConfig.FullAttr)
		{
			m_accessor.m_SupplicationEndpanel.transform.localPosition = Vector3.zero;
			m_accessor.m_Supplicationpanel.transform.localPosition = new Vector3(2000f, 0f, 0f);
			return;
		}
		isSupplicateEnd = false;
		m_accessor.m_SupplicationEndpanel.transform.localPosition = new Vector3(2000f, 0f, 0f);
		m_accessor.m_Supplicationpanel.transform.localPosition = Vector3.zero;
	}

	private void StartSupplicationBtnOnClick()
	{
		GUIGlobalEventHandler.Instance().RequestReopenSupplication();
	}

	private void CrystalSupplicationBtnOnClick()
	{
		if (!isSupplicateEnd)
		{
			// Sends the price last computed by updateSupplicationNeed for the next attempt.
			GUIGlobalEventHandler.Instance().RequestSupplication(isGold: false, m_CurrCountNeedCrystal);
		}
	}

	private void GoldSupplicationBtnOnClick()
	{
		if (!isSupplicateEnd)
		{
			GUIGlobalEventHandler.Instance().RequestSupplication(isGold: true, m_CurrCountNeedGold);
		}
	}

	private void MobileReopen()
	{
	}

	private bool isDistime()
	{
		// Parameters 264 and 265 each hold a date packed as year*10000 + month*100 + day. The
		// method returns true only when the current time lies between the 264 date and the 265
		// date, both inclusive. A 264 value of 0 returns false.
		uint parValue = WorldParConfigManager.Instance().getParConfig(264u).parValue;
		if (parValue <= 0)
		{
			return false;
		}
		DateTime endTime = new DateTime((int)(parValue / 10000), (int)(parValue % 10000 / 100), (int)(parValue % 10000 % 100));
		int num = (int)(GameInfo.Instance().CurrentTime - endTime).TotalSeconds;
		if (num < 0)
		{
			return false;
		}
		parValue = WorldParConfigManager.Instance().getParConfig(265u).parValue;
		DateTime beginTime = new DateTime((int)(parValue / 10000), (int)(parValue % 10000 / 100), (int)(parValue % 10000 % 100));
		num = (int)(beginTime - GameInfo.Instance().CurrentTime).TotalSeconds;
		if (num < 0)
		{
			return false;
		}
		return true;
	}

	private void MobileSupplicateinfo(int attrType, uint addAttr, uint totalAttr, int extraAttrType, uint addextraAttr, uint totalextraAttr, int currgrade, uint currcount, uint currgradeprogress)
	{
		m_currCount = currcount;
		m_currGradeProgress = currgradeprogress;
		SUPPGradeConfig suppGradeConfig = SupplicationConfigManager.Instance().lastGradeCfg();
		// This compares against the full value of the grade held before this message, because
		// updateStone has not yet run for a new grade.
		if (m_currGradeProgress >= m_currGradeFullProgress && suppGradeConfig.ID == currgrade)
		{
			isSupplicateEnd = true;
		}
		updateSupplicationNeed(m_CurrReopenNum != 0);
		// The main gain animates after 0.1 s. An extra gain animates after 2 s and calls
		// updateUIState itself when it ends; without an extra gain, the panels update at once.
		StartCoroutine(supplicationattranim(attrType, addAttr, totalAttr, 0.1f, isEnd: false));
		if (addextraAttr > 0)
		{
			StartCoroutine(supplicationattranim(extraAttrType, addextraAttr, totalextraAttr, 2f, isEnd: true));
		}
		else
		{
			updateUIState();
		}
		// A grade change clears the end flag and runs updateStone. Otherwise only the fill is
		// refreshed.
		if (m_currGrade != currgrade)
		{
			isSupplicateEnd = false;
			m_currGrade = currgrade;
			updateStone();
		}
		else
		{
			SetCurrStoneProgress();
		}
		updataBtnState();
	}

	private IEnumerator supplicationattranim(int attrType, uint addAttr, uint totalAttr, float t, bool isEnd)
	{
		GameObject go = null;
		yield return new WaitForSeconds(t);
		if (attrDateList.ContainsKey((uint)attrType))
		{
			GUISFXHelper.PlaySFX("qiyuan1");
			// The stone is looked up by m_currGrade after the wait, when any new grade from the
			// caller is already stored.
			GUIHelper.PlayVFXByName("ui_flash_13", m_accessor.m_Stones[m_currGrade].transform, new Vector3(200f, 200f, 1f), Vector3.zero, 2f);
			yield return new WaitForSeconds(0.2f);
			// The trail is created on the stone, reparented to the row and tweened to the row's
			// origin, so it travels from the stone to the row.
			go = GUIHelper.PlayVFXByName("ui_trail03", m_accessor.m_Stones[m_currGrade].transform, new Vector3(150f, 150f, 1f), Vector3.zero, 1f);
			go.transform.parent = attrDateList[(uint)attrType].transform;
			TweenPosition.Begin(go, 0.8f, Vector3.zero);
			yield return new WaitForSeconds(0.3f);
			GUISFXHelper.PlaySFX("qiyuan2");
		}
		yield return new WaitForSeconds(0.6f);
		if (attrDateList.ContainsKey((uint)attrType))
		{
			GUIHelper.PlayVFXByName("ui_flash_18", attrDateList[(uint)attrType].transform, new Vector3(90f, 90f, 1f), Vector3.zero, 1f);
		}
		updateAttrValue(attrType, addAttr, totalAttr, isEnd);
		// Only the extra-gain run swaps the panels, 2 s after its value appears.
		if (isEnd)
		{
			yield return new WaitForSeconds(2f);
			updateUIState();
		}
	}

	private void MobileSupplicationInfo(SupplicationInfo info)
	{
		clearDictionary();
		m_currGrade = info.supplicationGrade;
		m_currCount = info.supplicationCount;
		m_currGradeProgress = info.supplicationGradeProgress;
		m_CurrReopenNum = info.reopenNum;
		setAttrsList(info.attrDatas);
		DateTime currentTime = GameInfo.Instance().CurrentTime;
		// Seconds left until midnight on the game clock: at 18:30:00 this is 86400 - 66600 =
		// 19800, shown as hours, minutes and seconds.
		uint time = (uint)(86400 - currentTime.Hour * 3600 - currentTime.Minute * 60 - currentTime.Second);
		m_accessor.m_resetSupplicationUpdatetimeL.color = GUIHelper.MakeColor(255, 199, 102);
		TimeCoolDown timeCoolDown = TimeCoolDown.Begin(m_accessor.m_resetSupplicationUpdatetimeL, time);
		timeCoolDown.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanHMS;
		timeCoolDown.OnFinish = delegate
		{
		};
		SUPPGradeConfig suppGradeConfig = SupplicationConfigManager.Instance().lastGradeCfg();
		string text = string.Format(GUIHelper.ParseStringTable(1050307), suppGradeConfig.CompletAttrMin, suppGradeConfig.CompletAttrMax);
		m_accessor.m_inspectorRewardL.text = text;
		uint parValue = WorldParConfigManager.Instance().getParConfig(263u).parValue;
		// The percentage is shown as its tens digit plus its units digit when nonzero: 85 gives 8
		// and 5, and 80 gives 8 and an empty string.
		string text2 = string.Format(GUIHelper.ParseStringTable(1050308), parValue / 10, (parValue % 10 > 0) ? (parValue % 10).ToString() : string.Empty);
		m_accessor.m_youhuilaber.text = text2;
		updateSupplicationNeed(m_CurrReopenNum != 0);
		updateUIState();
		// updateStone runs last, so the stone fill uses the progress stored above.
		updateStone();
		updataBtnState();
	}

	private void updataBtnState()
	{
		WorldParConfig parConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.SUPPLICATION_COUNT_OPEN);
		if (parConfig != null && parConfig.parValue == 1)
		{
			// Each reopen counts as 40 used attempts, and the remainder is floored at 0. For
			// example, 10 attempts after one reopen with a cap of 99 shows 49/99.
			uint num = m_currCount + m_CurrReopenNum * 40;
			m_accessor.m_supplicationCount.text = ((num <= maxCount) ? (maxCount - num) : 0) + "/" + maxCount;
			OpenActivityTaskElement.SetBtnBlack(num < maxCount, m_accessor.m_CrystalSupplicationBtn);
			OpenActivityTaskElement.SetBtnBlack(num < maxCount, m_accessor.m_GoldSupplicationBtn);
		}
		else
		{
			m_accessor.m_supplicationCount.text = string.Empty;
		}
	}

	private void updateSupplicationNeed(bool isTwice)
	{
		// Costs come from the config for the next attempt. The percentage starts at 100; parameter
		// 263 replaces it after a reopen, and parameter 266 replaces either one while isDistime is
		// true.
		SUPPCostConfig costConfig = SupplicationConfigManager.Instance().getCostConfig(m_currCount + 1);
		uint num = 100u;
		if (isTwice)
		{
			num = WorldParConfigManager.Instance().getParConfig(263u).parValue;
		}
		if (isDistime())
		{
			num = WorldParConfigManager.Instance().getParConfig(266u).parValue;
		}
		string text;
		// Any percentage other than 100 is written to both discount labels; 100 clears them.
		if (num != 100)
		{
			text = string.Format(GUIHelper.ParseStringTable(1050309), num / 10, (num % 10 > 0) ? (num % 10).ToString() : string.Empty);
		}
		else
		{
			text = string.Empty;
		}
		m_accessor.m_DisLaber[0].text = text;
		m_accessor.m_DisLaber[1].text = text;
		if (costConfig != null)
		{
			// Integer math truncates: a cost of 150 at 85 percent gives 12750 / 100 = 127. Without
			// a cost config, the previous prices stay.
			m_CurrCountNeedGold = costConfig.CostGold * num / 100;
			m_CurrCountNeedCrystal = costConfig.CostCrystal * num / 100;
			m_accessor.m_NeedGoldLaber.text = m_CurrCountNeedGold.ToString();
			m_accessor.m_NeedCrystalLaber.text = m_CurrCountNeedCrystal.ToString();
		}
	}
}
