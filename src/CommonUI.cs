/*
 * Builds the column of function buttons in the shared menu frame and sends each click to the menu
 * it opens, and also shows the coin, crystal and fight-force labels. On init it gets the accessor
 * and creates one button per entry in the name array. It then subscribes handlers to global
 * events, and the destroy path removes those same handlers. The selected index is the shared
 * state: its setter moves the highlight sprite, and both direct clicks and the OnClickCommonBtn
 * event pass through it before HandleButtonClick opens a menu. For the newbie guide, locked
 * buttons are shown as disabled copies, which are destroyed once the guide activates the real
 * ones.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CommonUI : UILogicBase<CommonUI>
{
	public CommonUIAccessor m_accessor;
	private HelpButton helpButton;

	/// <summary>
	/// Values double as array indexes into m_buttonNames and m_showIconNames and as keys of
	/// m_buttonsDcit. Size equals 9, the count of entries above it, and matches the nine names and
	/// icons.
	/// </summary>
	public enum EButtonType
	{
		Bag = 0,
		Pet,
		Skill,
		Astrology,
		Strengthen,
		Maya,
		Temple,
		Supplication,
		Variant,
		Size,
	}

	//对接左侧按钮
	private int m_selectButtonIndex;   // 当前是选中的功能UI
	/// <summary>
	/// Order must match EButtonType and m_showIconNames, because InitButtonData uses the same index
	/// i for both arrays and for the dictionary key.
	/// </summary>
	private string[] m_buttonNames = new string[]{ 
		GUIHelper.ParseStringTable(1050369),//背包
		GUIHelper.ParseStringTable(1050175),//宠物管理
		GUIHelper.ParseStringTable(1050193),//技能天赋
		GUIHelper.ParseStringTable(1050179),//星座祈福
		GUIHelper.ParseStringTable(1050180),//装备锻造
		GUIHelper.ParseStringTable(1050176),//玛雅训练
		GUIHelper.ParseStringTable(1050178),//装备神殿
		GUIHelper.ParseStringTable(1050370),//发型整容
		GUIHelper.ParseStringTable(1050982),//换装入口
	};
	/// <summary>
	/// Must be at least as long as m_buttonNames, or InitButtonData indexes past its end.
	/// </summary>
	private string[] m_showIconNames = new string[]
	{
		"beibao", "chongwu", "jinengshu", "zhanxing", "duanzao", "maya", "zhanhundian", "qiyuan", "huanhuarukou"
	};
	/// <summary>
	/// Maps each button index to its UIVisitor. It is cleared in InitData and then refilled by
	/// InitButtonData.
	/// </summary>
	private Dictionary<int, UIVisitor> m_buttonsDcit = new Dictionary<int, UIVisitor>();
	/// <summary>
	/// Maps a guide button name to its disabled placeholder clone. It is created lazily in
	/// ActiveGuideButtons, so it can be null before that runs.
	/// </summary>
	Dictionary<string, Transform> m_unActiveButtons;
	/// <summary>
	/// Stays true for two seconds after opening during a guide; BackIconBtnOnClick ignores back
	/// presses meanwhile, except in the role-title branch.
	/// </summary>
	private bool guideWaiting = false;

	int SelectButtonIndex
	{
		get
		{
			return m_selectButtonIndex;
		}
		// Resets the old button to the normal background before storing the new index, then
		// highlights the new one. For example, going from 0 to 2 sets button 0 to "caidananniu"
		// and button 2 to "caidananniuxuanzhong". An index with no button, such as Size, only
		// clears the old highlight. No menu is opened here.
		set
		{
			if (m_buttonsDcit.ContainsKey(m_selectButtonIndex))
			{
				m_buttonsDcit[m_selectButtonIndex].sprites[1].spriteName = "caidananniu";
			}
			m_selectButtonIndex = value;
			if (m_buttonsDcit.ContainsKey(m_selectButtonIndex))
			{
				m_buttonsDcit[m_selectButtonIndex].sprites[1].spriteName = "caidananniuxuanzhong";
			}
		}
	}

	protected override GUIMenuConfig.E_UINameType MyMenuType
	{
		get { return GUIMenuConfig.E_UINameType.MenuCommon; }
	}
	protected override bool GameCameraMark
	{
		get { return true; }
	}
	/// <summary>
	/// Order matters: m_accessor must be set before InitButtonData and the help button use it, and
	/// the buttons exist before any subscribed handler touches m_buttonsDcit.
	/// </summary>
	protected override void InitMenuProc()
	{
		base.InitMenuProc();
		if (uiCtrlObj != null)
		{
			m_accessor = uiCtrlObj.GetComponent<CommonUIAccessor>();
		}
		CheckLongCDInBackBtn();

		InitData();
		InitButtonData();
		InitPanel();
		AdaptionBG();

		GUIGlobalEvent.Instance().OnRefreshCoin += RefreshCoin;
		GUIGlobalEvent.Instance().OnRefreshRedCrystal += RefreshRedCrystal;
		GUIGlobalEvent.Instance().OnRefreshBlueCrystal += RefreshBlueCrystal;
		GUIGlobalEvent.Instance().OnRefreshFightForce += RefreshFightForce;

		GUIGlobalEvent.Instance().OnClickCommonBtn += ChangeButton;
		GUIGlobalEvent.Instance().OnSkillPointTip += SetSkillPointTip;

		GUIGlobalEvent.Instance().OnSetRedPointTip += SetRedPointTip;
		GUIGlobalEvent.Instance().OnGemMosaicTipDelegate += SetRefreshStrengthTip;
		GUIGlobalEvent.Instance().OnPetTotalTipDelegate += SetRefreshPetTip;
		GUIGlobalEvent.Instance().OnAchievementTipDelegate += SetRefreshAchievementTip;

		// Raised only after all handlers above are attached.
		GUIGlobalEventHandler.Instance().ExcuteOpenCommonUI();

		// Anchored under m_helperRoot at offset (10, -10) with the Equip help type;
		// ChangeHelpButtonType can retarget it later.
		helpButton = GUIHelper.RegisterHelpButton(m_accessor.m_helperRoot, HelpUI.HelpMenuType.Equip, 10, -10);
	}

	protected override void DestroyMenuProc()
	{
		// Each removal pairs with a subscription in InitMenuProc, and all of them run before the
		// base teardown.
		GUIGlobalEvent.Instance().OnRefreshCoin -= RefreshCoin;
		GUIGlobalEvent.Instance().OnRefreshRedCrystal -= RefreshRedCrystal;
		GUIGlobalEvent.Instance().OnRefreshBlueCrystal -= RefreshBlueCrystal;
		GUIGlobalEvent.Instance().OnRefreshFightForce -= RefreshFightForce;

		GUIGlobalEvent.Instance().OnClickCommonBtn -= ChangeButton;
		GUIGlobalEvent.Instance().OnSkillPointTip -= SetSkillPointTip;
		GUIGlobalEvent.Instance().OnSetRedPointTip -= SetRedPointTip;
		GUIGlobalEvent.Instance().OnGemMosaicTipDelegate -= SetRefreshStrengthTip;
		GUIGlobalEvent.Instance().OnPetTotalTipDelegate -= SetRefreshPetTip;

		GUIGlobalEvent.Instance().OnAchievementTipDelegate -= SetRefreshAchievementTip;
		base.DestroyMenuProc();
	}


	#region init

	private void InitData()
	{
		m_buttonsDcit.Clear();
	}

	/// <summary>
	/// For each name, this adds a row from the m_ButtonEx template. sprites[0] is the icon,
	/// sprites[1] the background and labels[0] the caption, and indexStr plus Index identify the
	/// button for the guide and click handlers. The loop then selects index 0 (Bag) through the
	/// setter, which highlights Bag without opening it.
	/// </summary>
	private void InitButtonData()
	{
		if (m_buttonNames.Length > 0)
		{
			for (int i = 0; i < m_buttonNames.Length; i++)
			{
				Transform button = m_accessor.m_ButtonEx.Add("", false, false);
				UIEventListener listener = UIEventListener.Get(button.gameObject);
				listener.onClick += ButtonClickEvent;
				// Assignment replaces any earlier press handler, while onClick above adds to the
				// existing ones.
				listener.onPress = PressEvent;
				m_buttonsDcit[i] = button.GetComponent<UIVisitor>();
				m_buttonsDcit[i].indexStr = "Common_";
				m_buttonsDcit[i].Index = i;
				m_buttonsDcit[i].labels[0].text = m_buttonNames[i];
				m_buttonsDcit[i].sprites[0].spriteName = m_showIconNames[i];
				m_buttonsDcit[i].sprites[0].MakePixelPerfect();
				m_buttonsDcit[i].sprites[1].spriteName = "caidananniu";
				m_buttonsDcit[i].sprites[1].MakePixelPerfect();
			}
			SelectButtonIndex = 0;
		}
		m_accessor.m_ButtonEx.repositionNow = true;
	}

	/// <summary>
	/// Scales the icon sprite, not the whole button, to 1.1 over 0.2 seconds while held, and back
	/// to 1 on release.
	/// </summary>
	void PressEvent(GameObject go, bool isPress)
	{
		if (isPress)
		{
			TweenScale.Begin(go.GetComponent<UIVisitor>().sprites[0].gameObject, 0.2f, new Vector3(1.1f, 1.1f, 1.1f));
		}
		else
		{
			TweenScale.Begin(go.GetComponent<UIVisitor>().sprites[0].gameObject, 0.2f, Vector3.one);
		}
	}

	private void InitPanel()
	{
		m_accessor.m_underPanel.depth = -1;
	}

	#endregion

	/// <summary>
	/// Driven by the global OnClickCommonBtn event. It always moves the highlight, but opens the
	/// menu only when handleClickEvent is true. Unlike ButtonClickEvent, it skips the same-index,
	/// automation and pet checks.
	/// </summary>
	void ChangeButton(EButtonType btnType, bool handleClickEvent)
	{
		SelectButtonIndex = (int)btnType;

		if (handleClickEvent)
		{
			HandleButtonClick();
		}
	}

	/// <summary>
	/// Size or any unknown index falls through to default and opens nothing. Supplication is opened
	/// through GlobalEvent instead of GUIGlobalEventHandler.
	/// </summary>
	void HandleButtonClick()
	{
		switch (SelectButtonIndex)
		{
			case (int)EButtonType.Bag:
				GUIGlobalEventHandler.Instance().OpenBagMenu();
				break;
			case (int)EButtonType.Pet:
				GUIGlobalEventHandler.Instance().OpenDradonMenu();
				break;
			case (int)EButtonType.Skill:
				GUIGlobalEventHandler.Instance().OpenSkillMenu();
				break;
			case (int)EButtonType.Astrology:
				GUIGlobalEventHandler.Instance().OpenAstrologyMenu();
				break;
			case (int)EButtonType.Strengthen:
				GUIGlobalEventHandler.Instance().OpenForgingMenu();
				break;
			case (int)EButtonType.Maya:
				GUIGlobalEventHandler.Instance().OpenMayaTrainMenu();
				break;
			case (int)EButtonType.Temple:
				GUIGlobalEventHandler.Instance().OpenEquipTempleMenu();
				break;
			case (int)EButtonType.Supplication:
				GlobalEvent.Instance().OpenSupplicationUI(true);
				break;
			case (int)EButtonType.Variant:
				GUIGlobalEventHandler.Instance().openTransSystemUI();
				break;
			default:
				break;
		}
	}

	private void AddBlueCrystalOnClick()
	{
		// Prevents opening the pay UI a second time while it is already showing.
		if(!ComponentSingleton<GamePayUI>.Ins.IsShow)
			GamePayManager.Instance().ShowPayUI();
	}

	private void AdaptionBG()
	{
		Vector2 realSize = GUIHelper.GetRealScreenSize();
		int addHeight = (int)realSize.y - 63;
	}

	public void ChangeHelpButtonType(HelpUI.HelpMenuType helpType)
	{
		// Does nothing if the help button was not registered.
		if(helpButton != null)
		{
			helpButton.m_helpMenuType = helpType;
		}
	}

	#region 刷新数据

	void RefreshCoin(string coin)
	{
		m_accessor.m_coinLabel.text = coin;
	}

	void RefreshRedCrystal(string redCrystal)
	{
		m_accessor.m_redCrystalLabel.text = redCrystal;
	}

	void RefreshBlueCrystal(string blueCrystal)
	{
		m_accessor.m_blueCrystalLabel.text = blueCrystal;
	}

	/// <summary>
	/// Unlike the other refresh handlers, this one tolerates a missing accessor.
	/// </summary>
	void RefreshFightForce(int force)
	{
		if(m_accessor != null)
		{
			m_accessor.m_forceLabel.text = force.ToString();
		}
	}

	#endregion

	#region 按钮事件

	/// <summary>
	/// Checks run in order: no UIVisitor, a click on the already-selected button, then automation
	/// and pet restrictions. The selection changes only after every check passes, so a blocked
	/// click leaves the highlight where it was.
	/// </summary>
	void ButtonClickEvent(GameObject go)
	{
		UIVisitor uiVisitor = go.GetComponent<UIVisitor>();
		if (uiVisitor == null)
			return;

		if (uiVisitor.Index == SelectButtonIndex)
		{
			return;
		}

		// Runs even when a later check blocks the switch.
		UICursor.Clear();

		if (CheckAutoing())
			return;

		if (CheckUIClose())
			return;

		SelectButtonIndex = uiVisitor.Index;
		HandleButtonClick();
	}

	/// <summary>
	/// From the role-title screen it returns to the bag without any checks. Otherwise it is blocked
	/// by the guide wait, automation or pet rules. On the skill screen it triggers the skill-equip
	/// check instead of leaving, and elsewhere it goes to the activity jump if that mark is set, or
	/// else to the main menu.
	/// </summary>
	private void BackIconBtnOnClick()
	{
		if (CommonUIManager.Instance().CurCommonType == E_COMMON_UI.ROLETITLE)
		{
			CommonUIManager.Instance().OnEnter(E_COMMON_UI.BAG);
		}
		else
		{
			if (guideWaiting)
			{
				return;
			}

			if (CheckAutoing())
				return;
			if (CheckUIClose())
				return;	
			if (CommonUIManager.Instance().CurCommonType == E_COMMON_UI.SKILL)//点击在技能界面那么向其发送支送请求
			{
				GUIGlobalEventHandler.Instance().JudgeSkillEquip();
			}
			else
			{
				if (GameInfo.Instance().OpenActivityJumpMark)
				{
					Helper.OpenActivityJumpMark();
				}
				else
					GUIGlobalEventHandler.Instance().OpenMainMenu();
			}
		}


	}

	private void StoreButtonOnClick()
	{
		if (CheckAutoing())
			return;

		// Opens the store on the red-crystal type, all subtypes, with a trailing 0.
		ItemMallManager.Instance().SetStoreType(E_ItemMallType.RedCrystal, E_StoreSubType.All, 0);
	}

	/// <summary>
	/// 检测是否正在自动化，若正在自动化则禁止切换界面
	/// </summary>
	private bool CheckAutoing()
	{
		// Returns true only when the current common screen matches, that UI is showing, and its
		// own hint check returns true; every other case allows switching.
		if (CommonUIManager.Instance().CurCommonType == E_COMMON_UI.ASTROLOGY && ComponentSingleton<AstrologyUI>.Ins.IsShow)
		{
			if (ComponentSingleton<AstrologyUI>.Ins.CheckAutoStrologyHint())
			{
				return true;
			}
		}
		else if (CommonUIManager.Instance().CurCommonType == E_COMMON_UI.BAG && ComponentSingleton<BagUI>.Ins.IsShow)
		{
			if (ComponentSingleton<BagUI>.Ins.CheckAutoWingHint())
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 检测当前所选界面的限制，符合限制则限制其他界面显示
	/// </summary>
	private bool CheckUIClose()
	{
		// pet 
		if (CommonUIManager.Instance().CurCommonType == E_COMMON_UI.PET
			&& ComponentSingleton<PetUI>.Ins.IsShow)
		{
			// The first failing pet rule shows its feedback message and blocks the switch; the
			// slot-order rule is tested only when every active pet is equipped.
			if (ComponentSingleton<PetUI>.Ins.HasActivePetNotEquip())
			{
				Helper.ShowOpFeedback(1003017);
				return true;
			}
			else if (!ComponentSingleton<PetUI>.Ins.IsEquipSlotOrder())
			{
				Helper.ShowOpFeedback(1003018);
				return true;
			}
		}

		return false;
	}

	#endregion

	/// <summary> 新手引导相关
	/// 
	/// </summary>

	protected override void InitGuideButtons()
	{
		// Registers the buttons from Pet to Variant under their enum names, such as "Skill". Bag
		// is left out. The loop needs m_buttonsDcit to already hold those keys, so InitButtonData
		// must run first.
		if (this.m_guideButtons == null)
		{
			this.m_guideButtons = new Dictionary<string, Transform>();
		}
		for (int i = (int)EButtonType.Pet; i <= (int)EButtonType.Variant; i++)
		{
			this.m_guideButtons[((EButtonType)i).ToString()] = m_buttonsDcit[i].mTrans;
		}
		if (m_unActiveButtons != null)
			m_unActiveButtons.Clear();
	}

	/// <summary>
	/// With active true, any placeholders for the given names are destroyed. With active false,
	/// each name except the current guide button and any name already locked gets a disabled clone
	/// of its real button, placed in the same table.
	/// </summary>
	public override void ActiveGuideButtons(string[] names, bool active)
	{
		base.ActiveGuideButtons(names, active);

		if (m_guideButtons == null)
		{
			return;
		}

		if (m_unActiveButtons == null)
		{
			m_unActiveButtons = new Dictionary<string, Transform>();
		}

		if (active)
		{
			for (int i = 0, imax = names.Length; i < imax; i++)
			{
				RemoveUnActiveBtn(names[i]);
			}
		}
		else
		{
			for (int i = 0, imax = names.Length; i < imax; i++)
			{
				if (names[i] == m_curShowBtnName)
				{
					continue;
				}
				if (m_unActiveButtons.ContainsKey(names[i]))
				{
					continue;
				}
				Transform trans;
				if (m_guideButtons.TryGetValue(names[i], out trans))
				{
					Transform temp = Instantiate(trans) as Transform;
					if (temp != null)
					{
						GUIHelper.ShowActive(temp, true);
						// The prefixed name is later split by SetLockStr to find the button index.
						temp.name = "Z" + temp.name;
						temp.parent = m_accessor.m_ButtonEx.transform;
						temp.localPosition = Vector3.zero;
						temp.localScale = Vector3.one;
						temp.localRotation = Quaternion.identity;

						UIVisitor box = temp.GetComponent<UIVisitor>();
						// Disabling the clone's button keeps the locked placeholder from
						// responding to clicks.
						GUIHelper.SetButtonActive(false, box.buttons[0]);

						SetLockStr(box.labels[0], temp.name);

						m_unActiveButtons.Add(names[i], temp);
					}
					m_accessor.m_ButtonEx.repositionNow = true;
				}
			}
		}
	}

	/// <summary>
	/// Expects exactly two parts around '_' and reads the first two characters after it as the
	/// button index. For example, "ZCommon_03..." splits in two, "03" parses to 3 (Astrology),
	/// which selects config 12 and fills string 1000005 with its parValue. Any other shape leaves
	/// the label unchanged.
	/// </summary>
	private void SetLockStr(UILabel label, string _name)
	{
		string[] tempStrSet = _name.Split(new char[] { '_' });
		if (tempStrSet == null)
		{
			return;
		}

		if (tempStrSet.Length == 2)
		{
			string tempStr = tempStrSet[1].Substring(0, 2);
			if (Logger.ms_bEnabled)
				Logger.Log("tempStr : " + tempStr);
			int btnIndex;
			if (int.TryParse(tempStr, out btnIndex))
			{
				WorldParConfig parConfig = GetWorldParConfig(btnIndex);
				if (parConfig != null && label != null)
				{
					label.text = GUIHelper.ParseStringTable(1000005, parConfig.parValue);
				}
			}
		}
	}

	/// <summary>
	/// Bag, Size or any other index returns null, so no unlock text is shown for it.
	/// </summary>
	private WorldParConfig GetWorldParConfig(int btnIndex)
	{
		uint parConfigId;
		switch ((EButtonType)btnIndex)
		{
			case EButtonType.Astrology:
				parConfigId = 12;//占星室
				break;
			case EButtonType.Maya:
				parConfigId = 13;//疯狂套路
				break;
			case EButtonType.Pet:
				parConfigId = 3;//宠物
				break;
			case EButtonType.Skill:
				parConfigId = 138;//技能天赋
				break;
			case EButtonType.Strengthen:
				parConfigId = 16;//装备锻造
				break;
			case EButtonType.Temple:
				parConfigId = 18;//装备神殿
				break;
			case EButtonType.Supplication:
				parConfigId = 278;//冥想入口
				break;
			case EButtonType.Variant:
				parConfigId = 340;//换装
				break;
			default:
				return null;
		}
		return WorldParConfigManager.Instance().getParConfig(parConfigId);
	}

	public override void ShowGuideButton(string name, bool show, EShowButtonType showbuttonType, Action ac)
	{
		// The placeholder map is only created lazily, hence the null guard; the placeholder is
		// removed before the base shows the real button.
		if (m_buttonsDcit != null && m_unActiveButtons != null && show)
		{
			RemoveUnActiveBtn(name);
		}
		base.ShowGuideButton(name, show, showbuttonType, ac);
	}

	protected override void HandleFlyShowGuideBtn(Transform t, Action action)
	{
		ComponentSingleton<NewbieUI>.Ins.PlayOpenNewFunctionAnim(t, action, true);
	}

	/// <summary>
	/// Requires m_unActiveButtons to be non-null; both callers ensure this before calling.
	/// </summary>
	void RemoveUnActiveBtn(string name)
	{
		Transform trans;
		if (m_unActiveButtons.TryGetValue(name, out trans))
		{
			Destroy(trans.gameObject);
			m_unActiveButtons.Remove(name);
		}
	}

	#region btn tip
	private void SetSkillPointTip(int point)
	{
		// sprites[2] is the red dot. The length check skips buttons whose prefab has no third
		// sprite, and the dot shows whenever point is above 0.
		if (m_buttonsDcit != null && m_buttonsDcit.ContainsKey((int)EButtonType.Skill) && m_buttonsDcit[(int)EButtonType.Skill].sprites != null && m_buttonsDcit[(int)EButtonType.Skill].sprites.Length >= 3)
		{
			m_buttonsDcit[(int)EButtonType.Skill].sprites[2].enabled = point > 0;
		}
	}

	private void SetRefreshUnionShopItem(bool visible)
	{
	}

	private void SetRedPointTip(bool visible, EButtonType buttonType)
	{
		// General form of the tip setters: it toggles the dot on any button chosen by type.
		if (m_buttonsDcit != null && m_buttonsDcit.ContainsKey((int)buttonType) && m_buttonsDcit[(int)buttonType].sprites != null && m_buttonsDcit[(int)buttonType].sprites.Length >= 3)
		{
			m_buttonsDcit[(int)buttonType].sprites[2].enabled = visible;
		}
	}

	private void SetRefreshStrengthTip(bool visible)
	{
		if (m_buttonsDcit != null && m_buttonsDcit.ContainsKey((int)EButtonType.Strengthen) && m_buttonsDcit[(int)EButtonType.Strengthen].sprites != null && m_buttonsDcit[(int)EButtonType.Strengthen].sprites.Length >= 3)
		{
			m_buttonsDcit[(int)EButtonType.Strengthen].sprites[2].enabled = visible;
		}
	}

	private void SetRefreshPetTip(bool visible)
	{
		if (m_buttonsDcit != null && m_buttonsDcit.ContainsKey((int)EButtonType.Pet) && m_buttonsDcit[(int)EButtonType.Pet].sprites != null && m_buttonsDcit[(int)EButtonType.Pet].sprites.Length >= 3)
		{
			m_buttonsDcit[(int)EButtonType.Pet].sprites[2].enabled = visible;
		}
	}

	private void SetRefreshAchievementTip(bool visible)
	{
	}


	#endregion

	#region  元宝同色

	private void AddCoinCrystalOnClick()
	{
		GoldenHandManager.Instance.OnEnter();
	}

	#endregion

	#region 主UI打开后返回按钮需要再次发送任务
	/// <summary>
	/// If a guide is running when the menu opens, back presses are held off by the two-second
	/// coroutine; otherwise the flag is cleared at once.
	/// </summary>
	private void CheckLongCDInBackBtn()
	{
		if (TSingleton<GuideHandler>.Instance(true, false).InGuide)
		{
			this.guideWaiting = true;
			StartCoroutine(this.GuideWaitCountDown());
		}
		else
		{
			this.guideWaiting = false;
		}
	}

	private IEnumerator GuideWaitCountDown()
	{
		yield return new WaitForSeconds(2.0f);
		this.guideWaiting = false;
	}
	#endregion

	public void RestSettingScrowView()
	{
	}

	private IEnumerator DelayRestEndScrowView()
	{
		yield return new WaitForSeconds(0.1f);
	}

	#region 兑换红晶

	private void AddRedCrystalOnClick()
	{
		// Opens the crystal conversion only when it is not already showing.
		if (!ComponentSingleton<CrystalConvertUI>.Ins.IsShow)
		{
			CrystalConvertManager.Instance().OnEnter();
		}
	}

	#endregion
}
