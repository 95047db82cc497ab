/*
 * Drives the bag menu: the normal, gem and pet-chip bags, the equipment slots, an item info panel
 * with sell and decompose modes, and side panels for wings, guardians, artifact and role title.
 * Data comes in mostly through GUIGlobalEvent callbacks subscribed in RegistEvents, and user
 * actions go out as GUIGlobalEventHandler requests. The first job-and-level event builds the
 * storage and equipment handlers and requests the normal bag; later events fill slots by index.
 * The gem and pet-chip bags are requested only when their tab is first opened. Tab, mode, shown
 * item, request flags and lazily created panels live in fields that DestroyUIData resets on close,
 * and Battle mode turns the same menu into a modal sell-only bag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class BagUI : UILogicBase<BagUI> {
	/// <summary>
	/// Components of the menu prefab, fetched in InitMenuProc; nearly every method reads widgets
	/// through it, so it must be set before InitUIData runs.
	/// </summary>
	public BagUIAccessor m_accessor;
    protected override GUIMenuConfig.E_UINameType MyMenuType
	{
		get { return GUIMenuConfig.E_UINameType.MenuBag; }
	}
    /// <summary>
    /// NeedModal is false in Normal mode and true in Battle mode.
    /// </summary>
    protected override bool NeedModal
    {
        get 
        { 
            if (m_type==E_type.Normal)
                return false;
            return true;
        }
    }

    /// <summary>
    /// Order matters here: the base call prepares uiCtrlObj, the accessor is read from it, and only
    /// then can InitUIData touch the widgets. The title handler added here is not part of
    /// RegistEvents, and DestroyMenuProc removes it.
    /// </summary>
    protected override void InitMenuProc()
	{
		base.InitMenuProc();
		if (uiCtrlObj != null)
			m_accessor = uiCtrlObj.GetComponent<BagUIAccessor>();
        InitUIData();
        GUIGlobalEvent.Instance().OnRoleTitleIdChangeDelegate += SetTitle;
    }
	/// <summary>
	/// Tears down in reverse: handlers and cached state are cleared, which also removes the
	/// GUIGlobalEvent callbacks, and the model cameras are destroyed before the base class runs its
	/// own teardown.
	/// </summary>
	protected override void DestroyMenuProc()
	{
		DestroyUIData();
        UIModleRoot.Ins.DestroyAllCameraCtrs();
		base.DestroyMenuProc();
        GUIGlobalEvent.Instance().OnRoleTitleIdChangeDelegate -= SetTitle;

	}

    /// <summary>
    /// Number of visible cells given to the gem cycle scroll; gem slots are recycled rather than
    /// made one per item.
    /// </summary>
    private const int SHOWCOUNT = 28;
    /// <summary>
    /// Count of full rows of lock placeholders shown after the unlocked normal slots, on top of one
    /// partial or full last row; see CheckAndCreateNormalLockCells.
    /// </summary>
    private const int lockNomalCellRow = 3;
    private const int BAGWIDTH = 4;


    /// <summary>
    /// The storage handlers stay null until the first job-and-level event, so code that can run
    /// earlier, such as GetEquipByUID, checks for null.
    /// </summary>
    private GUIStorageHandler m_normalBag = null;
    public GUIStorageHandler NormalBag
    {
        get { return m_normalBag; }
    }
    private GUIStorageHandler m_GemBag = null;
    private GUIStorageHandler m_PetChipBag = null;
    /// <summary>
    /// Full item array of the gem bag as last delivered; UpdateGemItem fills recycled cells from it
    /// by index and AddItemToGemBag keeps it current.
    /// </summary>
    private UIItem[] m_uiCacheGems = null;
	
	
	
    /// <summary>
    /// Per-bag request flags indexed Normal 0, Gem 1, PetChip 2. Index 0 is set once the handlers
    /// are built and the normal bag requested, 1 and 2 when their tabs are first opened.
    /// DestroyUIData sets all three back to false so the next open asks again.
    /// </summary>
    private bool[] InitBag = new bool[3];
	
    /// <summary>
    /// True while the right side's slide animation runs; it blocks operation changes and the
    /// equipment press hint until ChangeItemAnim ends.
    /// </summary>
    private bool ShowHintIsPlaying = false;
    /// <summary>
    /// Remembers the invalid flag from the last RefreshDevilLeftTime so that opening the guardian
    /// panel can redraw the expired text.
    /// </summary>
    private bool showInvalidGuardian = false;
    /// <summary>
    /// Bag tabs; Size only counts the real entries.
    /// </summary>
    public enum E_Tag
    {
        Normal,
        Gem,
        PetChip,
        Size
    }
    private E_Tag m_tagType = E_Tag.Normal;
    public E_Tag GetTagType()
    {
        return m_tagType;
    }


    /// <summary>
    /// Right-side mode. ResumeLastRightTag uses its int value as the right tag index, so the order
    /// INFO, SELL, DESCOMPOSE has to match the tag order.
    /// </summary>
    public enum E_OperationType
    {
        INFO,
        SELL,
        DESCOMPOSE
    }
    private E_OperationType m_operationType = E_OperationType.INFO;
    public E_OperationType CurOperationType { get { return m_operationType; } }

    /// <summary>
    /// Index of the bag slot whose prop was just used, or -1; AddItemToNormalBag plays a sound on
    /// the next normal bag update and resets it.
    /// </summary>
    private int usePropsCache = -1;
    /// <summary>
    /// Cleared when the first item is shown so later changes use the slide animation;
    /// UnregisetEvents sets it back.
    /// </summary>
    private bool isFirstOpenMenu = true;
    /// <summary>
    /// Both stay -1 until the job-and-level event delivers them; the handlers are built with the
    /// values of that first event.
    /// </summary>
    private int m_jobID = -1;
    private int m_level = -1;

    public enum E_type
    {
        Normal,
        Battle
    }
    public E_type GetBagUIType()
    {
        return m_type;
    }

    /// <summary>
    /// Set by SetBagUIType or MarkBagUIType; Battle mode changes render queues, hides equipment and
    /// lock cells and forces SELL.
    /// </summary>
    private E_type m_type=E_type.Normal;
    private GUIEquipmentHandler m_equipmentHandler = null;
    public GUIEquipmentHandler EquipmentField { get { return m_equipmentHandler; } }

    /// <summary>
    /// The lock placeholders after the unlocked normal slots: the prefab's add-bag item plus its
    /// clones. Index holds the slot position each stands for and labels[0] its cost.
    /// </summary>
    private List<UIVisitor> m_lockShowNormalCells = new List<UIVisitor>();
    
    private ItemInfo _itemInfo;
	
    /// <summary>
    /// Name prefix for unlocked normal slots (see AddBagItemSlot) and the indexStr given to lock
    /// placeholders.
    /// </summary>
    private string UnlockNorCellStrIndex = "norbag_";
    private string lockNorCellStrIndex = "z_AddBagItem";
	
    /// <summary>
    /// Reading this goes through the mItemInfo getter, so the first read creates the info panel;
    /// ItemClickEvent relies on that before SetShowInfo uses _itemInfo directly.
    /// </summary>
    private UIItem m_curShowItem { get { if (mItemInfo != null) return mItemInfo.m_curShowItem; return null; } }
    /// <summary>
    /// Loaded on first read: the prefab is instantiated under m_itemInfoRoot at a fixed local
    /// offset and set to the Bag type. DestroyUIData sets it to null through the setter so the next
    /// open builds a new one.
    /// </summary>
    public ItemInfo mItemInfo
    {
        get
        {
            if (_itemInfo == null)
            {
                GameObject itemInfoObj = GUIHelper.LoadMenuPrefab("ItemInfoPrab");
                GameObject go = (GameObject)GameObject.Instantiate(itemInfoObj.gameObject);
                if (go != null)
                {
                    Transform goTran = go.transform;
                    goTran.parent = m_accessor.m_itemInfoRoot;
                    goTran.localPosition = new Vector3(-2f, 17f, 0);
                    goTran.localRotation = Quaternion.identity;
                    goTran.localScale = Vector3.one;
                    _itemInfo = go.GetComponent<ItemInfo>();
                    _itemInfo.SetType(ItemInfo.Type.Bag);
                }
            }
            return _itemInfo;
        }
        set
        {
            _itemInfo = value;
        }
    }


    private Transform m_Highlight;
    /// <summary>
    /// failQuickOpen marks that the guardian panel was opened by the level-failure shortcut;
    /// useProps marks a pending prop use, so the next emptied normal slot reselects the first item;
    /// initGemBag marks that the gem cycle scroll was set up.
    /// </summary>
    private bool failQuickOpen;
    private bool useProps;
    private bool initGemBag=false;
    /// <summary>
    /// Lazily loads the slot highlight under the accessor and hides it; ShowHighlight later
    /// reparents it onto the chosen slot. Update reads it on every shown frame, so it is loaded on
    /// the first such frame at the latest.
    /// </summary>
    private Transform mHightlight
    {
        get
        {
            if (m_Highlight == null)
            {
                var go = GUIHelper.LoadMenuComponent("BagSlotHighlight", m_accessor.transform, gameObject);
                if (go != null)
                {
                    m_Highlight = go.transform;
                    GUIHelper.ShowActive(m_Highlight,false);
                }
            }
            return m_Highlight;
        }
    }
    /// <summary>
    /// While a slot is being dragged the highlight is hidden, except on the gem tab.
    /// </summary>
    public void DragingHideHighlight()
    {
        if (mHightlight != null && GUIDragSlotBase.s_DragItem != null && m_tagType != E_Tag.Gem)
        {
            HideHighlight();
        }
    }


    private void HideHighlight()
    {
        GUIHelper.ShowActive(mHightlight, false);
    }
    /// <summary>
    /// Highlights the slot that holds the item, only in INFO mode and once both the equipment
    /// handler and the normal bag exist; otherwise it is hidden. The slot is found from the item's
    /// region and config type, and the sprite is resized to fit it.
    /// </summary>
    public void ShowHighlight(UIItem _item)
    {
        Logger.Log("ShowHighlight : " + (_item != null && _item.Cfg != null ? _item.Cfg.name : "null"));
        if (_item != null && m_equipmentHandler != null && m_normalBag != null && m_operationType == E_OperationType.INFO)
        {
            // Turning it on, off and on again sends the object through disable and enable once
            // more even when it was already active.
            GUIHelper.ShowActive(mHightlight, true);
            GUIHelper.ShowActive(mHightlight, false);
            GUIHelper.ShowActive(mHightlight, true);
            Transform slot = null;
            // Default 110x110; equipment slots use 80x80 for E_ITEM_TYPE.SHUXING and 110x170 for
            // E_ITEM_TYPE.ZHUANGBEI with sub type XIANGLIANG.
            Vector2 size = new Vector2(110f, 110f);
            // Equipment items use Index as their E_UI_ITEMS_EQUIP position; a missing slot returns
            // with the highlight already turned on above.
            if (_item.itemRegion == E_ITEMOP_REGION_CSharp.EQUIP)
            {
                var eSlot = m_equipmentHandler.GetEquipmentSlot((E_UI_ITEMS_EQUIP)_item.Index);
                if (eSlot == null)
                    return;
                slot = eSlot.transform;
                if (_item.Cfg.type == (uint)ItemConfigManager.E_ITEM_TYPE.SHUXING)
                {
                    size = new Vector2(80f, 80f);
                }
                else if (_item.Cfg.type == (uint)ItemConfigManager.E_ITEM_TYPE.ZHUANGBEI && _item.Cfg.sub_type == (uint)ItemConfigManager.E_ITEM_SUBTYPE.XIANGLIANG)
                {
                    size = new Vector2(110f, 170f);
                }
            }
            else if (_item.itemRegion == E_ITEMOP_REGION_CSharp.BAG)
            {
                // Bag items pick the bag by type: NONE hides the highlight, BEAD uses the gem bag,
                // MISSION returns without moving it, sub type PETCHIP uses the pet chip bag and
                // anything else the normal bag.
                if (_item.Cfg.type == (uint)ItemConfigManager.E_ITEM_TYPE.NONE)
                {
                    if (mHightlight != null)
                        HideHighlight();
                    return;
                }
                else if (_item.Cfg.type == (uint)ItemConfigManager.E_ITEM_TYPE.BEAD)
                {
                    var gSlot = m_GemBag.GetSlot(_item.Index);
                    if (gSlot == null) return;
                    slot = gSlot.transform;
                }
                else if (_item.Cfg.type == (uint)ItemConfigManager.E_ITEM_TYPE.MISSION)
                {
                    return;
                }
                else if (_item.Cfg.sub_type == (uint)ItemConfigManager.E_ITEM_SUBTYPE.PETCHIP)
                {
                    var pcSlot = m_PetChipBag.GetSlot(_item.Index);
                    if (pcSlot == null) return;
                    slot = pcSlot.transform;
                }
                else
                {
                    var bSlot = m_normalBag.GetSlot(_item.Index);
                    if (bSlot == null) return;
                    slot = bSlot.transform;
                }
            }
            // Parenting to the slot and zeroing the local transform centers the highlight on it
            // and keeps it there as the slot moves.
            if (slot != null)
            {
                mHightlight.parent = slot;
                mHightlight.localPosition = Vector3.zero;
                mHightlight.localRotation = Quaternion.identity;
                mHightlight.localScale = Vector3.one;
                var uiSprite = mHightlight.GetComponent<UISprite>();
                if (uiSprite != null)
                {
                    uiSprite.width = (int)size.x;
                    uiSprite.height = (int)size.y;
                }
            }
        }
        else
        {
            if (mHightlight != null)
                HideHighlight();
        }
    }

    /// <summary>
    /// Re-highlights the shown item after a 0.1 s delay, through a coroutine on this component.
    /// </summary>
    public void DelaySetHighlight()
    {
        StartCoroutine(DelayShowHighlight());
    }

    private IEnumerator DelayShowHighlight()
    {
        yield return new WaitForSeconds(0.1f);
        // Skipped on the gem tab, where UpdateGemItem handles the highlight as cells recycle.
        if (m_curShowItem != null && m_tagType != E_Tag.Gem)
        {
            ShowHighlight(m_curShowItem);
        }
    }
    /// <summary>
    /// Redraws the info panel only in INFO mode and only for types strictly between NONE and BEAD,
    /// the range UseBtnOnClick equips. An open wing menu is closed as well.
    /// </summary>
    public void RefreshCurShowItem()
    {
        if (m_operationType == E_OperationType.INFO && m_curShowItem != null && m_curShowItem.Cfg.type < (uint)(ItemConfigManager.E_ITEM_TYPE.BEAD) && m_curShowItem.Cfg.type > (uint)(ItemConfigManager.E_ITEM_TYPE.NONE))
        {
            mItemInfo.RefreshShowItemInfo();
        }
        if(wingMenuOpened)
            HandleCloseWingMenu();
    }

    /// <summary>
    /// Opens the gem tab 0.1 s later through GemTagOnTagClick, which requests the gem bag first if
    /// needed.
    /// </summary>
    public void OpenGemMenu()
    {
        StartCoroutine(DelayOpenGemMenu());
    }

    private IEnumerator DelayOpenGemMenu()
    {
        yield return new WaitForSeconds(0.1f);
        GemTagOnTagClick();
    }

    /// <summary>
    /// Runs once per open from InitMenuProc. The tag groups report to this object, the right side's
    /// tween positions are captured and events are registered before the level-failure shortcut is
    /// handled.
    /// </summary>
    private void InitUIData()
    {
        ComponentSingleton<GetItemUI>.Ins.IsSkipQueue = false;
        m_accessor.m_tags.m_receiver = gameObject;
        m_accessor.m_rightTags.m_receiver = gameObject;
        // The normal bag is the tab shown first; OpenTagMenu compares against this to know which
        // tab to hide.
        m_lastTag = m_accessor.m_NormalBagTrans;
        InitRightPoses();
        InitRightEquipPressEvent();
        if (MyPlayerInfo.Instance().wingData != null&&MyPlayerInfo.Instance().wingData.refWingData!=null)
        {
            SetActiveWingIcon(MyPlayerInfo.Instance().wingData.refWingData.isActivate);
        }   

        m_accessor.m_bagTableEx.MoveItemPrototype(m_accessor.transform);

        // Puts the guardian time label in its zero state until real data arrives.
        RefreshDevilLeftTime(0);
        RegistEvents();
        // LevelFailureQuickMark 8 opens the guardian panel and 2 the wing menu; any nonzero mark
        // is then reset to 0 so the shortcut fires once per open.
        if (MenuPlatform.Ins.LevelFailureQuickMark == 8)
        {
            Logger.Log(@"*/*/*/*/*/*F_GUARDIAN/*/*/*/*/*");
            PetBtnOnClick();
            failQuickOpen = true;
        }
        else if (MenuPlatform.Ins.LevelFailureQuickMark == 2)
        {
            Logger.Log(@"*/*/*/*/*/*F_WING/*/*/*/*/*");
            WingBtnOnClick();
        }
        if(MenuPlatform.Ins.LevelFailureQuickMark != 0)
            MenuPlatform.Ins.LevelFailureQuickMark = 0;
        ComponentSingleton<CommonUI>.Ins.ChangeHelpButtonType(HelpUI.HelpMenuType.Equip);
        SetTitle();
    }

    public void RegistEvents()
    {
        // lv is the player level needed for the artifact function. Below it the button is disabled
        // and the label shows the level text; at or above it the sprite shows the artifact ID, and
        // the level text stays only when there is no artifact or its ID is 0 or less.
        uint lv = WorldParConfigManager.Instance().getParConfig((uint)E_WORLD_PAR.FUNCTION_SPIRIT).parValue;
        UIButton btn = m_accessor.m_ArtifactSprite.transform.parent.GetComponent<UIButton>();
        // Keeps the z component of the button's press scales at 1 while x and y stay as they were.
        btn.beginScale = new Vector3(btn.beginScale.x, btn.beginScale.y, 1);
        btn.endScale = new Vector3(btn.endScale.x, btn.endScale.y, 1);
        m_accessor.m_artifactlabel.text = string.Empty;
            if (lv <= MyPlayerInfo.Instance().Level)
            {
                if (MyPlayerInfo.Instance().m_CurArtifact != null)
                {
                    m_accessor.m_ArtifactSprite.spriteName = MyPlayerInfo.Instance().m_CurArtifact.artifactID.ToString();
                    if (MyPlayerInfo.Instance().m_CurArtifact.artifactID <= 0)
                        m_accessor.m_artifactlabel.text = string.Format(GUIHelper.ParseStringTable(1050235), lv);
                }
                else
                {
                    m_accessor.m_ArtifactSprite.spriteName = string.Empty;
                    m_accessor.m_artifactlabel.text = string.Format(GUIHelper.ParseStringTable(1050235), lv);
                }
                if(btn!=null)
                    GUIHelper.SetButtonActive(true, btn);
            }
            else
            {
                if(btn!=null){
                    m_accessor.m_ArtifactSprite.spriteName = string.Empty;
                    GUIHelper.SetButtonActive(false, btn);
                }
                m_accessor.m_artifactlabel.text = string.Format(GUIHelper.ParseStringTable(1050235), lv);
            }

        // Each handler added here has a matching removal in UnregisetEvents; a new subscription
        // needs both, or the same handler is added again on every open.
        GUIGlobalEvent.Instance().OnSetBagSize += SetBagSize;
        GUIGlobalEvent.Instance().OnInitNormalBagItems += InitNormalBagItems;
        GUIGlobalEvent.Instance().OnInitGemBagItems += InitGemBagItems;
        GUIGlobalEvent.Instance().OnInitMissionBagItems += InitMissionItems;
        GUIGlobalEvent.Instance().OnInitPetChipBagItems += InitPetChipItems;
        GUIGlobalEvent.Instance().OnAddNormalBagCell += AddNormalBagCell;
        GUIGlobalEvent.Instance().OnAddItemToBag += AddItemToBag;
        GUIGlobalEvent.Instance().OnRefreshDecomposeCount += RefreshDecomposeCounts;
        GUIGlobalEvent.Instance().OnRefreshEquipmentToSlot += EquipEuipmentToSlot;
        GUIGlobalEvent.Instance().OnInitEquipmentsToSlot += InitEquipmentToSlot;
        GUIGlobalEvent.Instance().OnDecomposedCallback += RefreshDecomposedData;
        GUIGlobalEvent.Instance().OnSetBagUIType += SetBagUIType;
        // This one builds the handlers on its first call, see BagUI_OnSetPlayerJobIDAndLevel.
        GUIGlobalEvent.Instance().OnSetPlayerJobIDAndLevel += BagUI_OnSetPlayerJobIDAndLevel;
        GUIGlobalEvent.Instance().OnRefreshAddBagCellCost += RefreshAddBagCellCost;
        GUIGlobalEvent.Instance().OnRefreshActivedWingInfo += RefreshWingInfo;
        GUIGlobalEvent.Instance().OnRefreshWingProperty += RefreshWingProperty;
        GUIGlobalEvent.Instance().OnRefreshWingUpgradeInfo += RefreshWingUpgradeinfo;
        GUIGlobalEvent.Instance().OnRefreshDisactiveWingInfo += RefreshWingActiveInfo;
        GUIGlobalEvent.Instance().OnRefreshWingBtnInfo += RefreshWingBtnInfo;
        GUIGlobalEvent.Instance().OnAddWingDisplayModle += AddWingDisplay;
        GUIGlobalEvent.Instance().OnWingAutoUpgrade += HandleOnWingAutoUpgrade;
        GUIGlobalEvent.Instance().OnRefreshGuardianInfo += RefreshDevilAngleState;
        GUIGlobalEvent.Instance().OnRefreshGuardianLeftime += RefreshDevilLeftTime;
        GUIGlobalEvent.Instance().OnRefreshGuardianMenuInfo += RefreshGuardianMenuInfo;
        GUIGlobalEvent.Instance().OnSetGuardianBtnInfo += SetDevilAngleInfos;
        GUIGlobalEvent.Instance().OnRefreshGuardianAutoResume += RefreshGuardianAutoResume;
        GUIGlobalEvent.Instance().OnRefreshActionPoint += HandleRefreshActionPoint;
        GUIGlobalEvent.Instance().OnRefreshCoin += HandleOnRefreshCoin;
        GUIGlobalEvent.Instance().OnRefreshRedCrystal += HandleOnRefreshRedCrystal;
        GUIGlobalEvent.Instance().OnRefreshBlueCrystal += HandleOnRefreshBlueCrystal;
        GUIGlobalEvent.Instance().OnRefreshDust += HandleOnRefreshDust;
        GUIGlobalEvent.Instance().OnFightEvaluationOpenSystem += BagUI_OnFightEvaluationOpenSystem;
		
	}

    /// <summary>
    /// Sets the mode without the render queue and layout changes SetBagUIType applies.
    /// </summary>
    public void MarkBagUIType(E_type type)
    {
        m_type = type;
    }

    /// <summary>
    /// Only the first call after an open builds the storage and equipment handlers, hooks their
    /// scroll-view toggles, wires the equipment slots and requests the normal bag. Later calls only
    /// update m_jobID and m_level; the handlers keep the values they were built with.
    /// </summary>
    private void BagUI_OnSetPlayerJobIDAndLevel(int jobID, int level)
    {
        m_jobID = jobID;
        m_level = level;
        if (!InitBag[0])
        {
            m_normalBag = new GUIStorageHandler(m_jobID, m_level);
            m_GemBag = new GUIStorageHandler(m_jobID, m_level);
            m_PetChipBag = new GUIStorageHandler(m_jobID, m_level);
            m_equipmentHandler = new GUIEquipmentHandler(m_jobID, m_level);
            m_normalBag.OnSetScrollViewActive += SetNormalBagScrollViewActive;
            m_GemBag.OnSetScrollViewActive += SetGemBagScrollViewActive;
            m_PetChipBag.OnSetScrollViewActive += SetPetChipScrollViewActive;
            InitEquipment();
            InitBag[0] = true;
            // The normal bag is requested after the handlers exist, so SetBagSize and
            // InitNormalBagItems have somewhere to write.
            GUIGlobalEventHandler.Instance().RequestBag(BagUI.E_Tag.Normal);
        }

    }

    /// <summary>
    /// Normal mode shows the equipment and enables the gem and pet chip tags. Battle mode sets the
    /// render queues (main panel from 3020, bag panel from 3030), hides equipment and cleanup,
    /// destroys the add-bag item, enables the gem tag only after the level-failure shortcut,
    /// disables the pet chip tag and forces the Normal tab in SELL mode.
    /// </summary>
    private void SetBagUIType(E_type type)
    {
        m_type = type;
        if (type == E_type.Normal)
        {
            m_accessor.GetComponent<UIPanel>().renderQueue = UIPanel.RenderQueue.StartAt;
            m_accessor.m_BagPanel.renderQueue = UIPanel.RenderQueue.StartAt;
            m_accessor.m_BagPanel.startingRenderQueue = 3026;
            GUIHelper.ShowActive(m_accessor.m_Equip,true);
            SetBattleBagTransform(false);
            GUIHelper.SetButtonActive(true, new UISprite[] { m_accessor.m_gemBagTag.m_backGround, m_accessor.m_gemBagTag.m_icon }, null, m_accessor.m_gemBagTag.GetComponent<Collider>());
            GUIHelper.SetButtonActive(true, new UISprite[] { m_accessor.m_petChipTag.m_backGround, m_accessor.m_petChipTag.m_icon }, null, m_accessor.m_petChipTag.GetComponent<Collider>());
            
        }
        else if(type == E_type.Battle)
        {
            var p = m_accessor.transform.GetComponent<UIPanel>();
            if (p != null)
            {
                p.renderQueue = UIPanel.RenderQueue.StartAt;
                p.startingRenderQueue = 3020;
            }
            m_accessor.m_BagPanel.renderQueue = UIPanel.RenderQueue.StartAt;
            m_accessor.m_BagPanel.startingRenderQueue = 3030;
            GUIHelper.ShowActive(m_accessor.m_Equip,false);
            GUIHelper.ShowActive(m_accessor.m_cleanBagBtn,false);
            // With the add-bag item gone, AddLockShowElement can only clone from
            // m_lockShowNormalCells; CheckAndCreateNormalLockCells returns early in Battle mode.
            GameObject.Destroy(m_accessor.m_zAddbagItem.gameObject);
            SetBattleBagTransform(true);
            GUIHelper.SetButtonActive(failQuickOpen,m_accessor.m_gemBagTag.GetComponent<UIButton>());
            GUIHelper.SetButtonActive(false, new UISprite[] { m_accessor.m_petChipTag.m_backGround, m_accessor.m_petChipTag.m_icon }, null, m_accessor.m_petChipTag.GetComponent<Collider>());
            m_tagType = E_Tag.Normal;
            m_operationType = E_OperationType.SELL;
            GUIHelper.CreateBlackBG(m_accessor.m_middleMoveRoot.transform);
        }
    }

    /// <summary>
    /// Battle-mode item press: adds a UIPanel at depth 3 to the item show root and lets the normal
    /// bag register its press events on it.
    /// </summary>
    private void RegistBattleBagItemPressEvent()
    {
        if (m_normalBag != null)
        {
            UIPanel up = m_accessor.m_itemShowRoot.gameObject.AddComponent<UIPanel>();
            up.depth = 3;
            m_normalBag.RegistPressEvent(m_accessor.m_itemShowRoot);
        }
    }

    /// <summary>
    /// Moves the upper root into the battle bag root at a fixed offset and shortens its background
    /// to a height of 449; the right side is hidden while the battle layout shows. Passing false
    /// does not move the upper root back.
    /// </summary>
    private void SetBattleBagTransform(bool show)
    {
        GUIHelper.ShowActive(m_accessor.m_BattleBagRoot, show);
        if (show)
        {
            var ut = m_accessor.m_UpRoot.transform;
            ut.parent = m_accessor.m_BattleBagRoot;
            ut.localPosition = new Vector3(783f, -51f, 0f);
            ut.localScale = Vector3.one;
            ut.localRotation = Quaternion.identity;
            var bkg = ut.FindChild("BKG");
            if (bkg != null)
            {
                UISprite sp = bkg.GetComponent<UISprite>();
                if (sp != null)
                {
                    sp.height = 449;
                }
            }
        }
        GUIHelper.ShowActive(m_accessor.m_Right, !show);
    }
    /// <summary>
    /// Clears what a fresh open must rebuild: handlers unhook their scroll callbacks and clear, tab
    /// and mode go back to Normal and INFO, lazily created panels are dropped, request flags reset
    /// and GUIGlobalEvent callbacks removed.
    /// </summary>
    private void DestroyUIData()
	{
		if (m_normalBag!=null){
			m_normalBag.OnSetScrollViewActive -= SetNormalBagScrollViewActive;
			m_normalBag.Clear();
		}
		if (m_GemBag !=null)
		{
			m_GemBag.OnSetScrollViewActive -= SetGemBagScrollViewActive;
			m_GemBag.Clear();
		}
		if (m_PetChipBag !=null)
		{
			m_PetChipBag.OnSetScrollViewActive -= SetPetChipScrollViewActive;
			m_PetChipBag.Clear();
		}
        if (m_equipmentHandler != null)
        {
            m_equipmentHandler.Clear();
        }
        _itemInfo = null;
        m_operationType = E_OperationType.INFO;
        m_tagType = E_Tag.Normal;
        wingAccessor = null;
        GuardianIsShow = false;
		InitBag[0] = false;
		InitBag[1] = false;
		InitBag[2] = false;
        m_uiCacheGems = null;
        ShowHintIsPlaying = false;
        m_lockShowNormalCells.Clear();
        cacheShowItem = null;
        rightTagIsShow = true;
        UnregisetEvents();
        curWingCfg = null;
        // Goes through the mItemInfo setter, same as setting _itemInfo to null above.
        mItemInfo = null;
        failQuickOpen = false;
        initGemBag = false;
	}
    /// <summary>
    /// Mirror of the subscriptions in RegistEvents; also resets isFirstOpenMenu so the first item
    /// shown after the next open appears without animation.
    /// </summary>
    public void UnregisetEvents()
    {
        isFirstOpenMenu = true;
        GUIGlobalEvent.Instance().OnSetBagSize -= SetBagSize;
        GUIGlobalEvent.Instance().OnInitNormalBagItems -= InitNormalBagItems;
        GUIGlobalEvent.Instance().OnInitGemBagItems -= InitGemBagItems;
        GUIGlobalEvent.Instance().OnInitMissionBagItems -= InitMissionItems;
        GUIGlobalEvent.Instance().OnInitPetChipBagItems -= InitPetChipItems;
        GUIGlobalEvent.Instance().OnAddNormalBagCell -= AddNormalBagCell;
        GUIGlobalEvent.Instance().OnAddItemToBag -= AddItemToBag;
        GUIGlobalEvent.Instance().OnRefreshDecomposeCount -= RefreshDecomposeCounts;
        GUIGlobalEvent.Instance().OnRefreshEquipmentToSlot -= EquipEuipmentToSlot;
        GUIGlobalEvent.Instance().OnInitEquipmentsToSlot -= InitEquipmentToSlot;
        GUIGlobalEvent.Instance().OnDecomposedCallback -= RefreshDecomposedData;
        GUIGlobalEvent.Instance().OnRefreshAddBagCellCost -= RefreshAddBagCellCost;
        GUIGlobalEvent.Instance().OnSetBagUIType -= SetBagUIType;
        GUIGlobalEvent.Instance().OnSetPlayerJobIDAndLevel -= BagUI_OnSetPlayerJobIDAndLevel;
        GUIGlobalEvent.Instance().OnRefreshActivedWingInfo -= RefreshWingInfo;
        GUIGlobalEvent.Instance().OnRefreshWingProperty -= RefreshWingProperty;
        GUIGlobalEvent.Instance().OnRefreshWingUpgradeInfo -= RefreshWingUpgradeinfo;
        GUIGlobalEvent.Instance().OnRefreshDisactiveWingInfo -= RefreshWingActiveInfo;
        GUIGlobalEvent.Instance().OnRefreshWingBtnInfo -= RefreshWingBtnInfo;
        GUIGlobalEvent.Instance().OnAddWingDisplayModle -= AddWingDisplay;
        GUIGlobalEvent.Instance().OnWingAutoUpgrade -= HandleOnWingAutoUpgrade;
        GUIGlobalEvent.Instance().OnRefreshGuardianInfo -= RefreshDevilAngleState;
        GUIGlobalEvent.Instance().OnRefreshGuardianLeftime -= RefreshDevilLeftTime;
        GUIGlobalEvent.Instance().OnRefreshGuardianMenuInfo -= RefreshGuardianMenuInfo;
        GUIGlobalEvent.Instance().OnSetGuardianBtnInfo -= SetDevilAngleInfos;
        GUIGlobalEvent.Instance().OnRefreshGuardianAutoResume -= RefreshGuardianAutoResume;        
        GUIGlobalEvent.Instance().OnRefreshActionPoint -= HandleRefreshActionPoint;
        GUIGlobalEvent.Instance().OnRefreshCoin -= HandleOnRefreshCoin;
        GUIGlobalEvent.Instance().OnRefreshRedCrystal -= HandleOnRefreshRedCrystal;
        GUIGlobalEvent.Instance().OnRefreshBlueCrystal -= HandleOnRefreshBlueCrystal;
        GUIGlobalEvent.Instance().OnRefreshDust -= HandleOnRefreshDust;
        GUIGlobalEvent.Instance().OnFightEvaluationOpenSystem -= BagUI_OnFightEvaluationOpenSystem;
    }

	/// <summary>
	/// Routes a one-slot update by bag type; Bag_Mission has no effect and other types are dropped.
	/// </summary>
	private void AddItemToBag(int index,BagType type,UIItem _item)
	{
		switch (type)
		{
			case BagType.Bag_Ruby:	
                AddItemToGemBag(index,_item);	
				break;
			case BagType.Bag_Mission:	
                AddItemToMissionBag(index,_item);	
				break;
			case BagType.Bag_Normal:
                AddItemToNormalBag(index,_item);	
				break;
            case BagType.Bag_Pet:
                AddItemToPetChipBag(index, _item);
                break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// Resizes the bag for the tab. Normal and pet chip bags then create one slot object per cell;
	/// the gem bag does not, because its slots come from the cycle scroll through UpdateGemItem.
	/// Unknown tabs or handlers not built yet do nothing.
	/// </summary>
	private void SetBagSize(E_Tag bagType,int _column , int _maxCount)
	{
		GUIStorageHandler _bag = null;
		if (bagType == E_Tag.Normal)
		{
			_bag = m_normalBag;
		}
		else if(bagType == E_Tag.Gem)
		{
			_bag = m_GemBag;
		}
		else if(bagType == E_Tag.PetChip)
		{
			_bag = m_PetChipBag;
		}
		if (_bag != null)
		{
			if (_bag == m_GemBag)
            {
				SetBagSize(_bag , _column , _maxCount);				
			}
            else
            {
                SetBagSize(_bag, _column, _maxCount);
				InitBagCells(_bag);				
			}
		}
	}
	
	/// <summary>
	/// Cycle-scroll callback when a recycled cell is to show gem index. Its slot is removed from
	/// its previous index, bound at the new one and filled from m_uiCacheGems, which must be set
	/// and longer than index.
	/// </summary>
	private void UpdateGemItem(UIWidget widge, int index)
	{
		if (m_GemBag != null)
		{
            var gemBagItemsot = widge.GetComponent<GUIBagItemSlot>();
            if (gemBagItemsot == null)
            {
                return;
            }
            var sindex = gemBagItemsot.SlotIndex;
            // If the highlighted gem was at the cell's old index the highlight is hidden; it shows
            // again below if the current item sits at the new index.
            if (m_tagType == E_Tag.Gem && m_curShowItem != null && mHightlight != null && m_curShowItem.Index == sindex)
            {
                HideHighlight();
            }
            if (sindex != -1)
			    m_GemBag.RemoveSlot(sindex);
            m_GemBag.AddItemSlot(index, gemBagItemsot);
			m_GemBag.AddItemToStorage(index,m_uiCacheGems[index]);
            if (m_tagType == E_Tag.Gem && m_curShowItem != null && mHightlight != null && m_curShowItem.Index == index)
            {
                GUIHelper.ShowActive(mHightlight, true);
            }
		}
	}
	
	/// <summary>
	/// Called by the cycle scroll for each cell it creates, to hook the gem slot's events.
	/// </summary>
	private void RegistGemAction(GameObject go)
	{
        RegistSlotEvent(go,m_GemBag);
	}
	
	/// <summary>
	/// Fills the normal bag by position: items must hold at least MaxSlotCount entries, since each
	/// index below it is read, and null entries are passed on as they are. Normal mode then selects
	/// the first item.
	/// </summary>
	private void InitNormalBagItems(UIItem[] items)
	{
		if (items.Length > 0)
		{
			for (int i = 0 , max = m_normalBag.MaxSlotCount ; i < max ; i ++)
			{
				m_normalBag.AddItemToStorage(i,  items[i]);
			}
			if (m_type == E_type.Normal)
			{
				SelecteFirstItem();
			}
		}
        // Battle mode works in SELL: selection is cleared, the sell totals are recomputed and
        // press events registered, even for an empty array.
        if (m_type == E_type.Battle)
        {
            m_operationType = E_OperationType.SELL;
            m_normalBag.ClearSelected();
            m_normalBag.UpdateChecks();
            if (m_operationType != E_OperationType.INFO)
            {
                CalculateAllCount();
            }
            RegistBattleBagItemPressEvent();
        }
	}

    /// <summary>
    /// A positive crystal value is the cost of the first lock placeholder and each later one costs
    /// one more. Zero or less removes the placeholders: the add-bag item if it still exists,
    /// otherwise all tracked clones, and then the list is emptied.
    /// </summary>
    private void RefreshAddBagCellCost(int crystal)
    {
        if (crystal > 0)
        {
            RefreshLocksCost(crystal);
        }
        else{
            if (m_accessor.m_zAddbagItem != null)
            {
                GameObject.Destroy(m_accessor.m_zAddbagItem.gameObject);
            }
            else if (m_lockShowNormalCells.Count > 0)
            {
                for (int i = 0, im = m_lockShowNormalCells.Count; i < im; i++)
                {
                    GameObject.Destroy(m_lockShowNormalCells[i].gameObject);
                }
            }
            m_lockShowNormalCells.Clear();
        }
    }

    /// <summary>
    /// Adds addCount unlocked slots at the end. AddBagItemSlot runs before Add(), so each new slot
    /// takes the current MaxSlotCount as its id; for example with 40 slots and addCount 2 the new
    /// ids are 40 and 41. The lock placeholders are recomputed afterwards.
    /// </summary>
    private void AddNormalBagCell(int addCount)
	{
        if (addCount <= 0) return;

		for (int i = 0 ; i < addCount ; i ++)
		{
			AddBagItemSlot(m_normalBag,m_normalBag.MaxSlotCount);
			m_normalBag.Add();
		}
        CheckAndCreateNormalLockCells();
	}
    /// <summary>
    /// Slot update for the normal bag. An index the bag does not contain is not stored. A null item
    /// at the shown index clears the info panel's item, and when a used prop empties its slot the
    /// first item is selected again.
    /// </summary>
    private void AddItemToNormalBag(int index , UIItem item)
    {
        if (m_normalBag.Contains(index))
        {
            m_normalBag.AddItemToStorage(index , item);
        }
        if (item == null)
        {
            if (m_curShowItem != null && index == m_curShowItem.Index)
            {
                mItemInfo.m_curShowItem = null;
            }
        }
        // A pending prop use plays its sound once on the next normal bag update, whatever the
        // index.
        if (usePropsCache != -1)
        {
            var t = m_normalBag.GetSlot(usePropsCache).transform;
            GUISFXHelper.PlaySFX(E_SfxType.qianchongta_lingjiang);
            usePropsCache = -1;
        }
        if (item == null && useProps)
        {
            useProps = false;
            SelecteFirstItem();
        }
    }
	
	/// <summary>
	/// Ignored until the gem tab has been opened. The array is cached; the first non-empty one sets
	/// up the cycle scroll with SHOWCOUNT visible cells over MaxSlotCount gems, while later calls
	/// or an empty array reset the gem scroll instead.
	/// </summary>
	private void InitGemBagItems(UIItem[] items)
	{
        if (!InitBag[1]) return;
		m_uiCacheGems = items;
		if (items.Length > 0 && !initGemBag)
		{
		    initGemBag = true;
			m_accessor.m_gemCycleScroll.Init(null,SHOWCOUNT ,  m_GemBag.MaxSlotCount ,  UpdateGemItem , RegistGemAction);
		}
        else
        {
            ResetGemBag();
        }
	}
	/// <summary>
	/// The slot is written only if the handler contains that index, and the cache is updated when
	/// present so a cell scrolled in later shows the new item.
	/// </summary>
	private void AddItemToGemBag(int index , UIItem item)
	{
        if (!InitBag[1]) return;
		if (m_GemBag.Contains(index))
		{
            GUIBagItemSlot bSlot = m_GemBag.GetSlot(index);
            bSlot.m_item = item;
		}
        if (m_uiCacheGems != null)
        {
            m_uiCacheGems[index] = item;
        }
	}
	
	private void InitMissionItems(UIItem[] items)
	{
	}

	
	private void AddItemToMissionBag(int index , UIItem item)
	{
	}
    /// <summary>
    /// Places each item at its own Index rather than its array position; null entries are skipped,
    /// and nothing happens until the bag has a size.
    /// </summary>
    private void InitPetChipItems(UIItem[] items)
    {
        if (items.Length > 0 && m_PetChipBag.MaxSlotCount > 0)
        {
            foreach (var item in items)
            {
                if (item == null)
                {
                    continue;
                }
                m_PetChipBag.AddItemToStorage(item.Index, item);
            }
        }
    }
    /// <summary>
    /// The item is written only when a slot exists for that index.
    /// </summary>
    private void AddItemToPetChipBag(int index, UIItem item)
    {
        if (m_PetChipBag == null) return;
        if (m_PetChipBag.Contains(index))
        {
            GUIBagItemSlot bSlot = m_PetChipBag.GetSlot(index);
            bSlot.m_item = item;
        }
    }
	/// <summary>
	/// _row receives the column count from the tab overload. A negative value is logged and the
	/// previous size kept.
	/// </summary>
	private void SetBagSize(GUIStorageHandler _Bag, int _row , int _maxCount)
	{
		if (_row < 0)
        {
			Logger.LogError("Bag Size.x < 0!");
			return ;
		}
		_Bag.Set(_row, _maxCount);
	}

    /// <summary>
    /// Creates one slot object per cell with ids 0 to MaxSlotCount - 1. For the normal bag the
    /// prefab's add-bag item becomes a tracked lock placeholder, added once, before the placeholder
    /// set is recomputed.
    /// </summary>
    private void InitBagCells(GUIStorageHandler _Bag)
    {
        for (int i = 0; i < _Bag.MaxSlotCount; i++)
        {
            AddBagItemSlot(_Bag, i);
        }
        if (_Bag == m_normalBag)
        {
            if (m_accessor.m_zAddbagItem != null)
            {
                GUIHelper.RegistButtonEvent(m_accessor.m_zAddbagItem.gameObject, AddNormalCellClickEvent, false);
                UIVisitor addVisitor = m_accessor.m_zAddbagItem.GetComponent<UIVisitor>();
                addVisitor.indexStr = lockNorCellStrIndex;
                if (!m_lockShowNormalCells.Contains(addVisitor))
                {
                    m_lockShowNormalCells.Add(addVisitor);
                }
            }
            CheckAndCreateNormalLockCells();
        }
    }

    /// <summary>
    /// Normal slots are capped at 92. Below the cap, placeholders cover the locked rest up to
    /// lockNomalCellRow full rows plus one more row: 60 slots in 4 columns leave 32 locked,
    /// remainder 0, so 3*4+4 = 16 show; in 5 columns the remainder is 2 and 17 show. 80 slots in 4
    /// columns show just the 12 locked ones. At the cap all placeholders are destroyed; Battle mode
    /// shows none.
    /// </summary>
    private void CheckAndCreateNormalLockCells()
    {
        if (m_type == E_type.Battle) return;
        int maxCount = m_normalBag.MaxSlotCount;
        if (maxCount < 92)
        {
            int lockCount = 92 - maxCount;
            int lastRow = lockCount % m_normalBag.Column;
            int showCount = lockNomalCellRow * m_normalBag.Column + (lastRow == 0 ? m_normalBag.Column : lastRow);
            if (lockCount > showCount)
            {
                CreateLockShowElemnt(maxCount, showCount);
            }
            else
            {
                CreateLockShowElemnt(maxCount, lockCount);
            }
        }
        else if (m_lockShowNormalCells.Count > 0)
        {
            for (int i = 0, im = m_lockShowNormalCells.Count; i < im; i++)
            {
                UIVisitor cell = m_lockShowNormalCells[i];
                if (cell != null)
                {
                    GameObject.Destroy(cell.gameObject);
                }
            }
            m_lockShowNormalCells.Clear();
        }
    }

    /// <summary>
    /// Clones a placeholder into the bag table from the add-bag item, or from the first tracked
    /// cell once that item is gone, and returns null when neither exists. The clone is tracked,
    /// tagged with the lock name, given slot index idx and its click hooked.
    /// </summary>
    private GameObject AddLockShowElement(int idx)
    {
        Transform prototype = m_accessor.m_zAddbagItem;
        if (m_accessor.m_zAddbagItem == null)
        {
            if (m_lockShowNormalCells.Count > 0)
            {
                prototype = m_lockShowNormalCells[0].mTrans;
            }
            else
            {
                return null;
            }
        }
        Transform cellTrans = GameObject.Instantiate(prototype) as Transform;
        cellTrans.parent = m_accessor.m_bagTableEx.transform;
        cellTrans.localPosition = Vector3.zero;
        cellTrans.localRotation = Quaternion.identity;
        cellTrans.localScale = Vector3.one;
        UIVisitor cell = cellTrans.GetComponent<UIVisitor>();
        m_lockShowNormalCells.Add(cell);
        cell.indexStr = lockNorCellStrIndex;
        cell.Index = idx;
        GUIHelper.RegistButtonEvent(cellTrans.gameObject, AddNormalCellClickEvent, false);
        return cellTrans.gameObject;
    }

    private UIVisitor GetLockShowElement(int idx)
    {
        return m_lockShowNormalCells.Find(x => x.Index == idx);
    }

    /// <summary>
    /// Makes count placeholders with slot indices from startIndex upward. Extras are destroyed from
    /// the front of the list, remaining ones re-indexed and any shortfall cloned: 16 existing and
    /// count 12 drop the first 4 and renumber the rest startIndex to startIndex+11; 3 existing and
    /// count 16 clone 13.
    /// </summary>
    private void CreateLockShowElemnt(int startIndex, int count)
    {
        if (count <= 0) return;
        int existCount = m_lockShowNormalCells.Count;
        if (existCount > count)
        {
            for (int i = 0, im = existCount - count; i < im; i++)
            {
                UIVisitor cell = m_lockShowNormalCells[0];
                if (cell != null)
                {
                    GameObject.Destroy(cell.gameObject);
                    m_lockShowNormalCells.Remove(cell);
                }
            }
        }
        for (int i = 0; i < count; i++)
        {
            if (i < existCount)
            {
                m_lockShowNormalCells[i].Index = startIndex + i;
            }
            else
            {
                AddLockShowElement(startIndex + i);
            }
        }
        // The reposition waits for the end of the frame so objects destroyed above are gone and
        // new ones are in place before the table lays them out.
        StartCoroutine(delayNormalReposition());
    }

    private IEnumerator delayNormalReposition()
    {
        yield return new WaitForEndOfFrame();
        m_accessor.m_bagTableEx.Reposition();
    }

    /// <summary>
    /// Cell i shows startCost + i, so a start cost of 10 makes the placeholders read 10, 11, 12 and
    /// on.
    /// </summary>
    private void RefreshLocksCost(int startCost)
    {
        for (int i = 0, im = m_lockShowNormalCells.Count; i < im; i++)
        {
            m_lockShowNormalCells[i].labels[0].text = (startCost + i).ToString();
        }
    }

    /// <summary>
    /// Sends the clicked placeholder's slot index to AddNormalBagCell.
    /// </summary>
    private void AddNormalCellClickEvent(GameObject go)
    {
        UIVisitor visitor = go.GetComponent<UIVisitor>();
        if (visitor != null)
        {
            GUIGlobalEventHandler.Instance().AddNormalBagCell(visitor.Index);
        }
    }

    /// <summary>
    /// Gets a table cell for the normal or pet chip bag and names it: normal slots use the prefix
    /// and at least two digits (slot 7 gives norbag_07, 112 gives norbag_112), pet chip slots the
    /// bare number. Other bags get no cell.
    /// </summary>
    private void AddBagItemSlot(GUIStorageHandler _Bag, int _slotID)
    {
        Transform slotTrans = null;
        string namePrefix = string.Empty;
        if (_Bag == m_normalBag)
        {
            slotTrans = m_accessor.m_bagTableEx.Add(string.Empty, true, false);
            namePrefix = UnlockNorCellStrIndex;
        }
        else if (_Bag == m_PetChipBag)
        {
            slotTrans = m_accessor.m_petchipBagTableEx.Add(string.Empty, true, false);
        }
        if (slotTrans != null)
        {
            slotTrans.name = string.IsNullOrEmpty(namePrefix) ? _slotID.ToString() : string.Format("{0}{1:D2}", namePrefix, _slotID);
            GUIBagItemSlot slot = RegistSlotEvent(slotTrans.gameObject, _Bag);
            _Bag.AddItemSlot(_slotID, slot);
        }
    }

    /// <summary>
    /// Every slot forwards clicks to ItemClickEvent and, in Battle mode, press hints. Normal bag
    /// slots also get the drag-swap, selection-filter, lock and toggle callbacks used by sell and
    /// decompose.
    /// </summary>
    private GUIBagItemSlot RegistSlotEvent(GameObject go, GUIStorageHandler _Bag)
    {
        GUIBagItemSlot slot = go.GetComponent<GUIBagItemSlot>();
        slot.OnClickItem = ItemClickEvent;
        if (m_type == E_type.Battle)
        {
            slot.SetPressEvent(m_accessor.m_PressHintRoot);
        }
        if (_Bag == m_normalBag)
        {
            slot.OnChangeAction = OnItemsChangeEvent;
            slot.OnCheckCanOperation = CheckCanOperation;
            slot.OnCheckShowToggle = CheckShowToggle;
            slot.OnCheckLockShow = CheckLockShow;
            slot.OnToggleClick = CalculateAllCount;
        }
        return slot;
    }

    /// <summary>
    /// Entry point for slot clicks and SelecteFirstItem. Clicking equipment closes an open wing
    /// menu and, from the gem or pet chip tab, returns to the Normal tab without selecting the
    /// first item. An open guardian panel closes unless it came from the level-failure shortcut. In
    /// INFO mode a new item shows at once on first open and through the slide animation after that.
    /// </summary>
    public void ItemClickEvent(UIItem item)
    {
        // OpenOtherAndCloseWing returns false, so after closing the wing menu the click carries
        // on.
        if (item != null && item.itemRegion == E_ITEMOP_REGION_CSharp.EQUIP && OpenOtherAndCloseWing())
            return;
        if (m_tagType != E_Tag.Normal && item != null && item.itemRegion == E_ITEMOP_REGION_CSharp.EQUIP)
        {
            m_accessor.m_tags.CurTag = 0;
            OpenTagMenu(m_accessor.m_NormalBagTrans, false);
        }
        if (GuardianIsShow && MenuPlatform.Ins.LevelFailureQuickMark != 8 && !failQuickOpen)
        {
            failQuickOpen = false;
            HandlePetBtnClick();
        }
        if (m_operationType == E_OperationType.INFO)
        {
            // Nothing is redrawn when the item is both the current one and the last one shown.
            if (m_curShowItem != item || item != cacheShowItem)
            {
                if (isFirstOpenMenu)
                {
                    isFirstOpenMenu = false;
                    SetShowInfo(item);
                }
                else
                {
                    PlayChangeItemAnim(() => SetShowInfo(item));
                }
            }
        }
    }

    /// <summary>
    /// SELL allows only sellable items, DESCOMPOSE only decomposable ones, INFO any item.
    /// </summary>
    private bool CheckCanOperation(UIItem item)
    {
        if (m_operationType == E_OperationType.SELL)
            return item.CanSell;
        if (m_operationType == E_OperationType.DESCOMPOSE)
            return item.CanDecompose;
        return true;
    }

    /// <summary>
    /// Same rule as CheckCanOperation except that INFO mode shows no toggle.
    /// </summary>
    private bool CheckShowToggle(UIItem item)
    {
        if (m_operationType == E_OperationType.SELL)
            return item.CanSell;
        if (m_operationType == E_OperationType.DESCOMPOSE)
            return item.CanDecompose;
        return false;
    }

    /// <summary>
    /// Equipment types show the lock when the item is not for the player's class; other types do
    /// not.
    /// </summary>
    private bool CheckLockShow(UIItem item)
    {
        if (item.Cfg.type == (uint)ItemConfigManager.E_ITEM_TYPE.ZHUANGBEI ||
            item.Cfg.type == (uint)ItemConfigManager.E_ITEM_TYPE.SHUXING ||
            item.Cfg.type == (uint)ItemConfigManager.E_ITEM_TYPE.WEAPON)
        {
            return !item.IsMyClass();
        }
        return false;
    }

    /// <summary>
    /// A drag ended with one slot dropped on another. The drop item's region is read now, before
    /// the move can change it; if both slots are empty nothing is sent.
    /// </summary>
    private void OnItemsChangeEvent(ItemSlot _dropSlot, ItemSlot _itemSlot)
    {
        UIItem dropItem = _dropSlot.RealItem;
        UIItem item = _itemSlot.RealItem;
        E_ITEMOP_REGION_CSharp startDropRegion = dropItem == null ? default(E_ITEMOP_REGION_CSharp) : dropItem.itemRegion;
        Logger.Log("START_dropItem : " + (dropItem == null ? null : dropItem.Cfg.name) + "_item : " + (item == null ? null : item.Cfg.name));
        Logger.Log("START_REGION_dropItem : " + (dropItem == null ? null : dropItem.itemRegion.ToString()) + "_item : " + (item == null ? null : item.itemRegion.ToString()));
        int dropSlotID = _dropSlot.SlotIndex;
        int itemSlotID = _itemSlot.SlotIndex;
        if (dropItem == null && item == null) return;
        StartCoroutine(HandlerItemsChangeEvent(dropItem, item, dropSlotID, itemSlotID, startDropRegion));
    }

    /// <summary>
    /// After 0.1 s the drop item's region is read again and the move is reported as from the start
    /// region at the item slot to the end region at the drop slot. An empty drop slot gives the
    /// enum's default region.
    /// </summary>
    private IEnumerator HandlerItemsChangeEvent(UIItem _dropItem, UIItem _item, int _dropSlotID, int _itemSlotID, E_ITEMOP_REGION_CSharp _startDropRegion)
    {
        yield return new WaitForSeconds(0.1f);
        E_ITEMOP_REGION_CSharp endDropRegion = _dropItem == null ? default(E_ITEMOP_REGION_CSharp) : _dropItem.itemRegion;
        Logger.Log("Success");
        Logger.Log(string.Format("_startRegion : {0}  , _startIndex : {1} , endDropRegion : {2} , _EndIndex : {3}", _startDropRegion.ToString(), _itemSlotID.ToString(), endDropRegion.ToString(), _dropSlotID.ToString()));
        GUIGlobalEventHandler.Instance().ItemPositionChange(_startDropRegion, _itemSlotID, endDropRegion, _dropSlotID);
    }

	/// <summary>
	/// Stores the auto flag; only true starts FakeServer, by name, so StopCoroutine with the same
	/// name can end it. DelTimeFinish also reads the flag.
	/// </summary>
	public void StartFakeServer(bool auto)
	{
		if (auto)
		{
			StartCoroutine("FakeServer");
			_auto = auto;
		}
		else
		{
			_auto = auto;
		}
	}
    private bool _auto;
    private float FakeSpeed = 0.01f;

	/// <summary>
	/// After FakeSpeed seconds, and only if auto is still on, sends one wing level-up result built
	/// from the current wing data with the soul cost raised by one.
	/// </summary>
	private IEnumerator FakeServer()
	{
		yield return new WaitForSeconds(FakeSpeed);
		if (_auto)
		{
			WingClientData data = MyPlayerInfo.Instance().wingData;
			WingConfig nextcfg = GuardianConfigManager.Instance().GetWingCFG(data.cfg.next_id);
			GlobalEvent.Instance().WingLevelUpRst(26000, data.refWingData.wingType, data.refWingData.costSoul + 1, data.refWingData.currentLevelFailReturnSoul, data.refWingData.currentLevelFailCount);
		}
	}
	
	/// <summary>
	/// Scroll-view toggles driven by the storage handlers' OnSetScrollViewActive.
	/// </summary>
	private void SetNormalBagScrollViewActive(bool _active)
	{
		m_accessor.m_bagScrollView.enabled = _active;
	}
	private void SetGemBagScrollViewActive(bool _active)
	{		
		m_accessor.m_gemScrollView.enabled = _active;
	}
    private void SetPetChipScrollViewActive(bool _active)
    {
        m_accessor.m_petchipBagScrollView.enabled = _active;
    }
	
    /// <summary>
    /// Tab root currently shown; InitUIData starts it at the normal bag.
    /// </summary>
    private Transform m_lastTag = null;
	
	/// <summary>
	/// Switches the visible bag tab. Leaving or re-clicking the gem tab resets its scroll first,
	/// since that check runs before the same-tab return. A real switch resets the new scroll view,
	/// points the outline drag area at it, returns the right side to INFO and, unless told not to,
	/// selects the first item.
	/// </summary>
	private void OpenTagMenu(Transform _openTag , bool seletedFirst = true)
	{
        if (m_lastTag == m_accessor.m_GemBagTrans) {
            ResetGemBag();
        }
		if (m_lastTag == _openTag)	return;
			
		GUIHelper.HideTransform(m_lastTag);
		GUIHelper.ShowTransform(_openTag);
		m_lastTag = _openTag;
		if (m_lastTag == m_accessor.m_NormalBagTrans)
		{
			m_tagType = E_Tag.Normal;			
			m_accessor.m_bagScrollView.ResetPosition();
            m_accessor.m_bagScrollView.transform.localPosition = Vector3.zero;
            m_accessor.m_outLineDragScroll.scrollView = m_accessor.m_bagScrollView;
			ActiveRightTag(false);
		}
        else if (m_lastTag == m_accessor.m_GemBagTrans)
        {
			m_tagType = E_Tag.Gem;			
			m_accessor.m_gemScrollView.ResetPosition();
            m_accessor.m_gemScrollView.transform.localPosition = Vector3.zero;
            m_accessor.m_outLineDragScroll.scrollView = m_accessor.m_gemScrollView;
            ActiveRightTag(true);
	 	}
        else if (m_lastTag == m_accessor.m_PetChipBagTrans)
        {
            m_tagType = E_Tag.PetChip;
            m_accessor.m_petchipBagScrollView.ResetPosition();
            m_accessor.m_petchipBagScrollView.transform.localPosition = Vector3.zero;
            m_accessor.m_outLineDragScroll.scrollView = m_accessor.m_petchipBagScrollView;
            ActiveRightTag(false);
        }

		ResetRightSide();
		if (seletedFirst)
		{
			SelecteFirstItem();
		}
        // The drag code's last-slot memory is cleared only when no drag is in progress.
        if (GUIDragSlotBase.s_DragItem == null)
        {
            GUIDragSlotBase.ClearS_lastGUIItemSlot();
        }
		Logger.Log("m_tagType : " + m_tagType);
	}
	
	private void ActiveRightTag(bool gem)
	{
	}


    /// <summary>
    /// Resets the cycle scroll and moves the gem view back to its start.
    /// </summary>
    private void ResetGemBag()
    {
        m_accessor.m_gemCycleScroll.Reset();
        m_accessor.m_gemScrollView.ResetPosition();
        m_accessor.m_gemScrollView.transform.localPosition = Vector3.zero;
    }
    /// <summary>
    /// Hands each equipment slot under the equipment root to the handler with the same swap and
    /// click callbacks as normal bag slots, so drags between bag and equipment go through
    /// OnItemsChangeEvent.
    /// </summary>
    private void InitEquipment()
	{
		GUIEquipmentSlot[] equipSlots = m_accessor.m_Equip.GetComponentsInChildren<GUIEquipmentSlot>();
		if (equipSlots.Length > 0)
		{
			foreach (GUIEquipmentSlot equipSlot in equipSlots)
			{
                equipSlot.m_EquipmentHander = m_equipmentHandler;
                equipSlot.OnChangeAction = OnItemsChangeEvent;
                equipSlot.OnClickItem = ItemClickEvent;
                equipSlot.InitPressEvent();
				m_equipmentHandler.AddSlot(equipSlot);
			}
		}
	}

	/// <summary>
	/// Null entries stand for empty positions and are skipped.
	/// </summary>
	private void InitEquipmentToSlot(UIItem[] items)
	{
		if (items.Length > 0)
		{
			foreach (UIItem item in items)
			{
                if (item == null) continue;
                EquipEuipmentToSlot(item);
			}
		}
	}
	private void EquipEuipmentToSlot(UIItem item)
	{
		m_equipmentHandler.AddEquipmentItem(item);
	}

    /// <summary>
    /// Opens the guardian panel or the wing menu for the fight evaluation; other types are ignored.
    /// </summary>
    private void BagUI_OnFightEvaluationOpenSystem(E_FIGHTEVALUATION_TYPE type)
    {
        switch (type)
        {
            case E_FIGHTEVALUATION_TYPE.GUARDIAN:
                PetBtnOnClick();
                break;
            case E_FIGHTEVALUATION_TYPE.WING:
                WingBtnOnClick();
                break;
        }
    }

    #region Artifact
    /// <summary>
    /// Uses the same level threshold as RegistEvents.
    /// </summary>
    private void ArtifactButtonOnClick()
    {
        uint lv = WorldParConfigManager.Instance().getParConfig((uint)E_WORLD_PAR.FUNCTION_SPIRIT).parValue;
        if (lv <= MyPlayerInfo.Instance().Level)
        {
            GUIGlobalEventHandler.Instance().openArtifactUI();
        }
    }
    #endregion

    #region Wing

    /// <summary>
    /// Wing menu loaded on first read under the wing root, with its add-soul click and press
    /// callbacks hooked. Some methods read the backing field directly and need this getter to have
    /// run first.
    /// </summary>
    private WingAccessor wingAccessor;
    private WingAccessor WingAccessor
    {
        get
        {
            if (wingAccessor == null)
            {
                var go = GUIHelper.LoadMenuComponent("WingMenu", m_accessor.m_wing_root, gameObject);
                var parent = go.transform;
                parent.localPosition = Vector3.zero;
                parent.localRotation = Quaternion.identity;
                parent.localScale = Vector3.one;
                wingAccessor = (WingAccessor)go.GetComponent<WingAccessor>();
                wingAccessor.RegiestUpgrageEvent(AddWingSoulEvent, HandlePressingAddWingSoulEvent);
            }
            return wingAccessor;
        }
    }

    private bool mCurWingShow = false;
    private Transform mCurWingShowTrans;
    /// <summary>
    /// Shows one wing sub-root at a time. Moving onto the active root from another root also hides
    /// the shared wings root; any other root shows it at y 26. Setting the same value does nothing.
    /// </summary>
    private Transform curWingShowTrans
    {
        get { return mCurWingShowTrans; }
        set
        {
            if (mCurWingShowTrans != value)
            {
                if (mCurWingShowTrans != null)
                {
                    if (mCurWingShowTrans != WingAccessor.m_wing_activeRoot &&
                        value == WingAccessor.m_wing_activeRoot)
                    {
                        GUIHelper.HideTransform(WingAccessor.m_wingsRoot);
                    }
                    GUIHelper.HideTransform(mCurWingShowTrans);
                }
                mCurWingShowTrans = value;
                GUIHelper.ShowTransform(mCurWingShowTrans);
                if (mCurWingShowTrans!=WingAccessor.m_wing_activeRoot)
                {
                    GUIHelper.ShowTransform(WingAccessor.m_wingsRoot);
                    WingAccessor.m_wingsRoot.localPosition = new Vector3(0f, 26f, 0f);
                    WingAccessor.m_rightBG.spriteName = "jskuang";
                    WingAccessor.m_rightBG.MakePixelPerfect();
                }
                else
                {
                    WingAccessor.m_rightBG.spriteName = "jskuang";
                    WingAccessor.m_rightBG.MakePixelPerfect();
                }
            }
        }
    }

    private string curLeftProperty;
    private string curRightProperty;
    private string curOddsProperty;
    private string nextLeftProperty;
    private string nextRightProperty;
    private string nextOddsProperty;
    public bool WingMenuIsOpened { get { return wingMenuOpened; } }

    private WingConfig nextWingCfg;
    private WingConfig curWingCfg;
    private Actor wingModleActor;


    /// <summary>
    /// Model offsets for the preview camera: y -1.5 with the wing and -1.2 without; AddWingDisplay
    /// picks the scale by job.
    /// </summary>
    private Vector3 modelPosWithWing = new Vector3(0f, -1.5f, 12.6f);
    private Vector3 modelRotWithWing = new Vector3(0f, 179f, 0f);
    private Vector3 WARRIOR_modelScaleWithWing = Vector3.one;
    private Vector3 ARCHER_modelScaleWithWing = Vector3.one * 1.2f;
    private Vector3 MAGICIAN_modelScaleWithWing = Vector3.one * 1.2f;
    private Vector3 CIKE_modelScaleWithWing = Vector3.one;

    private Vector3 modelPosNoWing = new Vector3(0f, -1.2f, 12.6f);

    private string DISACTIVE_WING_NAME = "chibangweijihuo";
    private string ACTIVE_WING_NAME = "chibangjihuo";
    private bool wingMenuOpened = false;

    private TweenSlider mSlider;

    private int wingMaxBless;
    private int curBless;

    private Transform Vfxgo = null;

    /// <summary>
    /// Shows the wing roots only while the wing menu is marked open, so late data does not reopen a
    /// closed menu.
    /// </summary>
    private void ShowWingRoots()
    {
        if (wingMenuOpened == false)
            return;
        GUIHelper.ShowTransform(m_accessor.m_wing_root);
        GUIHelper.ShowTransform(m_accessor.m_wingDevilBlockRoot);
    }

    /// <summary>
    /// Shows the activation view for a wing not yet active. Owned over cost turns red when short: 3
    /// owned of 5 gives [FF0000]3/5[-]. curWingCfg is cleared, so a forward preview click starts at
    /// rank 1.
    /// </summary>
    private void RefreshWingActiveInfo(int costCount, int ownCount, string name, int level, int rank)
    {
        ShowWingRoots();
        curWingShowTrans = WingAccessor.m_wing_activeRoot;
        var color = ownCount >= costCount ? "[FFECB4]" : "[FF0000]";
        WingAccessor.m_wing_ownlabel.text = color+ownCount.ToString() + "/" + costCount.ToString()+"[-]";
        ActiveUpgradebtn(false);
        ActiveProBtn(false);
        RefreshWingName(name, rank, level);
        curWingCfg = null;
        RefreshWingPreviewBtn();
    }
    /// <summary>
    /// Active-wing view. On init the property root is shown and the model view gets a 285 by 285
    /// collider box at center z -2, created if missing. Then the label, name, current and next
    /// config, model offset and preview buttons are refreshed.
    /// </summary>
    private void RefreshWingInfo(WingConfig cfg, bool curShowWing,bool init)
    {
        if (init)
        {
            ShowWingRoots();
            ActiveUpgradebtn(true);
            ActiveProBtn(true);
            curWingShowTrans = WingAccessor.m_wing_propertyRoot;
            var bc = wingAccessor.m_wing_modleView.transform.GetComponent<BoxCollider>();
            if (bc == null)
            {
                bc = wingAccessor.m_wing_modleView.gameObject.AddComponent<BoxCollider>();
            }
            bc.center = new Vector3(0f, 0f, -2f);
            bc.size = new Vector3(285f, 285f, 1f);
        }
        if (m_accessor.m_wing_icon.spriteName != ACTIVE_WING_NAME)
        {
            SetActiveWingIcon(true);
        }
        mCurWingShow = curShowWing;
        RefreshWingShowLabel();
        RefreshWingName(cfg.name, cfg.rank, cfg.level);
        curWingCfg = cfg;
        nextWingCfg = GuardianConfigManager.Instance().GetWingCFG(cfg.next_id);
        RefreshModelDisplay(curShowWing);
        RefreshWingPreviewBtn();
    }

    /// <summary>
    /// With no previewed rank the owned config is taken. Previewing another rank shows one text; at
    /// the owned rank the text follows whether the wing is shown.
    /// </summary>
    private void RefreshWingShowLabel()
    {
        if (curWingCfg == null)
        {
            curWingCfg = MyPlayerInfo.Instance().wingData.cfg;
        }
        if (MyPlayerInfo.Instance().wingData.cfg != null)
        {
            if (curWingCfg.rank != MyPlayerInfo.Instance().wingData.cfg.rank)
            {
                WingAccessor.m_wing_showLabel.text = GUIHelper.ParseStringTable(1050274);
            }
            else
            {
                WingAccessor.m_wing_showLabel.text = mCurWingShow ? GUIHelper.ParseStringTable(1050275) : GUIHelper.ParseStringTable(1050276);
            }
        }
        else
        {
            WingAccessor.m_wing_showLabel.text = GUIHelper.ParseStringTable(1050274);
        }
    }
    /// <summary>
    /// Moves the model in camera 0's view to the with-wing or without-wing offset.
    /// </summary>
    private void RefreshModelDisplay(bool show)
    {
        var modelCameraCtr = UIModleCameraController.GetUIModleCameraCtr(0);
        if (modelCameraCtr != null && modelCameraCtr.MModleTrans != null)
        {
            modelCameraCtr.MModleTrans.localPosition = 
                show?modelPosWithWing:modelPosNoWing;
        }
    }
    private void RefreshWingBtnInfo(bool active)
    {
    }
    /// <summary>
    /// Current values are split by index: 0 to 6 alternate left (even) and right (odd), above 6 go
    /// to the green odds column, zero values are skipped. Nine values give left 0,2,4,6, right
    /// 1,3,5 and odds 7,8. With no next-level data the slider label is hidden and the max text
    /// shown. An empty array updates nothing.
    /// </summary>
    private void RefreshWingProperty(string[] property, float[] proValues, string[] nextProperty, float[] nextValues)
    {
        curLeftProperty = string.Empty;
        curRightProperty = string.Empty;
        curOddsProperty = string.Empty;
        nextLeftProperty = string.Empty;
        nextRightProperty = string.Empty;
        nextOddsProperty = string.Empty;
        if (proValues.Length > 0)
        {
            for (int i = 0; i < proValues.Length; i++)
            {
                if (i > 6)
                {
                    if(proValues[i] != 0)
                    curOddsProperty += GetOddsString(property[i], proValues[i]);
                }
                else if (i % 2 == 0)
                {
                    if (proValues[i] != 0)
                    {
                        curLeftProperty += GetProString(property[i], proValues[i]);
                    }
                }
                else if (i % 2 != 0)
                {
                    if (proValues[i] != 0)
                    curRightProperty += GetProString(property[i], proValues[i]);
                }
            }
            RefreshPropertyLabels(curLeftProperty, curRightProperty, curOddsProperty);
            if (nextProperty == null || nextValues == null)
            {
                GUIHelper.ShowActive(WingAccessor.m_wing_upgrade_SliderLabel.gameObject.transform,false);
                WingAccessor.m_upgrade_explain.text = GUIHelper.ParseStringTable(1050277);
                return;
            }
            for (int i = 0; i < nextValues.Length; i++)
            {
                if (i % 2 == 0)
                {
                    nextLeftProperty += GetProString(nextProperty[i], nextValues[i]);
                }
                else
                {
                    nextRightProperty += GetProString(nextProperty[i], nextValues[i]);
                }
            }
        }
    }

    /// <summary>
    /// NGUI color markup: title Attack with 12 gives [FFC766]Attack[-][FFECB4]+12[-] followed by a
    /// newline.
    /// </summary>
    private string GetProString(string _proTitle, float _v)
    {
        return "[FFC766]" + _proTitle + "[-][FFECB4]+" + _v+"[-]\n";
    }
    private string GetOddsString(string _proTitle, float _v)
    {
        return "[00FF00]" + _proTitle + "[-][FFECB4]+" + _v +"[-]\n";
    }

    private void RefreshPropertyLabels(string leftS, string rightS,string oddS, bool isMax = false)
    {
        WingAccessor.m_wing_propertyLabel.text = leftS;
        WingAccessor.m_wing_rightProperty.text = rightS;
        WingAccessor.m_wing_oddsProperty.text = oddS;
    }

    /// <summary>
    /// Colors the upgrade gold cost white when owned gold covers it and red otherwise.
    /// </summary>
    private void RefreshWingCostLabel()
    {
        if (WingAccessor == null || 
            MyPlayerInfo.Instance().wingData == null || 
            MyPlayerInfo.Instance().wingData.cfg == null) return;
        var cost = MyPlayerInfo.Instance().wingData.cfg.cost_wing_gold;
        var coinOwn = (int)MyPlayerInfo.Instance().MyAssetProperty.gold;
        if (coinOwn >= cost)
        {
            WingAccessor.m_wing_upgradeCostLabel.color=Color.white;
        }
        else
        {
            WingAccessor.m_wing_upgradeCostLabel.color=Color.red;
        }
    }

    /// <summary>
    /// Writes rank-level, for example 3-7, on the equipment label and the name plus Lv and level on
    /// the wing menu.
    /// </summary>
    private void RefreshWingName(string name, int rank, int level)
    {
		ActorHelper.FindChild(m_accessor.m_Equip, "WingLevellimitLabel").gameObject.GetComponent<UILabel>().text = rank + "-" + level;
        WingAccessor.m_wing_name.text = name + "Lv" + level.ToString();
        string strRank = rank.ToString();
        WingAccessor.m_wing_rank.text = strRank; 
        
    }
    private void ActiveUpgradebtn(bool active)
    {

    }

    /// <summary>
    /// Loads the effect under root and swaps the shader of its first mesh renderer; a failed load
    /// or missing renderer is caught and logged instead of thrown.
    /// </summary>
    private void PlayVfx(string vfxPath, Transform root)
    {
        try
        {
            if (string.IsNullOrEmpty(vfxPath))
                return;
            var prefab = GUIHelper.LoadGUIPrefab(vfxPath);
            var t = prefab.transform;
            t.parent = root;
            t.localPosition = Vector3.zero;
            t.localScale = Vector3.one;
            var mrs = t.GetComponentInChildren<MeshRenderer>();
            mrs.material.shader = Shader.Find("Particles/AdditiveNGUI_60");
        }
        catch (Exception e)
        {
            Logger.Log(string.Format("播放特效文件({0})失败,错误信息:{1}", vfxPath, e.Message));
        }
    }
    private string successVfx = "Prefabs/VFX/ui/ui_success";
    /// <summary>
    /// Plays the upgrade effect at scale 3 and sets the shader of each mesh renderer under the
    /// effect root.
    /// </summary>
    public void PlayupgradeVfx()
    {
        GUIHelper.PlayVFXByName(upgradeVfx, WingAccessor.m_updateVfxRoot, new Vector3(3f, 3f, 3f), Vector3.zero,2f);
        var mrs = WingAccessor.m_updateVfxRoot.GetComponentsInChildren<MeshRenderer>();
        foreach (var mr in mrs)
        {
            mr.material.shader = Shader.Find("Particles/AdditiveNGUI_60");
        }
    }
    private string upgradeVfx = "ui_gem_break";
    private void ActiveProBtn(bool active)
    {
    }
    /// <summary>
    /// Fills the bless bar and switches the button between adding soul and upgrading. Bless is
    /// failreturn plus bless: 30 and 20 against a maximum of 200 fill a quarter. While bless is
    /// below the maximum the button adds soul; at the maximum it shows the gold and item cost.
    /// Exceptions are logged.
    /// </summary>
    private void RefreshWingUpgradeinfo(int failreturn, int bless, int upgradeMaxBless, int upgradeCost, int ownWingSoul,bool levelUp, bool bPlayVfx, float successRate)
    {
        try
        {
            Logger.Log("*******RefreshWingUpgradeinfo : bless " + bless + "  upgradeMaxBless " + upgradeMaxBless + " upgradeCost " + upgradeCost + " ownWingSoul " + ownWingSoul);
            wingMaxBless = upgradeMaxBless;
            curBless = failreturn + bless;
            var v = (float)curBless / (float)upgradeMaxBless;
            // A fill of zero or less is set to -2 instead of the ratio.
            if (v <= 0)
            {
                WingAccessor.m_texUpdate.amount = -2;
            }
            else
            {
                WingAccessor.m_texUpdate.amount = v;
            }
            if (bPlayVfx)
            {
                PlayVfx(successVfx, m_accessor.transform);
            }
            WingAccessor.m_wing_upgrade_SliderLabel.text = successRate.ToString()+"%";
            var color = ownWingSoul >= upgradeCost ? "[FFFFFF]" : "[FF0000]";
            var s = CheckAddOrUpgrade() ? GUIHelper.ParseStringTable(1018011, (upgradeMaxBless - curBless).ToString()) : GUIHelper.ParseStringTable(1018012);
            WingAccessor.m_upgrade_explain.text = s;
            var iconSprite = ActorHelper.FindChild(WingAccessor.m_AddWingBtn.transform, "icon").GetComponent<UISprite>();
            // Adding-soul state: only the owned soul count shows, the cost labels are hidden and
            // the button effect destroyed.
            if (CheckAddOrUpgrade())
            {
                
                WingAccessor.m_wing_upgradeSoulLabel.text = color + ownWingSoul;
                WingAccessor.m_wing_upgradeSoulLabel.transform.localPosition = new Vector3(32f, -40f, 0);
                WingAccessor.m_wing_upgradeCostLabel.gameObject.SetActive(false);
                WingAccessor.m_wing_xiaohao.gameObject.SetActive(false);
                WingAccessor.m_wing_upgradeItemLabel.gameObject.SetActive(false);
                iconSprite.atlas = UIAtlasManager.Ins.GetAtlas("ItemAtlasRef");
                iconSprite.spriteName = "chihun_68";
                if (Vfxgo != null)
                {
                    GameObject.Destroy(Vfxgo.gameObject);

                }
                GUIHelper.ShowActive(WingAccessor.m_UpBtnVFX.parent,false);

            }
            else
            {
                // Upgrade state: each cost shows only when nonzero, and the item label sits 30
                // higher when there is no gold cost line above it.
                var cost = MyPlayerInfo.Instance().wingData.cfg.cost_wing_gold;
                var costitem = MyPlayerInfo.Instance().wingData.cfg.cost_ranking_item_num;
                var ownitem = BagManager.Instance().getItemTotalNum(12040);
                var coinOwn = (int)MyPlayerInfo.Instance().MyAssetProperty.gold;
                if (cost != 0 || costitem != 0)
                {
                    WingAccessor.m_wing_xiaohao.gameObject.SetActive(true);
                }
                if (cost != 0)
                {
                    WingAccessor.m_wing_upgradeCostLabel.gameObject.SetActive(true);
                    WingAccessor.m_wing_upgradeCostLabel.text = cost.ToString();
                    if (coinOwn >= cost)
                    {
                        WingAccessor.m_wing_upgradeCostLabel.color = Color.white;
                    }
                    else
                    {
                        WingAccessor.m_wing_upgradeCostLabel.color = Color.red;
                    }
                    WingAccessor.m_wing_upgradeItemLabel.transform.localPosition = new Vector3(278f, -193f, 0);
                }
                else
                {
                    WingAccessor.m_wing_upgradeCostLabel.gameObject.SetActive(false);
                    WingAccessor.m_wing_upgradeItemLabel.transform.localPosition = new Vector3(278f, -163f, 0);
                }
                if (costitem != 0)
                {
                    WingAccessor.m_wing_upgradeItemLabel.gameObject.SetActive(true);
                    WingAccessor.m_wing_upgradeSoulLabel.text = GUIHelper.ParseStringTable(1050278);
                    if (ownitem >= costitem)
                        WingAccessor.m_wing_upgradeItemLabel.text = ownitem.ToString() + "/" + costitem.ToString();
                    else
                        WingAccessor.m_wing_upgradeItemLabel.text =   "[ff0000]"+ownitem.ToString()+ "[-]/" + costitem.ToString();
                }
                else
                {
                    WingAccessor.m_wing_upgradeItemLabel.gameObject.SetActive(false);
                    WingAccessor.m_wing_upgradeSoulLabel.text = GUIHelper.ParseStringTable(1050279);
                }
                WingAccessor.m_wing_upgradeSoulLabel.transform.localPosition = new Vector3(32f, 0, 0);

                iconSprite.atlas = UIAtlasManager.Ins.GetAtlas("MUMainAtlasRef");
                iconSprite.spriteName = "winglvup";
                // The button effect is made once and kept until the adding state destroys it; its
                // first two renderers get the NGUI particle shader.
                if (Vfxgo == null)
                {
                    Vfxgo =
                        GUIHelper.PlayVFXByName("ui_power_blue", WingAccessor.m_updateVfxRoot, new Vector3(1.2f, 1.2f, 1.2f), new Vector3(0.05f, 0f, 0f)).transform;
                    var mrs = Vfxgo.GetComponentsInChildren<MeshRenderer>();
                    mrs[0].material.shader = Shader.Find("Particles/AdditiveNGUI_60");
                    mrs[1].material.shader = Shader.Find("Particles/AdditiveNGUI_60");
                }
				GUIHelper.ShowActive(WingAccessor.m_UpBtnVFX.parent, true);
                WingAccessor.SetUpBtnNGUIShander();
            }

            // A preview of another rank is dropped in favour of the owned wing once new upgrade
            // data arrives.
            if (curWingCfg != null && curWingCfg.rank != MyPlayerInfo.Instance().wingData.cfg.rank)
            {
                curWingCfg = MyPlayerInfo.Instance().wingData.cfg;
                ChangeWingPreview(curWingCfg);
            }
            // The daily countdown's row shows only while failreturn is nonzero.
            if (failreturn != 0)
            {
                WingAccessor.m_wing_deltime.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                WingAccessor.m_wing_deltime.transform.parent.gameObject.SetActive(false);
            }
        }
        catch (System.Exception err)
        {
            Logger.Log(err.Message);
        }
    }

    /// <summary>
    /// Puts the wing model into camera 0's view. If the view already has a texture the model joins
    /// the existing camera with the archer scale; otherwise a 1024 square render texture view is
    /// built with a scale by JobType: 0 warrior, 1 magician, 2 archer, 3 CIKE. A null model clears
    /// wingModleActor.
    /// </summary>
    private void AddWingDisplay(GameObject modle)
    {
        if (modle != null)
        {
            wingModleActor = modle.GetComponent<LocalPlayerUI>();
            var cameraController = UIModleCameraController.GetUIModleCameraCtr(0);
            if (wingAccessor.m_wing_modleView.IsHasUITex() &&
                cameraController != null)
            {
                cameraController.AttachModle(modle,
                        modelPosWithWing,
                        modelRotWithWing,
                        ARCHER_modelScaleWithWing);
            }
            else 
            {
                GUIHelper.UIModleViewParm uiModleViewParmTemp = new GUIHelper.UIModleViewParm();
                uiModleViewParmTemp.modlecameraControllerIndex = 0;
                uiModleViewParmTemp.renderTexWidth = 1024;
                uiModleViewParmTemp.renderTexHeight = 1024;
                uiModleViewParmTemp.modle = modle;
                uiModleViewParmTemp.modlePos = modelPosWithWing;
                uiModleViewParmTemp.modleRot = modelRotWithWing;
                if (MyPlayerInfo.Instance().JobType == 0)
                {
                    uiModleViewParmTemp.modleScale = WARRIOR_modelScaleWithWing;
                }
                else if (MyPlayerInfo.Instance().JobType == 2)
                {
                    uiModleViewParmTemp.modleScale = ARCHER_modelScaleWithWing;
                }
                else if (MyPlayerInfo.Instance().JobType == 1)
                {
                    uiModleViewParmTemp.modleScale = MAGICIAN_modelScaleWithWing;
                }
                else if (MyPlayerInfo.Instance().JobType == 3)
                {
                    uiModleViewParmTemp.modleScale = CIKE_modelScaleWithWing;
                }
                uiModleViewParmTemp.cameraBgColor = GUIHelper.MakeColor(0, 0, 0, 255);
                uiModleViewParmTemp.modleview = wingAccessor.m_wing_modleView;
                uiModleViewParmTemp.viewPlanePos = Vector3.zero;
                uiModleViewParmTemp.viewPlaneDepth = 2;
                uiModleViewParmTemp.viewPlaneSize = new Vector2(480f, 480f);
                uiModleViewParmTemp.useRTT = true;
                GUIHelper.CreateUIModleView(uiModleViewParmTemp);
            }
            RefreshModelDisplay(MyPlayerInfo.Instance().wingData.refWingData.isShow);
            wingAccessor.m_spinWithMouse.target = modle.transform;
        }
        else
        {
            wingModleActor = null;
        }
    }
    #region Wing Button
    /// <summary>
    /// Opens the wing menu: marks it open so ShowWingRoots takes effect, asks for wing data locally
    /// and from the server, starts the daily countdown and closes an open guardian panel.
    /// </summary>
    private void WingBtnOnClick()
    {
        wingMenuOpened = true;
        GUIGlobalEventHandler.Instance().RequestWingData();
        GUIGlobalEventHandler.Instance().RequestWingDataFromServer();
        SetWingTimeCoolDown();
        if (GuardianIsShow)
        {
            HandlePetBtnClick();
        }
    }

    /// <summary>
    /// Daily reset reached: with auto on, pressing stops and a message shows; wing data is
    /// refetched and the next countdown started.
    /// </summary>
    private void DelTimeFinish()
    {
        if (_auto)
        {
            GUIGlobalEventHandler.Instance().AddWingSoulOnPressing(false);
            ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.ONLY_OK, GUIHelper.ParseStringTable(1018014));
        }
        GUIGlobalEventHandler.Instance().RequestWingDataFromServer();
        SetWingTimeCoolDown();
    }

    /// <summary>
    /// Counts down to the next midnight by server time: at 18:30:00 that is 5.5 hours, 19800
    /// seconds, and DelTimeFinish restarts it. It reads the wingAccessor field, so the wing menu
    /// must already be loaded.
    /// </summary>
    private void SetWingTimeCoolDown()
    {
        var now = MComm.CommIns.GetSrvTime();
        var leftTimeSpan = now.Date.AddHours(24) - now;
        var cool = TimeCoolDown.Begin(wingAccessor.m_wing_deltime, (uint)leftTimeSpan.TotalSeconds);
        cool.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanHMS;
        cool.postfix = GUIHelper.ParseStringTable(1018013);
        cool.OnFinish = DelTimeFinish;
    }

    /// <summary>
    /// Shows or hides the wing icon's parent. Locked, the label shows the opening level text
    /// followed by a countdown; unlocked, it shows the owned wing's rank-level at a fixed position.
    /// </summary>
    private void SetActiveWingIcon(bool active)
    {
		m_accessor.m_wing_icon.gameObject.transform.parent.gameObject.SetActive(active);
        var trans = ActorHelper.FindChild(m_accessor.m_Equip, "WingLevellimitLabel");
        var label = trans.gameObject.GetComponent<UILabel>();
        if (!active)
        {
            label.text = string.Format(GUIHelper.ParseStringTable(1050173), WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.WING_OPEN).parValue);
            OnWingOpenTimeChange();
        }
        else
        {
            label.text = MyPlayerInfo.Instance().wingData.cfg.rank + "-" + MyPlayerInfo.Instance().wingData.cfg.level;
            label.transform.localPosition = new Vector3(197f, 161f, 0);
        }
    }

    // While the wing is locked, the lock label counts down the time left until the free wing can
    // be activated (as the last wing info gave it) after the level it needs; at 0 it says so.
    private void OnWingOpenTimeChange()
    {
        bool valid = false;
        double leftSeconds = MyPlayerInfo.Instance().GetWingLeftTime(ref valid);
        if (!valid)
        {
            return;
        }
        if (leftSeconds > 0)
        {
            UILabel label = ActorHelper.FindChild(m_accessor.m_Equip, "WingLevellimitLabel").GetComponent<UILabel>();
            TimeCoolDown cool = TimeCoolDown.Begin(label, (uint)leftSeconds);
            cool.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanHMS;
            // The countdown keeps the lock text already on the label as its prefix.
            cool.coolTimePrefix = label.text + " ";
            cool.OnFinish = OnWingOpenTimeFinish;
        }
        else
        {
            OnWingOpenTimeFinish();
        }
    }

    /// <summary>
    /// Replaces the countdown with the ready text.
    /// </summary>
    private void OnWingOpenTimeFinish()
    {
        var up = ActorHelper.FindChild(m_accessor.m_Equip, "WingLevellimitLabel").GetComponent<UILabel>();
        up.text = GUIHelper.ParseStringTable(1050280);
    }
    private void ExitWingBtnOnClick()
    {
        if (CheckAutoWingHint())
            return;
        HandleCloseWingMenu();
    }

    /// <summary>
    /// Closing only hides the roots; the loaded wing menu stays for the next open.
    /// </summary>
    private void HandleCloseWingMenu()
    {
        wingMenuOpened = false;
        GUIHelper.HideTransform(m_accessor.m_wing_root);
        GUIHelper.HideTransform(m_accessor.m_wingDevilBlockRoot);
    }
    private void ActiveWingBtnOnClick()
    {
        if (CheckAutoWingHint())
            return;
        GUIGlobalEventHandler.Instance().ActiveWing();
    }
    private void ShowWingBtnOnClick()
    {
        if (CheckAutoWingHint())
            return;
        GUIGlobalEventHandler.Instance().ShowWing(!mCurWingShow);
    }
    private void UpgradeBtnOnClick()
    {
    }
    /// <summary>
    /// Each click adds soul once. From the third click with no press in between a tip about
    /// pressing shows; a press resets the count.
    /// </summary>
    private void AddWingSoulEvent(GameObject go)
    {
        Logger.Log("AddWingSoulEvent");
        GUIGlobalEventHandler.Instance().AddWingSoulOnPressing(false);
        ClickCount++;
        if (ClickCount > 2)
        {
            WingAccessor.PressingTipRoot.gameObject.SetActive(true);
        }
        else
        {
            WingAccessor.PressingTipRoot.gameObject.SetActive(false);
        }
    }
    private int ClickCount = 0;
    private bool HasPressing;
    private bool ShowAutoWingHint;
    /// <summary>
    /// Holding the button adds soul continuously, only while bless is below the maximum; it hides
    /// the tip and resets the click count.
    /// </summary>
    private void HandlePressingAddWingSoulEvent(GameObject go, bool pressing)
    {
        if (!CheckAddOrUpgrade()) return;
        Logger.Log("HandlePressingAddWingSoulEvent : " + pressing);
        GUIGlobalEventHandler.Instance().AddWingSoulOnPressing(pressing);

        if (ClickCount > 2)
        {
            WingAccessor.PressingTipRoot.gameObject.SetActive(false);
        }
        ClickCount = 0;
    }

    /// <summary>
    /// True while bless is below the maximum, meaning soul can still be added; false means the wing
    /// is at the upgrade step.
    /// </summary>
    private bool CheckAddOrUpgrade()
    {
        return curBless < wingMaxBless;
    }

    private  void ActiveWingManualBtn(bool active)
    {
        GUIHelper.SetButtonActive(active,WingAccessor.m_manualBtnVisitor.buttons[0]);
    }

    

    #endregion

    public bool CheckAutoWingHint()
    {
        return false;
    }

    private void HandleOnWingAutoUpgrade(bool auto)
    {
    }
    /// <summary>
    /// Closes an open wing menu and returns false, so callers go on with their own action.
    /// </summary>
    private bool OpenOtherAndCloseWing()
    {
        if (wingMenuOpened)
            ExitWingBtnOnClick();
        return false;
    }
    #endregion

    #region Cache
	private void DressButtonOnClick()
	{
        SuperWingManager.Instance().OnEnter();
	}
    #endregion

    #region DevilAngle

    private GuardianAccessor guardianAccessor;
    private bool GuardianIsShow;
    /// <summary>
    /// Guardian panel loaded on first read under the guardian root, reporting button clicks to this
    /// object and slider stops to GuardianMoveEndEvent.
    /// </summary>
    private GuardianAccessor GuardianAccessor
    {
        get {
            if (guardianAccessor == null)
            {
                var vfx = GUIHelper.LoadGUIPrefab("GUIPrefabs/DevilMenu");
                var parent = vfx.transform;
                parent.parent = m_accessor.m_GuardianRoot;
                parent.localPosition = Vector3.zero;
                parent.localRotation = Quaternion.identity;
                parent.localScale = Vector3.one;
                guardianAccessor = vfx.GetComponent<GuardianAccessor>();
                guardianAccessor.RegistButtonReciever(gameObject, GuardianMoveEndEvent);
            }
            return guardianAccessor; 
        }
    }
    /// <summary>
    /// Forwarded only while the panel is shown, so this event does not create the panel.
    /// </summary>
    private void RefreshGuardianMenuInfo(bool active,int curType)
    {
        if(GuardianIsShow)
            GuardianAccessor.RefreshMenu(active, curType);
    }

    /// <summary>
    /// Shows the panel, requests its data, waits a frame, then slides the middle root to
    /// MoveRootEnd in 0.5 s; the right side is hidden just before the slide ends.
    /// </summary>
    private IEnumerator MoveToShow()
    {
        GUIHelper.ShowActive(GuardianAccessor.transform, true);
        GUIGlobalEventHandler.Instance().RequestDevilData();
        yield return new WaitForEndOfFrame();
        TweenPosition.Begin(m_accessor.m_middleMoveRoot, 0.5f, MoveRootEnd);
        yield return new WaitForSeconds(0.49f);
        GUIHelper.ShowActive(m_accessor.m_Right, false);
    }
    /// <summary>
    /// Reverse order: the right side comes back first and the panel is hidden only after the slide
    /// back.
    /// </summary>
    private IEnumerator MoveToHide()
    {
        GUIHelper.ShowActive(m_accessor.m_Right, true);
        yield return new WaitForEndOfFrame();
        TweenPosition.Begin(m_accessor.m_middleMoveRoot, 0.5f, MoveRootOri);
        yield return new WaitForSeconds(0.49f);
        GUIHelper.ShowActive(GuardianAccessor.transform, false);
    }

    /// <summary>
    /// A positive time starts a countdown and shows the guardian's effect text, or a default text
    /// when there is no guardian. Zero shows one of two texts picked by invalid, and the flag is
    /// kept so reopening the panel redraws that state.
    /// </summary>
    private void RefreshDevilLeftTime(uint newLeftTime,bool invalid=false)
    {
        showInvalidGuardian = invalid;
        if (newLeftTime > 0)
        {
            var timer = TimeCoolDown.Begin(m_accessor.m_devilRemainTime, newLeftTime);
            timer.mTimeType = TimeCoolDown.TimeType.FromateTimeSpan_DH_HM_MS_zh;
            var devilData = MyPlayerInfo.Instance().guardianData;
            if (devilData != null)
            {
                m_accessor.m_devilDec.text = string.Format(devilData.cfg.effect_intro, devilData.cfg.effectValue);
            }
            else
            {
                m_accessor.m_devilDec.text = GUIHelper.ParseStringTable(1001018);
            }
        }
        else
        {
            m_accessor.m_devilRemainTime.text = invalid ? GUIHelper.ParseStringTable(1050281) : GUIHelper.ParseStringTable(1050282);
            m_accessor.m_devilDec.text = GUIHelper.ParseStringTable(1001018);
        }
    }

    /// <summary>
    /// Active sets the type's icon at full color; inactive keeps the last icon at half alpha.
    /// </summary>
    private void RefreshDevilAngleState(bool active,int type)
    {
        if (active)
        {
            m_accessor.m_devilIcon.enabled = true;
            m_accessor.m_devilIcon.spriteName = GetDevilAngleIconName(type);
            m_accessor.m_devilIcon.MakePixelPerfect();
            m_accessor.m_devilIcon.color = Color.white;
        }
        else
        {
            m_accessor.m_devilIcon.color = new Color(1, 1, 1, .5f);
        }
    }
    /// <summary>
    /// Types 1, 2 and 3 fill the angle, devil and special entries, each storing its type in Index
    /// for GuardianMoveEndEvent. Other types, or a hidden panel, change nothing.
    /// </summary>
    private void SetDevilAngleInfos(int type, string name, string effectIntro, int effectValue)
    {
        if (!GuardianIsShow)
            return;
        if (type == 1)
        {
            GuardianAccessor.m_angleVisitor.labels[0].text = name;
            GuardianAccessor.m_angleVisitor.labels[1].text = string.Format(effectIntro, effectValue.ToString());
            GuardianAccessor.m_angleVisitor.sprites[0].spriteName = GetDevilAngleIconName(type);
            GuardianAccessor.m_angleVisitor.sprites[0].MakePixelPerfect();
            GuardianAccessor.m_angleVisitor.Index = type;
        }
        else if (type == 2)
        {
            GuardianAccessor.m_devilVisitor.labels[0].text = name;
            GuardianAccessor.m_devilVisitor.labels[1].text = string.Format(effectIntro, effectValue.ToString());
            GuardianAccessor.m_devilVisitor.sprites[0].spriteName = GetDevilAngleIconName(type);
            GuardianAccessor.m_devilVisitor.sprites[0].MakePixelPerfect();
            GuardianAccessor.m_devilVisitor.Index = type;
        }
        else if (type == 3)
        {
            GuardianAccessor.m_specialGuardians.labels[0].text = name;
            GuardianAccessor.m_specialGuardians.labels[1].text = string.Format(effectIntro, effectValue.ToString());
            GuardianAccessor.m_specialGuardians.sprites[0].spriteName = GetDevilAngleIconName(type);
            GuardianAccessor.m_specialGuardians.sprites[0].MakePixelPerfect();
            GuardianAccessor.m_specialGuardians.Index = type;
        }
    }

    /// <summary>
    /// When the slider stops, the entry at its current index is sent as the selected guardian by
    /// its stored type.
    /// </summary>
    private void GuardianMoveEndEvent()
    {
        var guardianSlider = GuardianAccessor.sliderPage;
        var idx = guardianSlider.curIndex;
        var v = guardianSlider.m_members[idx].GetComponent<UIVisitor>();
        if (v != null)
        {
            GUIGlobalEventHandler.Instance().SelectGuardian(v.Index);
        }

    }

    /// <summary>
    /// Unknown types fall back to the type 1 icon.
    /// </summary>
    private string GetDevilAngleIconName(int type)
    {
        if (type == 1)
        {
            return "xiaoermo_68";
        }
        else if (type == 2)
        {
            return "xiaotianshi_68";
        }
        else if (type == 3)
        {
            return "xiaodan_68";
        }
        return "xiaoermo_68";
    }

    private void RefreshGuardianAutoResume(bool active)
    {
    }



    private bool guardianAutoResume;

    private Vector3 MiddleOri, MiddleEnd, UpOri, UpEnd,DownOri,DownEnd;

    /// <summary>
    /// Records the resting positions of the three right roots and their slid-out targets: up 60
    /// higher, middle 250 to the right, down 60 lower; ChangeItemAnim moves between them.
    /// </summary>
    private void InitRightPoses()
    {
        UpOri = m_accessor.m_UpRoot.transform.localPosition;
        UpEnd = UpOri + Vector3.up * 60;
        MiddleOri = m_accessor.m_middleRoot.transform.localPosition;
        MiddleEnd = MiddleOri + Vector3.right * 250;
        DownOri = m_accessor.m_DownRoot.transform.localPosition;
        DownEnd = DownOri + Vector3.down*60;
    }
	/// <summary>
	/// Middle move root positions for the guardian slide.
	/// </summary>
	private	Vector3 MoveRootOri = Vector3.zero;
    private	Vector3 MoveRootEnd = new Vector3(247,0,0);

    private float dur = 0.25f;
	private void PetBtnOnClick()
	{
        if (OpenOtherAndCloseWing())
            return;
        HandlePetBtnClick();
	}
    /// <summary>
    /// Toggles the panel. init is read before StartCoroutine runs MoveToShow up to its first yield,
    /// which creates the accessor, so it tells whether this is the first open; that open asks for
    /// guardian data a second time.
    /// </summary>
    private void HandlePetBtnClick()
    {
        var init = guardianAccessor == null;
        if (GuardianIsShow)
        {
            StartCoroutine(MoveToHide());
        }
        else
        {
            StartCoroutine(MoveToShow());
            if (showInvalidGuardian)
                RefreshDevilLeftTime(0);
        }
        GuardianIsShow = !GuardianIsShow;
        if (init) 
            GUIGlobalEventHandler.Instance().RequestDevilData();
    }


    private void SetGRInfo(GuardianItem gi, uint cost, uint own)
    {
        gi.CostLabel.text = "x" + cost;
        gi.CountLabel.text = GUIHelper.ParseStringTable(1050283) + own;
    }

    private void GuardianAutoBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().SetGuardianAutoResume(!guardianAutoResume);
    }

    private void UseGuardianAutoBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().GuardianResume();
    }
    #endregion

    #region OperationType
    private Vector3 GemRightOri = new Vector3(260f, 0f, 0f);
    private bool rightTagIsShow = true;

    /// <summary>
    /// Marks the animation as running before starting it; ChangeItemAnim clears the flag.
    /// </summary>
    private void PlayChangeItemAnim(Action action)
    {
        ShowHintIsPlaying = true;
        StartCoroutine(ChangeItemAnim(action));
    }
	
    /// <summary>
    /// True during the guide whose config ID is 2 while in decompose mode; the mode then cannot be
    /// changed.
    /// </summary>
    private bool InDescomposeGuide()
    {
        if (TSingleton<GuideHandler>.Instance(true, false).InGuide && 
            TSingleton<GuideHandler>.Instance(true, false).GuideCfg.ID == 2 && 
            m_operationType == E_OperationType.DESCOMPOSE)
        {
            return true;
        }
        return false;
    }
    E_Tag lastRevertTag;
    /// <summary>
    /// Switches the right side mode. During the animation or that guide the tag highlight is put
    /// back on the current mode. A switch happens when the mode differs or the bag tab changed
    /// since the last switch, so the same mode is applied again after a tab change.
    /// </summary>
    private void ChangeRightOperationType(E_OperationType type)
	{
        if (ShowHintIsPlaying || InDescomposeGuide())
        {
            ResumeLastRightTag();
            return;
        }
		if (m_operationType != type || lastRevertTag != m_tagType)
		{
            lastRevertTag = m_tagType;
			GUIHelper.HideTransform( GetRightTransform(m_operationType));
			m_operationType = type;
			GUIHelper.ShowTransform(GetRightTransform(m_operationType));
			if (m_tagType == E_Tag.Normal)
			{
				CheckOperationType();
			}
		}
		
	}

    /// <summary>
    /// The mode's int value is used as the tag index.
    /// </summary>
    private void ResumeLastRightTag()
    {
        m_accessor.m_rightTags.CurTag = (int)m_operationType;
    }

    /// <summary>
    /// INFO uses the middle root, DESCOMPOSE the down root and SELL the up root.
    /// </summary>
    private Transform GetRightTransform(E_OperationType type)
	{
		if (type == E_OperationType.INFO)
		{
			return m_accessor.m_middleRoot.transform;
		}
        else if (type == E_OperationType.DESCOMPOSE)
        {
            return m_accessor.m_DownRoot.transform;
        }
        return m_accessor.m_UpRoot.transform;
	}
	
	/// <summary>
	/// Normal tab only: selection is cleared. SELL or DESCOMPOSE hides the bag highlight and
	/// recomputes totals; INFO re-highlights the shown item or selects the first one.
	/// </summary>
	private void CheckOperationType()
    {
		if (m_tagType == E_Tag.Normal)
		{			
			m_normalBag.ClearSelected();
			m_normalBag.UpdateChecks();
			if (m_operationType != E_OperationType.INFO)
			{
                if (m_curShowItem != null&&m_curShowItem.itemRegion==E_ITEMOP_REGION_CSharp.BAG&&mHightlight!=null)
                {
                    HideHighlight();
                }
				CalculateAllCount();
			}
			else
			{
                if (m_curShowItem != null)
                {
                    ShowHighlight(m_curShowItem);
                }
                else
				{
					SelecteFirstItem();
				}
			}
		}
	}

    /// <summary>
    /// Slides the three roots out over dur (0.25 s), runs the action while they are out, slides
    /// them back and clears ShowHintIsPlaying 0.1 s after they return, about 0.6 s in all.
    /// </summary>
    IEnumerator ChangeItemAnim(Action action)
    {
        TweenPosition.Begin(m_accessor.m_middleRoot, dur, MiddleEnd);
        TweenPosition.Begin(m_accessor.m_UpRoot, dur, UpEnd);
        TweenPosition.Begin(m_accessor.m_DownRoot, dur, DownEnd);
        yield return new WaitForSeconds(dur);
        if (action != null)
        {
            action();
        }
        TweenPosition.Begin(m_accessor.m_middleRoot, dur, MiddleOri);
        TweenPosition.Begin(m_accessor.m_UpRoot, dur, UpOri);
        TweenPosition.Begin(m_accessor.m_DownRoot, dur, DownOri);
        yield return new WaitForSeconds(dur + 0.1f);
        ShowHintIsPlaying = false;
    }
    UIItem cacheShowItem = null;
    /// <summary>
    /// cacheShowItem keeps the item for ItemClickEvent's comparison, and a null item shows the
    /// empty view. _itemInfo must already exist, which the m_curShowItem read in ItemClickEvent
    /// ensures.
    /// </summary>
    private void SetShowInfo(UIItem item)
	{
        cacheShowItem = item;
        if (item != null)
        {
            GUIHelper.HideTransform(m_accessor.m_itemEmptyRoot);
            GUIHelper.ShowTransform(m_accessor.m_itemInfoRoot);
        }
        else
        {
            GUIHelper.ShowTransform(m_accessor.m_itemEmptyRoot);
            GUIHelper.HideTransform(m_accessor.m_itemInfoRoot);
        }
		_itemInfo.ShowItemInfo(item);
	}
	
	private UIItem[] GetAllSelectedItem()
	{
		return m_normalBag.GetAllSelectedItem();
	}
	
	/// <summary>
	/// Returns the right side to the info tag and INFO mode; the other right tags are enabled only
	/// on the Normal tab, and errors while enabling them are logged.
	/// </summary>
	private void ResetRightSide()
	{
		m_accessor.m_rightTags.CurTag = 0;
		ChangeRightOperationType(E_OperationType.INFO);
		try
        {
            for (int i = 0 ; i < m_accessor.m_rightTags.m_tags.Length ; i ++)
            {
                UITag tag = m_accessor.m_rightTags.m_tags[i];
                if (i == 0)
                    continue;
                GUIHelper.SetButtonActive(m_tagType == E_Tag.Normal, tag.GetComponent<UIButton>());
            }
        }
		catch(Exception e)
        {
			Logger.LogError(e.Message);
		}
	}
	
	/// <summary>
	/// Picks the first item of the current tab and sends it through ItemClickEvent, so it can also
	/// close the guardian panel. On the Normal tab a first item that is already shown is
	/// re-highlighted here; on the gem tab the highlight is switched off and on.
	/// </summary>
	private void SelecteFirstItem()
	{
		UIItem item = null;
		if (m_tagType == E_Tag.Normal)
		{
			item = m_normalBag.GetFirstItem();
            if (item == m_curShowItem)
            {
                ShowHighlight(m_curShowItem);
            }
		}
		else if (m_tagType == E_Tag.Gem)
		{
			item = m_GemBag.GetFirstItem();
            if(mHightlight!=null&&item!=null)
            {
                GUIHelper.ShowActive(mHightlight, false);
                GUIHelper.ShowActive(mHightlight, true);
            }
		}
		else if (m_tagType == E_Tag.PetChip)
		{
            item = m_PetChipBag.GetFirstItem();
		}
        ItemClickEvent(item);
	}
    
	
	private void RefreshDecomposeCounts(int getCount)
	{
		m_accessor.m_DecomposeCount.text = getCount.ToString();
	}
	
	private void RefreshSellCount(int _v)
	{
		m_accessor.m_SellCount.text = _v.ToString();
	}
	
	/// <summary>
	/// SELL totals the SellValue of selected items: 3 items worth 100, 50 and 25 put 3 in the count
	/// text and 175 in the sell label. DESCOMPOSE shows the count and asks for a preview that
	/// returns through RefreshDecomposeCounts; with no selection the count is 0. INFO does nothing.
	/// </summary>
	private void CalculateAllCount()
	{
		if (m_operationType == E_OperationType.SELL)
		{
			int getCount = 0;
			int itemsCount = 0;
			UIItem[] selectedItems = m_normalBag.GetAllSelectedItem();
			if (selectedItems != null)
			{
				itemsCount = selectedItems.Length;
				if (itemsCount > 0)
				{
					for (int i = 0 ; i < itemsCount ; i ++)
					{
						getCount += selectedItems[i].SellValue;
					}
				}
			}
            m_accessor.m_SellSelectedCount.text = string.Format(GUIHelper.ParseStringTable(1050284),itemsCount.ToString());
			RefreshSellCount(getCount);
		}
		else if (m_operationType == E_OperationType.DESCOMPOSE)
		{
			UIItem[] selectedItems = m_normalBag.GetAllSelectedItem();
			int count = 0;
			if (selectedItems != null)
			{
				count = selectedItems.Length;
			}
            m_accessor.m_DecomposeSelectedCount.text = string.Format(GUIHelper.ParseStringTable(1050285), count.ToString());
			if (selectedItems != null)
			{
                GUIGlobalEventHandler.Instance().RequestDecomposePreview(selectedItems);
			}
			else
			{
				RefreshDecomposeCounts(0);
			}
		}
    }

    #region ui handler
    private void HandleOnRefreshDust(int dust)
    {
        m_accessor.m_piecesLabel.text = GUIHelper.ParseStringTable(1050286) + dust.ToString();
    }
	/// <summary>
	/// A decompose result recomputes totals only if the Normal tab is still in decompose mode.
	/// </summary>
	private void RefreshDecomposedData()
	{
		if (m_tagType == E_Tag.Normal)
		{
			if (m_operationType == E_OperationType.DESCOMPOSE)
			{
				CalculateAllCount();
			}
		}
	}
