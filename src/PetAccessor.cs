/*
 * Supports the pet screen's drag-to-equip flow. PetAccessor holds scene references and fades three
 * soul pools in when it is enabled on tab 1. Pressing an unlocked PetInfoElement whose pet is not
 * in battle publishes its PetEquipItem as the shared drag item. It also parks that item in a
 * static virtual slot, which is registered as the last slot. Each PetEquipSlot forwards CanReplace
 * and Replace to its PetEquipSlotHandler, which keys slots by type and swaps items. On a drop, the
 * slot reports the receiver and the source through the handler's OnChangeAction.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PetAccessor : UIAccessorBase
{	
	///<summary>
	/// root容器主画面
	/// </summary>
	public Transform m_root_arrows;
	
	///<summary>
	/// 进化UI 
	/// </summary>
	public Transform m_evolutionRoot;

	public Transform m_root_dragonSoul;
	public Transform m_root_petMain;
	
	public Transform m_root_robSoul;

	public Transform m_root_pet_revenge;


	///<summary>
	/// 滚动容器的处理
	/// 会根据目标元素GameObject(m_wrapContentElement)的高来自动设置容器的高度 
	/// </summary>
	public UIWrapContentAssist m_wrapContentAssist;

	///<summary>
	/// 滚动内容的目标高度要根据他来确定 
	/// </summary>
	public GameObject m_wrapContentElement;
	
	///<summary>
	/// 龙主界面背景图
	/// </summary>
	public Transform m_mainPaper;

	///<summary>
	/// 纹章主界面
	/// </summary>
	public UITableEX m_main_buttonsEX;
	public UITableEX m_main_dragonEX;

	///<summary>
	/// 龙首图片%龙头像图片
	/// </summary>
	public UIGridPet m_gridPet;

	///<summary>
	/// 文本预览
	/// </summary>
	public UILabel[] m_dragonSoulLabels;

	///<summary>
	/// 图标预览
	/// 顺序 黄水晶、紫水晶、历练书、蓝水晶、红水晶
	/// </summary>
	public UISprite[] m_soul_asset_icons;

	///<summary>
	/// 纹章池 Level3
	/// </summary>
	public UIVisitor[] m_lowSoulVisitors;

	///<summary>
	/// 纹章池 Level3 需求等级标签
	/// </summary>
	public UILabel m_lowNeedLevel;

	///<summary>
	///  纹章池 Level3 开启花费
	/// </summary>
	public UIVisitor m_low_soulUnlock;

	///<summary>
	///  纹章池 Level3 开启按钮 属性
	/// </summary>
	public Transform m_lowLockRoot;
	public UISprite[] m_lowLockSprites;
	

	///<summary>
	/// 纹章池 Level2
	/// </summary>
	public UIVisitor[] m_middleSoulVisitors;

	///<summary>
	/// 纹章池 Level2 需求等级标签
	/// </summary>
	public UILabel m_middleNeedLevel;

	///<summary>
	///  纹章池 Level2 开启花费
	/// </summary>
	public UIVisitor m_middle_soulUnlock;

	///<summary>
	///  纹章池 Level2 开启按钮 属性
	/// </summary>
	public Transform m_middleLockRoot;
	public UISprite[] m_middleLockSprites;
	
	/// <summary>
	/// 纹章池 顶级
	/// </summary>
	public UIVisitor[] m_highSoulVisitors;
	public UISprite[] m_soul_center_sps;

	public UILabel m_highNeedLevel;
	
	///<summary>
	///  纹章池 顶级 开启花费
	/// </summary>
	public UIVisitor m_high_soulUnlock;


	///<summary>
	///  纹章池 顶级 开启按钮 属性
	/// </summary>
	public Transform m_highLockRoot;
	public UISprite[] m_highLockSprites;
	
	/// <summary>
	/// 抢夺纹章界面 名称
	/// </summary>
	public UILabel m_soul_robLabel;

	/// <summary>
	/// 抢夺纹章界面 Icon
	/// </summary>
	public UISprite m_soul_robTagSprite;
	/// <summary>
	/// 抢夺纹章界面 抢夺玩家表
	/// </summary>
	public UITableEX m_robPlayerEX;

	/// 抢夺纹章界面 批量刷新
	public UILabel m_lblBatchRefresh;
	/// <summary>
	/// 抢夺纹章界面 刷新玩家表
	/// </summary>
	public UIButton m_nextBatchBtn;
	/// <summary>
	/// 抢夺纹章界面 返回按钮
	/// </summary>
	public UIButton m_backBtn;

	///<summary>
	/// 通用容器
	///技能展示使用
	/// </summary>
    public Transform m_vfxRootPetSkill;

	///<summary>
	/// 用来存放help图标的root
	/// </summary>
	public Transform m_helpButtonRoot;

	#region ANIM HANDLE

	/// <summary>
	/// These are the three pool roots that ShowSoulAnimation fades in, in order. Each root may
	/// carry a UIPanel whose alpha is zeroed first.
	/// </summary>
	public GameObject tweenLowSoul;
	public GameObject tweenMidSoul;
	public GameObject tweenHighSou;

	void OnEnable()
	{
		// Only tab index 1 plays an animation. Every other index does nothing, including
		// out-of-range values.
		switch (currentIndex)
		{
			case 0:
			{
				break;
			}
			case 1:
			{
				ShowSoulAnimation();
				break;
			}
			case 2:
			{
				break;
			}
			case 3:
			{
				break;
			}
			default:
			{
				break;
			}
		}       
	}		

	void ShowSoulAnimation()
	{
		// When the player's UI animation setting is off, the pools keep whatever alpha they
		// already had.
		bool isEffectOpen = MyPlayerInfo.Instance().GetUIAnimationIsOpen();

		if (!isEffectOpen)
		{
			return;
		}

		// Each pool fades from 0 to 1 over 0.35 s, staggered by 0.1 s: low starts at 0, middle at
		// 0.1 and high at 0.2, so the last fade ends at 0.55 s.
		TweenAlpha tweenRes = TweenAlpha.Begin(tweenLowSoul, 0.35f, 1.0f);
		tweenRes.from = 0;
		tweenRes.delay = 0f;

		// The panel alpha is set to 0 right away, so a pool waiting on its delay starts hidden
		// rather than at its previous alpha.
		UIPanel parentPanelLow = tweenLowSoul.GetComponent<UIPanel>();
		if (parentPanelLow != null)
		{
			parentPanelLow.alpha = 0.0f;
		}

		tweenRes = TweenAlpha.Begin(tweenMidSoul, 0.35f, 1.0f);
		tweenRes.from = 0;
		tweenRes.delay = 0.1f;

		UIPanel parentPanelMid = tweenMidSoul.GetComponent<UIPanel>();
		if (parentPanelMid != null)
		{
			parentPanelMid.alpha = 0.0f;
		}

		tweenRes = TweenAlpha.Begin(tweenHighSou, 0.35f, 1.0f);
		tweenRes.from = 0;
		tweenRes.delay = 0.2f;

		UIPanel parentPanelHigh = tweenHighSou.GetComponent<UIPanel>();
		if (parentPanelHigh != null)
		{
			parentPanelHigh.alpha = 0.0f;
		}
	}

	#endregion
	
	///<summary>
	/// 拖拽容器
	/// </summary>
	public PetEquipSlot[] m_petEquipSlots;
	
	public UIScrollView m_mainScrollView;
	public UIScrollBar m_mainScrollBar;

	public PetSkillElement m_pse;

	///<summary>
	/// 我的X龙
	///</summary>
	public UIVisitor m_mypetVisitor;
	public Transform m_guideLowSoul;

	///<summary>
	/// 播动画的panel
	/// </summary>
	public UIPanel m_animPanel;
	public UISprite m_animSoulIcon;

	///<summary>
	/// 当前页签索引
	/// </summary>
	public int currentIndex;
	
	public UIVisitor m_animPanelVisitor;

	public Transform m_petRevenageScrollCollider;

	public Transform m_vipParentTs;

	public UIButton[] m_quickRobBtns;
	public UILabel[] m_quickRobLabels;

	#region 幻化预览界面
	public Transform m_petEvolutionPreviewRoot;
	public UIVisitor m_petEvoLeftBasicInfoVi;
	public UIVisitor m_petEvoRightBasicInfoVi;

	public UIButton m_petEvolutionBtn;
	public UILabel m_petEvoResourceLabel;

	public UISprite m_starPreLeftVi;
	public UISprite m_starPreRightVi;
	#endregion
}

/// <summary>
/// A drag-and-drop slot for one equipped pet. It delegates replacement rules and swap notices to
/// its handler. It redraws its lock state, number label, quality tint and level text from its item.
/// </summary>
public class PetEquipSlot : GUIDragSlotBase
{
	///<summary>
	/// 库管理者
	///</summary>
	public PetEquipSlotHandler m_storageHandler;

	///<summary>
	/// 格子标识
	///</summary>
	public E_PetEquipSlotType m_slotIndex;

	public bool isLock;



	/// <summary>
	/// These cache the last evolution and level that were drawn. SlotUpdate redraws only when
	/// either one differs. Both start at 0, so an item at evolution 0 and level 0 is not redrawn by
	/// SlotUpdate alone.
	/// </summary>
	private uint m_lastEvolution;
	private uint m_lastLevel;

	public UILabel m_num;
	
	public Transform m_lockRoot;

	public Transform m_petInfoRoot;
	public UILabel m_petLevel;

	public BoxCollider m_collider;

	private bool Dragging;
	private Vector3 startDragPos;
	/// <summary>
	/// This starts false, so a slot that is not locked gets no lock redraw from SlotUpdate until
	/// the value changes.
	/// </summary>
	private bool lastIsLock;

	/// <summary>
	/// This is a hard cast: an m_item of another DragItemBase type throws InvalidCastException,
	/// while null stays null.
	/// </summary>
	public PetEquipItem RealItem
	{
		get
		{
			return (PetEquipItem)m_item;
		}
	}

	/// <summary>
	/// Sets the shared static last slot that OnDrop compares against. The list element uses it to
	/// register the virtual slot as the drag source.
	/// </summary>
	public static void SetSLastSlot(GUIDragSlotBase lastSlot)
	{
		s_lastGUIItemSlot = lastSlot;
	}	

	/// <summary>
	/// Without a handler, nothing is replaced and null is returned.
	/// </summary>
	protected override DragItemBase Replace(DragItemBase item)
	{
		if(m_storageHandler != null)
		{
			return m_storageHandler.Replace(m_slotIndex,(PetEquipItem)item);
		}
		return null;
	}

	/// <summary>
	/// Without a handler, every drop is refused.
	/// </summary>
	protected override bool CanReplace(DragItemBase item)
	{
		if(m_storageHandler != null)
		{
			return m_storageHandler.CanReplace(m_slotIndex,(PetEquipItem)item);
		}
		return false;
	}

	public override int SlotIndex
	{
		get
		{
			return (int)m_slotIndex;
		}
	}

	/// <summary>
	/// The lock root and the pet info are mutually exclusive: exactly one of them is active.
	/// </summary>
	private void SetLockState()
	{
		GUIHelper.ShowActive(m_lockRoot,isLock);
		GUIHelper.ShowActive(m_petInfoRoot,!isLock);
	}

	private void SetNum()
	{
		if(m_num != null)
		{
			// An empty slot shows the string for its position. Once the slot holds an item, the
			// label is cleared.
			if(m_item == null)
			{
				m_num.text = GetNum(SlotIndex);
			}
			else
			{
				m_num.text = string.Empty;
			}
		}
	}

	protected override void SlotUpdate ()
	{
		// None and Virtual slots skip every redraw, including the base update.
		if(m_slotIndex == E_PetEquipSlotType.None || m_slotIndex == E_PetEquipSlotType.Virtual)
		{
			return;
		}
		if(isLock != lastIsLock)
		{
			lastIsLock = isLock;
			SetLockState();
		}
		if(this.RealItem != null && this.RealItem.cfg != null)
		{
			// Example: if an item goes from evolution 2 to 3, the mismatch retints background 0
			// and rewrites the level text. It also caches 3, so the next update does nothing.
			if(m_lastEvolution != RealItem.evolutionLevel || m_lastLevel != RealItem.cfg.level)
			{
				m_backgrounds[0].enabled = true;
				m_backgrounds[0].color = this.RealItem.GetQualityColor();
				m_petLevel.text = DragonData.ParseLevelStr(this.RealItem.cfg);
				m_lastEvolution = RealItem.evolutionLevel;
				m_lastLevel = this.RealItem.cfg.level;
			}
		}
		base.SlotUpdate ();
	}

	protected override void OnSlotUpdate ()
	{
		base.OnSlotUpdate ();		
		// An empty slot hides background 0. A filled slot tints it with the item's evolution
		// color.
		if(m_backgrounds != null && m_backgrounds[0] != null)
		{
			if(RealItem != null)
			{
				m_backgrounds[0].enabled = true;
				m_backgrounds[0].color = this.RealItem.GetQualityColor();
			}
			else
			{
				m_backgrounds[0].enabled = false;
			}
		}		
		SetLockState();
		SetNum();


		if(this.RealItem != null)
		{
			m_petLevel.text = DragonData.ParseLevelStr(this.RealItem.cfg);
			// Records on the item which slot holds it. Replace later reads this to find and empty
			// the item's previous slot.
			RealItem.equipSlotIndex = m_slotIndex;
		}
		else
		{
			m_petLevel.text = string.Empty;
		}
	}

	/// <summary>
	/// Only types One, Two and Three map to a label. Any other index gives an empty string.
	/// </summary>
	private string GetNum(int index)
	{
		switch(index)
		{
		case (int)E_PetEquipSlotType.One:
			return "djs1";
		case (int)E_PetEquipSlotType.Two:
			return "djs2";
		case (int)E_PetEquipSlotType.Three:
			return "djs3";
		}
		return string.Empty;
	}

	/// <summary>
	/// Release ends drag tracking, so the next drag records a fresh start point. The base flag set
	/// here is cleared again in OnDrop.
	/// </summary>
	protected override bool OnPress(bool isPress)
	{
		if(!isPress)
		{
			Dragging = false;
		}
		m_twiceReplace = true;
		return base.OnPress(isPress);
	}
	/// <summary>
	/// Records where the drag started. Once the pointer is more than 100 pixels away horizontally
	/// while an item is being dragged, a hint shows and this event skips the base drag. Example: a
	/// start x of 300 and a current x of 420 give 120, which is over 100, so the drag is blocked.
	/// </summary>
	protected override void OnDrag (Vector2 delta)
	{
		if(!Dragging)
		{
			Dragging = true;
			startDragPos = Input.mousePosition;
		}
		if(Dragging)
		{
			if(Mathf.Abs(startDragPos.x - Input.mousePosition.x) > 100)
			{
				if(s_DragItem != null)//没有时就是调整上下位置
				{
					Helper.ShowOpHint((uint)1003019);
					return;
				}
			}
		}

		base.OnDrag (delta);
	}

	protected override void UpdateCursor()
	{
		if(s_DragItem != null)
		{
			// The cursor takes its tint from background 0, which the slot updates set to the
			// quality color.
			UICursor.Set(s_DragItem.IconAtlas,s_DragItem.IconName,m_backgrounds[0].color,UICursor.E_Type.PetIcon);
		}
		else
		{
			UICursor.Clear();
		}
	}

	/// <summary>
	/// The handler is notified only after the base drop succeeds, and the cast requires the target
	/// to be a PetEquipSlot.
	/// </summary>
	public override bool Drop (GUIDragSlotBase _dropSlot)
	{
		if(base.Drop(_dropSlot) == false)
		{
			return false;
		}
		if(m_storageHandler != null)
		{
			m_storageHandler.ChangePet(this,(PetEquipSlot)_dropSlot);
		}
		return true;
	}

	protected override bool OnDrop (GameObject go)
	{
		m_twiceReplace = false;

		// A drop back onto the slot the drag started from is ignored.
		if(s_lastGUIItemSlot != null && s_lastGUIItemSlot == this)
		{
			return false;
		}
		if(base.OnDrop(go) == false)
		{
			return false;
		}
		if(m_storageHandler != null)
		{
			// Reports this slot as the receiver and the drag source as the giver. For a drag that
			// started in the list, the source is the virtual slot.
			m_storageHandler.ChangePet(this,(PetEquipSlot)s_lastGUIItemSlot);
		}
		return true;
	}
}

/// <summary>
/// Owns the map from slot type to slot and binds each added slot to itself. It passes removal and
/// swap requests to its two callbacks instead of acting on them.
/// </summary>
public class PetEquipSlotHandler
{
	///<summary>
	/// 脱下龙的操作会从这个事件发出去
	///</summary>
	public Action<E_PetEquipSlotType> OnTakeDownPetEvent;
	public Action<PetEquipSlot,PetEquipSlot> OnChangeAction;

	///<summary>
	/// 槽类型索引
	///</summary>
	Dictionary<E_PetEquipSlotType,PetEquipSlot> m_ItemSlotDict = 
		new Dictionary<E_PetEquipSlotType, PetEquipSlot>();

	///<summary>
	/// 往面板里添加一个装备插槽
	///</summary>
	public bool AddEquipSlot(E_PetEquipSlotType index,PetEquipSlot _petSlot)
	{
		// A null slot, or a type that is already registered, returns false and leaves the existing
		// entry alone. On success, the slot is bound to this handler and its index is overwritten
		// with the key.
		if(_petSlot == null)
		{
			return false;
		}
		if(!m_ItemSlotDict.ContainsKey(index))
		{
			_petSlot.m_storageHandler = this;
			_petSlot.m_slotIndex = index;

			m_ItemSlotDict[ index ] = _petSlot;
			return true;
		}
		return false;
	}

	///<summary>
	/// 删除一个槽
	///</summary>
	public void RemoveSlot(E_PetEquipSlotType index)
	{
		// The slot's m_storageHandler is left as it was, so a removed slot still forwards to this
		// handler.
		m_ItemSlotDict.Remove(index);
	}

	///<summary>
	/// 得到槽
	///</summary>
	public PetEquipSlot GetSlot(E_PetEquipSlotType _index)
	{		
		PetEquipSlot ret;
		if(m_ItemSlotDict.TryGetValue(_index,out ret))
		{
			return ret;
		}
		return null;
	}
	
	///<summary>
	/// 向服务器请求的格式...
	/// </summary>
	public PetEquipItem[] GetBattleList()
	{
		// Types 1, 2 and 3 must all be registered. The count check alone does not ensure this, and
		// a missing key throws from the indexer. Result index 0 holds type 1, index 1 holds type 2
		// and index 2 holds type 3.
		if(m_ItemSlotDict.Count < 3)
		{
			return null;
		}
		PetEquipItem[] ret = new PetEquipItem[3];
		for(int i = 1;i <= 3;++ i)
		{
			ret[i-1] = (PetEquipItem)m_ItemSlotDict[(E_PetEquipSlotType)i].RealItem;
		}
		return ret;
	}

	///<summary>
	/// 根据龙世界中的真实存储位置
	///</summary>
	public PetEquipSlot GetSlotByUIIndex(int index){
		// Scans types 1 to 3 for the slot whose item has this uiIndex. The first match wins, and
		// the result is null if none matches. All three keys must be registered.
		for(int i = 1;i <= 3;++ i)
		{
			PetEquipSlot slot = m_ItemSlotDict[(E_PetEquipSlotType)i];
			if(slot.RealItem != null && slot.RealItem.uiIndex == index)
			{
				return slot;
			}
		}
		return null;
	}

	#region 逻辑层调用
	/// <summary>
	/// 替换.
	/// item应该允许传空，表示只删除原来的
	/// </summary>
	public PetEquipItem Replace(E_PetEquipSlotType slotIndex, PetEquipItem item)
	{
		// Handles a move or a swap between registered slots and returns the item that was
		// displaced from the target.
		int slotInt = (int)slotIndex;

		bool beUsed = false;//被替换者是否为装备龙

		// Step 1: if the incoming item sits in a real slot that still holds it, that slot is
		// emptied and the item is flagged as equipped.
		if(item != null && item.equipSlotIndex != E_PetEquipSlotType.Virtual && item.equipSlotIndex != E_PetEquipSlotType.None)
		{
			PetEquipSlot lastSlot = GetSlot(item.equipSlotIndex);
			if(lastSlot != null && lastSlot.RealItem != null && lastSlot.RealItem == item)//防止lastslot中还是Item
			{
				//这时候是被替换者
				beUsed = true;
				lastSlot.m_item = null;
			}
		}

		// Step 2: the item goes into the target slot, and the displaced item is kept.
		PetEquipSlot slot = GetSlot(slotIndex);
		if(slot != null)//如果此槽存在
		{
			//看下当前占用着吧
			PetEquipItem last = slot.RealItem;
			//实际操作,换下
			slot.m_item = item;

			if(slotIndex != E_PetEquipSlotType.Virtual && item != null)
			{
				PetEquipSlot lastSlot = GetSlot(item.equipSlotIndex);
				// Step 3: if the item came from a different equipped slot, the displaced item
				// fills the emptied slot, which turns the move into a swap. Example: with pet A in
				// One and pet B in Two, Replace(Two, A) empties One, puts A in Two, puts B in One
				// and returns B.
				if(lastSlot != null && slotIndex != item.equipSlotIndex && beUsed)
				{
					lastSlot.m_item = last;
				}
			}
			return last;//返回被换下的龙
		}
		else
		{
			// When the target type is not registered, nothing is placed and the incoming item
			// itself comes back. Step 1 may already have emptied the item's old slot.
			return item;
		}
	}

	private void printDict()
	{
		PetEquipSlot pes = null;
		foreach(E_PetEquipSlotType i in m_ItemSlotDict.Keys)
		{
			pes = m_ItemSlotDict[i];
			if(pes != null)
			{
				string pstr = "null";
				if(pes.RealItem != null)
				{
					pstr = pes.RealItem.cfg.name;
				}
				Logger.Log("printDict pes i:" + (int)i + " p:" + pstr);
			}
		}
	}

	/// <summary>
	/// An unregistered target type allows the replace. A locked slot or an empty slot refuses it,
	/// and so does a Virtual slot that already holds this same item. Any other case is allowed.
	/// </summary>
	public bool CanReplace(E_PetEquipSlotType slotIndex, PetEquipItem item)
	{
		PetEquipSlot slot = GetSlot(slotIndex);
		if(slot != null)//如果此槽存在
		{
			if(slot.isLock)
			{
				return false;
			}
			//看下当前占用着吧
			PetEquipItem last = slot.RealItem;
			if(last == null)
			{
				return false;
			}
			if(slot.m_slotIndex == E_PetEquipSlotType.Virtual && last == item)//虚拟槽
			{
				//这时候是重复情况		

                Logger.Log("can not equip same pet!!!!!!!!");
				return false;
			}
		}
		return true;
	}

	///<summary>
	/// 卸下一个装备用的角色
	///</summary>
	public void RemovePet(E_PetEquipSlotType slotIndex)
	{
		// Only raises the event. The subscriber decides what happens to the slot's contents.
		if(OnTakeDownPetEvent != null)
		{
			OnTakeDownPetEvent(slotIndex);
		}
	}

	/// <summary>
	/// Only forwards the receiver and source pair. No item moves here.
	/// </summary>
	public void ChangePet(PetEquipSlot dropedSlot, PetEquipSlot dropSlot)
	{
		if(OnChangeAction != null)
		{
			OnChangeAction(dropedSlot,dropSlot);
		}
	}
	#endregion
}

/// <summary>
/// The drag payload for one pet. Its icon comes from the config's head atlas and name, and its tint
/// comes from the evolution level.
/// </summary>
public class PetEquipItem : DragItemBase 
{
	///<summary>
	/// 此item处于的slot
	///用来在逻辑层判断是否可以脱下自己
	///</summary>
	public E_PetEquipSlotType equipSlotIndex;

	///<summary>
	/// 信息
	/// </summary>
    public PetConfig cfg;
	public int uiIndex;
	public uint evolutionLevel;
	
	public override UIAtlas IconAtlas
	{
		get
		{
            // cfg must be set, because this getter dereferences it without a check.
            return UIAtlasManager.Ins.GetAtlas(cfg.iconHeadAtlas);
		}
	}

	public override string IconName
	{
		get
		{
			return GetIconName();
		}
	}

	private string GetIconName()
	{
		return cfg.iconHeadName;
	}

	/// <summary>
	/// Config ranks 1, 2 and 3 map to border sprite names. A missing config or any other rank gives
	/// an empty string.
	/// </summary>
	public string GetQualityString()
	{
		if(cfg != null)
		{
			if(cfg.rank == 1)
			{
				return "lvselinxingbiankuang";//绿色
			}
			else if(cfg.rank == 2)
			{
				return "lanselingxingbiankuang";//蓝
			}
			else if(cfg.rank == 3)
			{
				return "ziselinxiangbiankuang";//紫
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// The color comes from evolutionLevel, not from rank. The config only decides whether a rank
	/// color is used at all.
	/// </summary>
	public Color GetQualityColor(){
 
		if(cfg != null)
		{
			return DragonData.GetRankColor(evolutionLevel);
		}
		return DragonData.ColorNoRank;
	}

	public override Color ItemColor
	{
		get
		{
			return Color.white;
		}
	}

	public void ClearSlotIndex()
	{

		Logger.Log("ClearSlotIndex");
		// Replace then looks up the Unknow type, which finds no slot unless one was registered
		// under it.
		equipSlotIndex = E_PetEquipSlotType.Unknow;
	}
}

/// <summary>
/// One entry in the pet list. It shows the pet's name, portrait, force, rank, level and lock state.
/// It exposes click, unlock, battle and evolution callbacks, and it turns a press into a drag of
/// its pet.
/// </summary>
public class PetInfoElement : UIIndex
{
	public Transform m_LockRoot;
	public Transform m_UnLockRoot;
    public UILabel m_LockCost;
	///<summary>
	/// 纹章图片
	/// </summary>
    public UISprite m_bossPic;
	///<summary>
	/// 名称
	/// </summary>
	public UILabel m_viewName;
	///<summary>
	/// 战力
	/// </summary>
    public UILabel m_force;
	///<summary>
	/// 稀有度
	/// </summary>
    public UILabel m_lblRank;
    /// <summary>
    /// 背景。
    /// 靠显示切换
    /// </summary>
    public Transform m_TransBKG;
	///<summary>
	/// 里层边框
	/// </summary>
	public UISprite m_bossBorder;
	///<summary>
	/// 等级文字
	/// </summary>
    public UILabel m_viewLevel;
	///<summary>
	/// 等级背景
	/// </summary>
    public UISprite m_S_foreBg;
	///<summary>
	/// 红点
	/// </summary>
    public UISprite m_redpoint;
	///<summary>
	/// 上阵状态文字
	/// </summary>
    public UILabel m_lblBattleActive;
	///<summary>
	/// 进化按钮
	/// </summary>
	public UIButton m_evolutionBtn;

	public BoxCollider m_evolutionBtnCollider;
	public BoxCollider m_dragonInfoCollider;

	///<summary>
	/// 系别
	/// </summary>
    public UISprite m_outer;

	/// <summary>
	/// Only SetInfo assigns this. Most readers below treat null as locked or absent.
	/// </summary>
	private DragonData dragonData;

	public UILabel m_lblEvolBtn;

    public UISprite m_starVis;
    public UIGridCenter m_gridCenter;
    private bool m_battleActive;

	///<summary>
	/// 法宝上阵需要关闭ScrollView
	/// </summary>
	public Action<bool> SetScrollViewActiveAction;

	public delegate void UnLockBtnOnClick(PetInfoElement petinfo);
    public UnLockBtnOnClick unLockBtnOnClick;

	public delegate void ActiveBattleOnClick(PetInfoElement petinfo);
    public ActiveBattleOnClick activeBattleOnClick;

    public delegate void ClickEvent(PetInfoElement petInfo);
    public ClickEvent onClickEvent;

	public delegate void EvolutionBtnOnClick(PetInfoElement petinfo);
	public EvolutionBtnOnClick evolutionBtnOnClick;

	/// <summary>
	/// True from a press until the drag starts, a drag movement happens or the press is released.
	/// PressWait loops while it holds.
	/// </summary>
	private bool pressing = false;

    public TweenScale m_viewTweenScale;
    private bool forward = true;

    private string curModleName = string.Empty;

	static private PetEquipSlot s_VirtualPetSlot;

	/// <summary>
	/// Lazily creates one shared GameObject and slot component. The list uses it as the drag source
	/// for every element.
	/// </summary>
	static public PetEquipSlot SVirtualPetSlot {
		get {
			if(s_VirtualPetSlot == null)
			{
				GameObject go = new GameObject("sVirtarlPetSlot");
				s_VirtualPetSlot = go.AddComponent<PetEquipSlot>();
			}
			return s_VirtualPetSlot;
		}
	}

	/// <summary>
	/// Destroys the PetEquipSlot component. Once Unity finishes the destroy, the static field
	/// compares equal to null, so the next SVirtualPetSlot access builds a new GameObject and
	/// component.
	/// </summary>
	static public void DestroyVirtualPetSlot()
	{
		if(s_VirtualPetSlot != null)
		{
			GameObject.Destroy(s_VirtualPetSlot);
		}
	}

	public DragonData PetData
	{
		get{return dragonData;}
	}
	
	/// <summary>
	/// Write-only: it stores the flag and shows or hides the battle label to match.
	/// </summary>
	public bool BattleActive
	{
		set
		{
			m_battleActive = value;
			m_lblBattleActive.enabled = value;
		}
	}

	public PetEquipItem PetEquipItem
	{
		get
		{
			if(this.PetData == null)
			{
				return null;
			}
			return this.PetData.PetEquipItem;
		}
	}
	
	protected override void Awake()
	{
        base.Awake();
		// Only the evolution button is wired to a listener in this method.
		GUIHelper.RegistButtonEvent(m_evolutionBtn.gameObject,new UIEventListener.VoidDelegate(EvolutionBtnEvent));
	}

	//此处设置的结果为ViewLock_1,ViewLock_2 ...
    public void SetUnlockBtnName()
    {
        m_LockRoot.name = "ViewLock_" + Index.ToString();
    }


    private void ClickActiveBattle()
    {
		// PetData must be set. A pet that is already in battle ignores the request.
		if(this.PetData.battleActive)
			return;

		if(this.activeBattleOnClick != null)
            this.activeBattleOnClick(this);
    }

    /// <summary>
    /// No data counts as locked, which blocks presses and blackens the visuals.
    /// </summary>
    private bool isLock
	{
		get
		{
			if(this.PetData != null)
			{
				return this.PetData.isLock;
			}
			return true;
		}
	}
    
    
	public bool GetLock()
	{
		return isLock;
	}

    /// <summary>
    /// Draws every part of the entry from the given data. This must run before any press, since the
    /// press, lock and cursor logic read the stored dragonData.
    /// </summary>
    public void SetInfo(DragonData petData)
    {
		dragonData = petData;
		if(petData.cfg != null)
		{
            m_viewName.text = petData.cfg.name;

			// Refreshes the evolution config on the shared data object from its group and current
			// evolution level before anything reads it.
			petData.evolutionCfg = PetConfigManager.Instance().getEvolutionConfig(petData.cfg.group_id,petData.EvolutionLevel);
			
			// The portrait is reassigned only when the config's body icon name differs from the
			// cached one. The head atlas and sprite are then applied and sized to native pixels.
			if(curModleName != petData.cfg.iconBodyName)
			{
				curModleName = petData.cfg.iconBodyName;
				m_bossPic.atlas = petData.iconHeadAtlas;
                m_bossPic.spriteName = petData.iconHeadName;
                m_bossPic.MakePixelPerfect();
			}
			int count = BagManager.Instance().getItemTotalNum((uint)this.PetData.cfg.item_type);
            m_LockCost.text = string.Format("{0}/{1}", count, petData.cfg.activate_cost_num);
			
			// Example: owning 3 of a cost of 10 gives a fill of 0.3. The division is done in
			// floating point, so a cost of 0 yields infinity or NaN rather than an exception.
			m_S_foreBg.fillAmount = (float)count / petData.cfg.activate_cost_num;
		}

        m_force.text = petData.force.ToString();
        if (isLock)
        {
            m_lblRank.text = string.Empty;
            m_viewLevel.text = string.Empty;
            m_bossBorder.enabled = false;

            // For a locked pet, the button label is picked from two string table entries,
            // depending on whether the pet can be activated.
            m_lblEvolBtn.text = petData.CanActive ? GUIHelper.ParseStringTable(1050171) : GUIHelper.ParseStringTable(1050624);
		}
		else
		{
            m_lblRank.text = petData.GetEvolutionStr();
            m_lblRank.color = petData.GetEvolotionColor;

            m_viewLevel.text = petData.GetLevelStr();

            m_bossBorder.enabled = true;
	
			// Unlocked entries get fixed collider placement for the info area and the evolution
			// button. Locked entries keep whatever colliders were last set.
			m_dragonInfoCollider.center = new Vector3(-86,0,-3);
			m_dragonInfoCollider.size = new Vector3(98,98,0);

			m_evolutionBtnCollider.center = new Vector3(0,37,-10);
			m_evolutionBtnCollider.size = new Vector3(170,100,0);
			
			m_lblEvolBtn.text =  GUIHelper.ParseStringTable(1050625);//升级幻化
		}



        LockState(petData.isLock);
        // The red point shows when the pet can be activated or evolved.
        m_redpoint.enabled = petData.CanActive || petData.CanEvolution;
        this.BattleActive = petData.battleActive;

        UISprite[] sps = m_TransBKG.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < sps.Length; i++)
        {
            // Locked pets are drawn as black silhouettes across the background, portrait, outer
            // ring and stars. Unlocked pets use white, which leaves them untinted.
            sps[i].color = isLock?Color.black:Color.white;
        }
        m_bossPic.color = isLock ? Color.black : Color.white;
        m_bossBorder.color = petData.GetEvolotionColor;
        m_outer.color = isLock ? Color.black : Color.white;

        if (petData.cfg != null)
        {
            m_starVis.spriteName = petData.cfg.star.ToString();
            m_starVis.MakePixelPerfect();
            // MakePixelPerfect restores native size, then both sides are scaled to 70% and
            // truncated. For example, 50×30 becomes 35×21.
            m_starVis.width = (int)(m_starVis.width*0.7);
            m_starVis.height = (int)(m_starVis.height*0.7);
        }
        m_starVis.color = isLock ? Color.black : Color.white;
    }

    /// <summary>
    /// Splits titles and values into two newline-separated columns: even indices go to column one
    /// and odd indices to column two. Example: four titles give "T0\nT2" and "T1\nT3".
    /// propertyValues must be at least as long as propertyTitles.
    /// </summary>
    private void RefreshProperty(DragonData petData)
    {
        #region 具体属性

        string sum1Name = string.Empty;
        string sum2Name = string.Empty;

        string sum1Val = string.Empty;
        string sum2Val = string.Empty;

        for (int i = 0, max = petData.propertyTitles.Length; i < max; i++)
        {
            // 偶数
            // col1
            if (i % 2 == 0)
            {
                if (i != 0)
                {
                    sum1Name += "\n";
                    sum1Val += "\n";
                }
                sum1Name += petData.propertyTitles[i];
                sum1Val += petData.propertyValues[i];
            }
            else
            {
                if (i != 1)
                {
                    sum2Name += "\n";
                    sum2Val += "\n";
                }
                sum2Name += petData.propertyTitles[i];
                sum2Val += petData.propertyValues[i];
            }
        }
        #endregion
    }

    public void LockState(bool isLock)
    {
        // The lock root and unlock root are shown exclusively, keyed on the argument rather than
        // on the stored data.
        GUIHelper.ShowActive(m_LockRoot, isLock);
        GUIHelper.ShowActive(m_UnLockRoot.transform,!isLock);
    }

	private void UnlockEvent(GameObject go)
	{
		if(this.unLockBtnOnClick != null)
		{
			this.unLockBtnOnClick(this);
		}
	}

	private void EvolutionBtnEvent(GameObject go)
	{
		if(this.evolutionBtnOnClick != null)
		{
			this.evolutionBtnOnClick(this);
		}
	}

    // 提示兼引导
    public void RefreshOwnSoul(int[] counts)
    {
        // 无Data
        if (dragonData == null)
        {
            return;
        }
		
        // 已解锁
        if (dragonData.isLock == false)
        {
            return;
        }

        // Looks for the index in counts that equals the config's activation item; -1 means none
        // was found. It stops early when there is no data or the pet is already unlocked.
        int currentMaxSoul = -1;

        for (int i = 0,max=counts.Length; i < max; i++)
        {
            if (dragonData.cfg != null && i == (int)dragonData.cfg.activate_item)
            {
                currentMaxSoul = i;
                break;
            }
        }
    }

    public void RefreshForce()
    {
        if(dragonData != null)
            m_force.text = dragonData.force.ToString();
    }

    private void PlayTurnAnim()
    {
        if (forward)
        {
            m_viewTweenScale.delay = 0.0f;
            m_viewTweenScale.PlayForward();
        }
        else
        {
            m_viewTweenScale.delay = 0.3f;
            m_viewTweenScale.PlayReverse();
        }

        // Flips the direction after each call. Since forward starts true, calls alternate between
        // forward with no delay and reverse after 0.3 s.
        forward = !forward;
    }

    private void OnClick()
    {
        if (onClickEvent != null)
            onClickEvent(this);

        GUISFXHelper.PlaySFX(E_SfxType.Button_Common);
    }

    private void OnDrag(Vector2 delta)
    {
        // Any drag movement clears a pending press, which ends the PressWait loop.
        if (pressing)
            pressing = false;
    }

	IEnumerator PressWait()
	{
		// time starts at 0, so the first pass already starts the drag, and StartCoroutine runs
		// that pass at once.
		float time = 0;
		while(pressing)
		{
			if(time >= 0)
			{
				// Publishes this pet as the shared drag item and loads it into the virtual slot.
				// It makes that slot the last slot so equipment slots treat it as the source. It
				// also asks the owner to disable scrolling.
				GUIDragSlotBase.s_DragItem = this.PetEquipItem;
				SVirtualPetSlot.m_item = this.PetEquipItem;
				PetEquipSlot.SetSLastSlot(SVirtualPetSlot);
				this.SetScrollViewActive(false);
				UpdateCursor();
				pressing = false;
			}
			else
			{
				time += Time.deltaTime;
			}
			yield return null;
		}
		yield return null;
	}

    /// <summary>
    /// Pets that are in battle or locked cannot be picked up and return false. A drag starts only
    /// when no other drag is active and the pet has an equip item.
    /// </summary>
    private bool OnPress(bool isPress)
    {
		if(dragonData != null && dragonData.battleActive)
		{
			return false;
		}
		if(isLock)
		{
			return false;
		}
        if (isPress && GUIDragSlotBase.s_DragItem == null && this.PetEquipItem != null)
        {
			pressing = true;
			StartCoroutine(PressWait());
        }

        // Release always clears the shared drag item and the cursor and turns scrolling back on.
        // The last slot is cleared 0.1 s later, so a drop handled within that window can still
        // read it.
        if (!isPress)
        {
			pressing = false;
            GUIDragSlotBase.s_DragItem = null;
            UpdateCursor();
			this.SetScrollViewActive(true);

			StartCoroutine(DelayClearSLastSlot());
        }
		return true;
    }

	IEnumerator DelayClearSLastSlot()
	{
		yield return new WaitForSeconds(0.1f);
		PetEquipSlot.SetSLastSlot(null);
	}

    /// <summary>
    /// dragonData must be set whenever a drag item exists. The cursor tint comes from the pet's
    /// evolution color.
    /// </summary>
    private void UpdateCursor()
    {
        if (GUIDragSlotBase.s_DragItem != null && this.dragonData.cfg != null)
        {
            UICursor.Set(GUIDragSlotBase.s_DragItem.IconAtlas, GUIDragSlotBase.s_DragItem.IconName, this.dragonData.GetEvolotionColor, UICursor.E_Type.PetIcon);
        }
        else
        {
            UICursor.Clear();
        }
    }

	private void SetScrollViewActive(bool _active)
	{
		// Without a subscriber, this does nothing.
		if(SetScrollViewActiveAction != null)
		{
			SetScrollViewActiveAction(_active);
		}
	}
}