#endregion

	#endregion
	
	#region Tags_OnClickEvent
	// 背包
	private void BagTagOnTagClick()
	{
        OpenTagMenu(m_accessor.m_NormalBagTrans);
    }
	
	// 珠寶標籤
	private void GemTagOnTagClick()
	{
		// The gem bag is requested only on the first visit; InitGemBagItems ignores data until
		// this flag is set.
		if (!InitBag[1])
        {
			InitBag[1] = true;
			GUIGlobalEventHandler.Instance().RequestBag(BagUI.E_Tag.Gem);
		}
		OpenTagMenu(m_accessor.m_GemBagTrans);
	}

    private void PetChipTagOnTagClick()
    {
        // Same first-visit request for the pet chip bag.
        if (!InitBag[2])
        {
            InitBag[2] = true;
            GUIGlobalEventHandler.Instance().RequestBag(BagUI.E_Tag.PetChip);
        }
        OpenTagMenu(m_accessor.m_PetChipBagTrans);
    }
    #endregion

    #region RightTags_OnClickEvent
    /// <summary>
    /// Right tag clicks go through ChangeRightOperationType, which can refuse the change.
    /// </summary>
    private void BagInfoTagOnTagClick()
    {
        ChangeRightOperationType(E_OperationType.INFO);
    }
    
    
    private void BagSellTagOnTagClick()
    {
        ChangeRightOperationType(E_OperationType.SELL);
    }
    
    
    private void BagDecomposeTagOnTagClick()
	{
		ChangeRightOperationType(E_OperationType.DESCOMPOSE);
	}
    #endregion

    #region Button_OnClickEvent

    // 人物面板
    private void AttributeBtnOnClick()
    {
        if (OpenOtherAndCloseWing())
            return;
         GUIGlobalEventHandler.Instance().RequestAttributeInfo();
    }

	
	// 使用按鈕被點擊到
	public void UseBtnOnClick(bool batch = false)
	{
		// Uses the shown item. Types strictly between NONE and BEAD are equipped by dropping their
		// bag slot onto the matching equipment slot; types above BEAD are used as props; BEAD and
		// NONE do nothing.
		if (m_curShowItem == null) return;
        usePropsCache = -1;
		if (m_curShowItem.Cfg.type < (uint)(ItemConfigManager.E_ITEM_TYPE.BEAD) && m_curShowItem.Cfg.type > (uint)(ItemConfigManager.E_ITEM_TYPE.NONE))
		{
			int _index = m_curShowItem.Index;
			E_UI_ITEMS_EQUIP _pos = m_curShowItem.EquipSlot;

			GUIEquipmentSlot _slot = m_equipmentHandler.GetEquipmentSlot(_pos);
            // SHUXING items with sub type SHUZHI choose a ring slot. With a left ring worn and a
            // positive simulated power change against it, the right ring is checked and chosen if
            // its change is positive too; otherwise left. The choice replaces the default slot
            // only if empty: left worn, right empty, both positive sends the drop to RingRight.
            if (m_curShowItem.Cfg.type == (uint)ItemConfigManager.E_ITEM_TYPE.SHUXING&&m_curShowItem.Cfg.sub_type ==(uint)ItemConfigManager.E_ITEM_SUBTYPE.SHUZHI)
            {
                UIItem leftItem;
                int leftPower=0;
                var rightPos = E_UI_ITEMS_EQUIP.RingLeft;
                leftItem = BagManager.Instance().getEquipByPos(E_UI_ITEMS_EQUIP.RingLeft);
                leftPower = BagManager.Instance().SimulateCalculatePower(leftItem, m_curShowItem);
                if (leftItem != null && leftPower > 0)
                {
                    leftItem = BagManager.Instance().getEquipByPos(E_UI_ITEMS_EQUIP.RingRight);
                    leftPower = BagManager.Instance().SimulateCalculatePower(leftItem, m_curShowItem);
                    if (leftPower > 0)
                    {
                        rightPos = E_UI_ITEMS_EQUIP.RingRight;
                    }
                }
                else
                {
                    rightPos = E_UI_ITEMS_EQUIP.RingLeft;
                }
                var rslot = m_equipmentHandler.GetEquipmentSlot(rightPos);
                if (rslot != null && rslot.RealItem == null)
                {
                    _slot = rslot;
                    _pos = rightPos;
                }

            }
			if (_slot != null)	_slot.Drop(m_normalBag.GetSlot(_index));
		}
		else if (m_curShowItem.Cfg.type > (uint)ItemConfigManager.E_ITEM_TYPE.BEAD)
		{
            // The sound index is kept only while the guardian panel is closed; useProps makes the
            // next emptied slot reselect the first item.
            if (!GuardianIsShow)
            {
                usePropsCache = m_curShowItem.Index;
            }
			useProps =  true;
			GUIGlobalEventHandler.Instance().UsePros(m_curShowItem , batch);
		}
	}
	
	private void UsePropsBtnOnClick()
	{
		UseBtnOnClick();
	}
	
	private void UseGemBtnOnClick()
	{
		UseBtnOnClick();
	}

    private GameObject BtnNextRank;

    private GameObject BtnLastRank;
    /// <summary>
    /// Steps the wing preview one rank up, or to rank 1 when nothing is previewed. The owned rank
    /// uses the owned config so its real level shows; other ranks come from the config by rank.
    /// </summary>
    private void BtnNextRankOnClick(GameObject go)
    {
        int rank;
        if (curWingCfg == null)
        {
            rank = 1;
        }
        else
        {
            rank = curWingCfg.rank + 1;
            
        }
        if (MyPlayerInfo.Instance().wingData.cfg != null)
        {
            if (rank == MyPlayerInfo.Instance().wingData.cfg.rank)
            {
                curWingCfg = MyPlayerInfo.Instance().wingData.cfg;
            }
            else
            {
                curWingCfg = GuardianConfigManager.Instance().GetWingConfigByRank(rank);
            }
        }
        else
        {
            curWingCfg = GuardianConfigManager.Instance().GetWingConfigByRank(rank);
        }
        ChangeWingPreview(curWingCfg);
    }
    /// <summary>
    /// Same as BtnNextRankOnClick, one rank down.
    /// </summary>
    private void BtnLastRankOnClick(GameObject go)
    {
        int rank;
        if (curWingCfg == null)
        {
            rank = 1;
        }
        else
        {
            rank = curWingCfg.rank - 1;
        }
        if (MyPlayerInfo.Instance().wingData.cfg != null)
        {
            if (rank == MyPlayerInfo.Instance().wingData.cfg.rank)
            {
                curWingCfg = MyPlayerInfo.Instance().wingData.cfg;
            }
            else
            {
                curWingCfg = GuardianConfigManager.Instance().GetWingConfigByRank(rank);
            }
        }
        else
        {
            curWingCfg = GuardianConfigManager.Instance().GetWingConfigByRank(rank);
        }
        ChangeWingPreview(curWingCfg);
    }

    /// <summary>
    /// Finds the preview buttons once. Nothing previewed or rank 1 hides the back button, a rank
    /// with no config after it hides the forward button; rank 1 is checked first.
    /// </summary>
    private void RefreshWingPreviewBtn()
    {
        if (BtnNextRank == null)
        {
            BtnNextRank = ActorHelper.FindChild(WingAccessor.m_wing_preview, "BtnNextRank").gameObject;
        }
        if (BtnLastRank == null)
        {
            BtnLastRank = ActorHelper.FindChild(WingAccessor.m_wing_preview, "BtnLastRank").gameObject;
        }
        if (curWingCfg == null)
        {
            BtnLastRank.SetActive(false);
            BtnNextRank.SetActive(true);
        }
        else if (curWingCfg.rank == 1)
        {
            BtnLastRank.SetActive(false);
            BtnNextRank.SetActive(true);
        }
        else if (GuardianConfigManager.Instance().GetWingConfigByRank(curWingCfg.rank + 1) == null)
        {
            BtnNextRank.SetActive(false);
            BtnLastRank.SetActive(true);
        }
        else
        {
            BtnNextRank.SetActive(true);
            BtnLastRank.SetActive(true);
        }
    }
    /// <summary>
    /// The show-wing button takes clicks only while the owned rank is previewed; curWingCfg must be
    /// set, since its rank is read.
    /// </summary>
    private void RefreshWingShowBtn()
    {
        if (MyPlayerInfo.Instance().wingData.cfg != null)
        {
            if (curWingCfg.rank == MyPlayerInfo.Instance().wingData.cfg.rank)
            {
                WingAccessor.m_ShowWingBtn.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                WingAccessor.m_ShowWingBtn.GetComponent<BoxCollider>().enabled = false;
            }
        }
        RefreshWingShowLabel();
    }
    /// <summary>
    /// Binds the config's wing to the model and shows it; at the owned rank the real show setting
    /// is sent back and applied.
    /// </summary>
    private void ChangeWing(WingConfig cfg)
    {
        ActorHelper.BindWing(wingModleActor, cfg, 0);
        NGUITools.SetLayer(wingModleActor.gameObject, 8);
        RefreshModelDisplay(true);
        if (MyPlayerInfo.Instance().wingData.cfg != null && curWingCfg.rank == MyPlayerInfo.Instance().wingData.cfg.rank)
        {
            GUIGlobalEventHandler.Instance().ShowWing(mCurWingShow);
            RefreshModelDisplay(mCurWingShow);
        }

    }
    private void ChangeWingPreview(WingConfig curWingCfg)
    {
        ChangeWing(curWingCfg);
        WingDevilManager.Instance().RefreshWingPreview(curWingCfg);
        RefreshWingName(curWingCfg.name, curWingCfg.rank, curWingCfg.level);
        RefreshWingShowBtn();
        RefreshWingPreviewBtn();
    }
    
    private void BackBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().CloseBagMenu();
    }
    
    /// <summary>
    /// No effect in INFO mode. The handler gets true in SELL and false in DESCOMPOSE, then totals
    /// are recomputed.
    /// </summary>
    private void SelectedAllEquipOnClick()
	{
		if (m_operationType == E_OperationType.INFO)    return;
		if (m_normalBag != null)
        {
			m_normalBag.SelectedUnderPurpleItem((m_operationType == E_OperationType.SELL));
		}
		CalculateAllCount();
	} 
	private void SellSelectedAllEquipOnClick()
	{
		SelectedAllEquipOnClick();
	}
	
	/// <summary>
	/// Decomposes the selected normal bag items, asking first when JudgeUnDecomposition flags one.
	/// </summary>
	private void DecompositionOnClick()
	{
		if (m_tagType != E_Tag.Normal) 	return;
        UIItem[] items = GetAllSelectedItem();
        if (items == null) return;
	    if (JudgeUnDecomposition(items))
	    {
           Helper.ShowOpMsgWithOkAndCancel(1001010,()=> GUIGlobalEventHandler.Instance().EquipmentDecompose(items) );
	    }
        else
	    {
	        GUIGlobalEventHandler.Instance().EquipmentDecompose(items);
	    }
        
	}

    /// <summary>
    /// True when any item has level 7 or more or quality above 2; an item at level 6 and quality 2
    /// passes without a prompt. Used for both decompose and sell.
    /// </summary>
    private bool JudgeUnDecomposition(UIItem[] items)
    {
        UIItem tempItem = null;
        for (int i = 0, im = items.Length; i < im; i++)
        {
            tempItem = items[i];
            if (tempItem.Level >= 7 || tempItem.Cfg.quality > 2)
            {
                return true;
            }
        }
        return false;
    }
	
	/// <summary>
	/// The sell sound plays only on the path without a prompt.
	/// </summary>
	private void SellBtnOnClick()
	{
        UIItem[] items = GetAllSelectedItem();
        if (items == null) return;
        if (JudgeUnDecomposition(items))
	    {
            Helper.ShowOpMsgWithOkAndCancel(1001011,()=> GUIGlobalEventHandler.Instance().SellItem(items) );
	    }
        else
	    {
            GUIGlobalEventHandler.Instance().SellItem(items);
            GUISFXHelper.PlaySFX(E_SfxType.chushou);
	    }
	}

    

    /// <summary>
    /// Currency and action point labels belong to the battle layout, so these handlers write them
    /// only in Battle mode.
    /// </summary>
    private void HandleOnRefreshBlueCrystal(string blueCrystal)
    {
        if (m_type == E_type.Battle)
        {
            m_accessor.m_blueCrystalLabel.text = blueCrystal;
        }
    }

    private void HandleOnRefreshRedCrystal(string redCrystal)
    {
        if (m_type == E_type.Battle)
        {
            m_accessor.m_redCrystalLabel.text = redCrystal;
        }
    }

    /// <summary>
    /// Outside Battle a coin change recolors the wing upgrade cost; reading WingAccessor here loads
    /// the wing menu if it was not loaded.
    /// </summary>
    private void HandleOnRefreshCoin(string coin)
    {
        if (m_type == E_type.Battle)
        {
            m_accessor.m_coinLabel.text = coin;
        }
        else if(WingAccessor!=null)
        {
            RefreshWingCostLabel();
        }
    }

    private void HandleRefreshActionPoint(int curPoint, int maxPoint, int count)
    {
        if (m_type == E_type.Battle)
        {
            m_accessor.m_activePointLabel.text = curPoint + "/" + maxPoint;
        }
    }
    #endregion

	#region Guide
	public enum E_GuideButtons
	{
        Wing,
        Guardian,
        Size
	}
	/// <summary>
	/// Keys are the E_GuideButtons names Wing and Guardian; Size is left out.
	/// </summary>
	protected override void InitGuideButtons()
	{
		if (m_guideButtons == null)
		{
			m_guideButtons = new Dictionary<string, Transform>();
		}
		for (int i = 0 ; i < (int)E_GuideButtons.Size ; i ++)
		{
			m_guideButtons[((E_GuideButtons)i).ToString()] = GetGuideButton((E_GuideButtons)i);
		}
	}
	
	private Transform GetGuideButton(E_GuideButtons gb)
	{
		switch (gb)
		{
            case E_GuideButtons.Wing:
                return m_accessor.m_wingBtn;
            case E_GuideButtons.Guardian:
                return m_accessor.m_GuardianBtn;
            default:
                break;
		}
		return null;
	}
    /// <summary>
    /// Only Guardian has a level label: active clears it, inactive shows the opening level text.
    /// Wing does nothing.
    /// </summary>
    private void SetGuideLevellimitLabel(E_GuideButtons gb, bool active)
    {
        switch (gb)
        {
            case E_GuideButtons.Wing:
                break;
            case E_GuideButtons.Guardian:
                if (active)
                {
                    ActorHelper.FindChild(m_accessor.m_Equip, "PetLevellimitLabel").gameObject.GetComponent<UILabel>().text = string.Empty;
                }
                else
                {
                    ActorHelper.FindChild(m_accessor.m_Equip, "PetLevellimitLabel").gameObject.GetComponent<UILabel>().text = string.Format(GUIHelper.ParseStringTable(1050173), WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GUARDIAN).parValue);

                }
                break;
            default:
                break;
        }
    }
	/// <summary>
	/// After the base handling, each given name that matches a guide button updates its level
	/// label.
	/// </summary>
	public override void ActiveGuideButtons(string[] names, bool active)
	{
		base.ActiveGuideButtons(names, active);
		if (names != null)
		{
			for (int i = 0, im = names.Length; i < im; i++)
			{
				for (int j = 0; j < (int)E_GuideButtons.Size; j++)
				{
					if (names[i] == ((E_GuideButtons)j).ToString())
					{
					    SetGuideLevellimitLabel((E_GuideButtons)j, active);
					}
				}
			}
		}
	}
	/// <summary>
	/// The callback is wrapped so a null ac is skipped; a matching name clears the level label as
	/// if activated.
	/// </summary>
	public override void ShowGuideButton(string name, bool show, EShowButtonType showbuttonType, Action ac)
	{
		base.ShowGuideButton(name, show,showbuttonType ,()=>{
			if(ac != null)
			{
				ac();
			}
		});
		if(name != null)
		{
			for (int j = 0; j < (int)E_GuideButtons.Size; j++)
			{
				if (name == ((E_GuideButtons)j).ToString())
				{
				    SetGuideLevellimitLabel((E_GuideButtons)j, true);
				}
			}
		}
		
	}
	#endregion
    /// <summary>
    /// Null before the normal bag handler exists.
    /// </summary>
    public GameObject GetEquipByUID(uint id)
    {
        if (m_normalBag != null)
        {
            return m_normalBag.GetEquipByUID(id);
        }
        return null;
    }
    /// <summary>
    /// Null before the equipment handler exists or when there is no weapon slot.
    /// </summary>
    public GameObject GetWeaponEquipPos()
    {
        if (m_equipmentHandler != null)
        {
            var e = m_equipmentHandler.GetEquipmentSlot(E_UI_ITEMS_EQUIP.Weapon);
            if (e != null)
            {
                return e.gameObject;
            }
            return null;
        }
        return null;
    }


    #region PressHint

    private ItemInfo m_pressItemInfo_Right;
    /// <summary>
    /// Two lazily created comparison panels under the press panel, right at x -230 and left at x
    /// -460, both in Show mode.
    /// </summary>
    private ItemInfo mPressItemInfo_Right
    {
        get
        {
            if (m_pressItemInfo_Right == null)
            {
                GameObject itemInfoObj = GUIHelper.LoadMenuPrefab("ItemInfoPrab");
                GameObject go = (GameObject)GameObject.Instantiate(itemInfoObj.gameObject);
                if (go != null)
                {
                    Transform goTran = go.transform;
                    goTran.parent = m_accessor.m_equipPressPanel.transform;
                    goTran.localPosition = new Vector3(-230, 9, 0f);
                    goTran.localRotation = Quaternion.identity;
                    goTran.localScale = Vector3.one;
                    m_pressItemInfo_Right = go.GetComponent<ItemInfo>();
                    m_pressItemInfo_Right.SetType(ItemInfo.Type.Show);
                }
            }
            return m_pressItemInfo_Right;
        }
    }
    private ItemInfo m_pressItemInfo_Left;
    private ItemInfo mPressItemInfo_Left
    {
        get
        {
            if (m_pressItemInfo_Left == null)
            {
                GameObject itemInfoObj = GUIHelper.LoadMenuPrefab("ItemInfoPrab");
                GameObject go = (GameObject)GameObject.Instantiate(itemInfoObj.gameObject);
                if (go != null)
                {
                    Transform goTran = go.transform;
                    goTran.parent = m_accessor.m_equipPressPanel.transform;
                    goTran.localPosition = new Vector3(-460, 9, 0f);
                    goTran.localRotation = Quaternion.identity;
                    goTran.localScale = Vector3.one;
                    m_pressItemInfo_Left = go.GetComponent<ItemInfo>();
                    m_pressItemInfo_Left.SetType(ItemInfo.Type.Show);
                }
            }
            return m_pressItemInfo_Left;
        }
    }

    private PressHint m_RightEquipPressHint;
    /// <summary>
    /// The press hint sits on the right drag collider, and onPress is set to OnRightPress, which
    /// filters presses before forwarding them to the hint.
    /// </summary>
    private void InitRightEquipPressEvent()
    {
        m_RightEquipPressHint = PressHint.Get(m_accessor.m_rigthDragCollider.gameObject, m_accessor.m_equipPressPanel,
                                              m_accessor.m_equipPressPanel.transform, RightEquipPressEvent);
        UIEventListener listen = UIEventListener.Get(m_accessor.m_rigthDragCollider.gameObject);
        listen.onPress = OnRightPress;
    }

    /// <summary>
    /// Nothing passes during the slide animation. Press-down goes through only in INFO mode with an
    /// item shown whose config type is 1 to 3; releases are forwarded so the hint can close.
    /// </summary>
    private void OnRightPress(GameObject go, bool isPress)
    {
        if (ShowHintIsPlaying)
        {
            return;
        }
        if (isPress == true)
        {
            if (m_curShowItem == null)
            {
                return;
            }
            if (m_curShowItem != null)
            {
                if (m_curShowItem.Cfg.type == 0 || m_curShowItem.Cfg.type > 3)
                {
                    return;
                }
            }
            if (m_operationType != E_OperationType.INFO)
            {
                return;
            }
        }
        m_RightEquipPressHint.OnPressEvent(go, isPress);
    }

    /// <summary>
    /// Shows what the shown item would replace. Ring items (SHUXING with SHUZHI) compare against
    /// both rings, left panel for RingLeft and right for RingRight; other equipment hides the left
    /// panel and uses its EquipSlot. Each panel shows the worn item, one text when it is the same
    /// item and another when the slot is empty.
    /// </summary>
    private void RightEquipPressEvent()
    {
        if (m_operationType == E_OperationType.INFO && m_tagType == E_Tag.Normal)
        {
            GUIEquipmentSlot equipSlot = null;
            if (m_curShowItem.Cfg.type == (uint)ItemConfigManager.E_ITEM_TYPE.SHUXING ||
                m_curShowItem.Cfg.type == (uint)ItemConfigManager.E_ITEM_TYPE.ZHUANGBEI ||
                m_curShowItem.Cfg.type == (uint)ItemConfigManager.E_ITEM_TYPE.WEAPON)
            {

                if (m_curShowItem.Cfg.type == (uint)ItemConfigManager.E_ITEM_TYPE.SHUXING
                    && m_curShowItem.Cfg.sub_type ==(uint)ItemConfigManager.E_ITEM_SUBTYPE.SHUZHI)
                {
                    equipSlot = m_equipmentHandler.GetEquipmentSlot(E_UI_ITEMS_EQUIP.RingRight);
                    GUIEquipmentSlot equipSlotLeft = m_equipmentHandler.GetEquipmentSlot(E_UI_ITEMS_EQUIP.RingLeft);
                    GUIHelper.ShowActive(mPressItemInfo_Left.transform, true);
                    if (equipSlotLeft != null && equipSlotLeft.RealItem != null)
                    {
                        if (equipSlotLeft.RealItem == m_curShowItem)
                        {
                            mPressItemInfo_Left.ShowMsgInfo(GUIHelper.ParseStringTable(1050287));
                        }
                        else
                        {
                            mPressItemInfo_Left.ShowItemInfo(equipSlotLeft.RealItem);
                        }
                    }
                    else
                    {
                        mPressItemInfo_Left.ShowMsgInfo(GUIHelper.ParseStringTable(1050288));
                    }
                }
                else
                {
                    if (m_pressItemInfo_Left != null)
                        GUIHelper.ShowActive(mPressItemInfo_Left.transform, false);
                    equipSlot = m_equipmentHandler.GetEquipmentSlot(m_curShowItem.EquipSlot);
                }
                if (equipSlot == null)
                {
                    GUIHelper.ShowActive(mPressItemInfo_Right.transform, false);
                }
                else
                {
                    GUIHelper.ShowActive(mPressItemInfo_Right.transform, true);
                    if (equipSlot.RealItem != null)
                    {
                        if (equipSlot.RealItem == m_curShowItem)
                        {
                            mPressItemInfo_Right.ShowMsgInfo(GUIHelper.ParseStringTable(1050287));
                        }
                        else
                        {
                            mPressItemInfo_Right.ShowItemInfo(equipSlot.RealItem);
                        }
                    }
                    else
                    {
                        mPressItemInfo_Right.ShowMsgInfo(GUIHelper.ParseStringTable(1050288));
                    }
                }
            }
        }
    }
    #endregion
    
    #region CleanUpBag
    private void CleanUpBagBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().RequestCleanUpBag();
    }
   
    #endregion

    /// <summary>
    /// Hides the highlight whenever nothing is shown while the menu is visible.
    /// </summary>
    private void Update()
    {
        if (!IsShow)
            return;
        if (m_curShowItem == null&&mHightlight.gameObject.activeSelf)
        {
             HideHighlight();
        }
    }
    private void RoletitleSpriteOnClick()
    {
        GUIGlobalEventHandler.Instance().OpenRoleTitleUI();
    }
    /// <summary>
    /// No matching title config shows the title button and hides both title sprites; otherwise the
    /// button hides and the sprite shows the title icon. Also runs on role title changes.
    /// </summary>
    private void SetTitle()
    {
        var id = MyPlayerInfo.Instance().TitleId;
        var cfg = RoleTitleConfigManager.Instance().Data.Find(x => x.id == id);
        if (cfg == null)
        {
            m_accessor.RoleTitleButton.SetActive(true);
            m_accessor.RoleTitleSprite.enabled = false;
            m_accessor.RoleTitleAddSprite.enabled = false;
            
        }
        else
        {

            m_accessor.RoleTitleButton.SetActive(false);
            m_accessor.RoleTitleSprite.enabled = true;
            m_accessor.RoleTitleAddSprite.enabled = true;
            m_accessor.RoleTitleSprite.spriteName = cfg.icon_ID;
        }
    }
}
