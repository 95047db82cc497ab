using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 道具相关处理类
/// 1.道具在背包内的排序
/// 2.移动道具到某个格子个格子是否包含该道具
/// </summary>
public class BagManager : ICommonManager
{
    /// <summary>
    /// Item id whose config init loads into STIVE_CFG. Decomposition asks predictBagItemSlot for a
    /// normal-bag cell able to take this item, and genPredictableBagItemSlot uses the config's
    /// stack as the per-cell limit, so init must run before any decomposition.
    /// </summary>
    const uint ID_STIVE = 130;
    /// <summary>
    /// Item counted with getItemTotalNum before a cell unlock; when fewer are owned than
    /// calcuUnlockMany requires, the shortfall is auto-bought first and the unlock request is sent
    /// from the purchase callback.
    /// </summary>
    const uint ID_BAG_PIECE = 12012;
    /// <summary>
    /// Using an item with this id opens the rename window instead of sending a use request.
    /// </summary>
    const uint ID_MODIFYNAME = 391;  //换名卡道具id

    //与背包以及物品相关信息请参照文档UIBagState2状态（item,bag2.6版本）

    //背包
    public const uint BAG_WIDTH = 4;
    const uint BAG_HEIGHT = 5;
    /// <summary>
    /// Also the base index of the unlock price: unlocking cell i costs UNLOCK_CELL_COST + (i − 28),
    /// so cell 28 costs 10 and cell 40 costs 22; refreshUnlockBagCellCost and calcuUnlockMany both
    /// use this formula.
    /// </summary>
    const uint PACK_NUM = 28;  //每次请求的背包的数量
    /// <summary>
    /// Length of m_bagCells. Only the first m_unlockEndGrid cells are usable, and once
    /// m_unlockEndGrid reaches this value the next-cell price is reported to the UI as -1.
    /// </summary>
    public const int BAG_NUM = 92;  //默认背包数量 
    /// <summary>
    /// Length of m_gemCells; getGemEmptySlot and genPredictableGemSlot loop to this constant rather
    /// than to the array length, so the gem array must be allocated with exactly this size.
    /// </summary>
    public const int GEM_NUM = 116;  //宝石背包数量 
    const float GC_TIMEOUT = 10.0f; //垃圾回收超时时间10s
    /// <summary>
    /// Quest-bag length; item-list pages drop entries whose index would reach it. PET_NUM plays the
    /// same role for the pet-fragment bag.
    /// </summary>
    public const int QUEST_NUM = 16;  //任务背包数量
    public const int PET_NUM = 30;  //宠物碎片背包数量
    public const int GEM_INLAYBAG = 96;  //默认已解锁背包宝石格子数量
    /// <summary>
    /// Element-grid length; MobileElemenBagRst drops a whole page if accepting it would push the
    /// running count past this value.
    /// </summary>
    public const int ELEMENT_NUM = 200;  //元素世界数量
    public const int SUPERWING_NUM = 20; //超级翅膀背包数量

    /// <summary>
    /// Price, in ID_BAG_PIECE items, of unlocking cell number PACK_NUM; each later cell costs one
    /// more.
    /// </summary>
    const int UNLOCK_CELL_COST = 10;
    /// <summary>
    /// Minimum gap in seconds between two sort requests; HandleOnCleanBagNew compares it with whole
    /// seconds elapsed since GameInfo.TIME_START.
    /// </summary>
    const int RESORT_TIME_SPAN = 5;  //背包整理时间间隔

    /// <summary>
    /// Items whose config type and sub-type equal MISC_TYPE and GIFT_SUB_TYPE are sorted into their
    /// own gift group and need one free normal cell before they may be used.
    /// </summary>
    const uint MISC_TYPE = 7;
    const uint GIFT_SUB_TYPE = 1;

    /// <summary>
    /// Config of the ID_STIVE item, null until init has run.
    /// </summary>
    ItemConfig STIVE_CFG;
    /// <summary>
    /// Normal bag, indexed by grid slot, with null for an empty cell. Each normal bag mark replaces
    /// it with a new BAG_NUM-entry array, so references taken from bagCells before a reload no
    /// longer match the manager's state.
    /// </summary>
    UIItem[] m_bagCells;
    /// <summary>
    /// Gem bag, indexed by grid slot, with null for an empty cell; reallocated at GEM_NUM entries
    /// on each gem bag mark.
    /// </summary>
    UIItem[] m_gemCells;
    /// <summary>
    /// Quest bag of QUEST_NUM cells, filled from item-list pages.
    /// </summary>
    UIItem[] m_questCells;
    /// <summary>
    /// Worn equipment: eight cells indexed by equip slot. Every item placed here by loading, by
    /// addItemToBag or by a bag-to-equip move has had its stats added to the player's property
    /// object through addToProperty, and they must be subtracted when it leaves.
    /// </summary>
    UIItem[] m_equipCells;
    /// <summary>
    /// Pet-fragment bag of PET_NUM cells.
    /// </summary>
    UIItem[] m_petCells;
    /// <summary>
    /// Element grid of ELEMENT_NUM cells, indexed by each entry's gridPos. It is allocated by the
    /// local element bag mark in init and rewritten whole when the last element page arrives.
    /// </summary>
    UIItem[] m_ElementCells;
    bool m_dataDirty;
    /// <summary>
    /// Set when normal or gem contents change (addItemToBag, a successful move, an explicit
    /// clean-up request). HandleOnCleanBagNew does nothing while it is false and clears it after
    /// sorting.
    /// </summary>
    bool m_bagItemDirty;
    /// <summary>
    /// Normal-bag pages still expected. It is taken from the mark's listLen and decremented per
    /// page; at zero the full array is pushed to the UI.
    /// </summary>
    uint m_packNum;
    /// <summary>
    /// Together with m_questPackNum and m_petPackNum, the same page countdown for the gem, quest
    /// and pet bags; each completes its own bag when it reaches zero.
    /// </summary>
    uint m_gemPackNum;
    uint m_questPackNum;
    uint m_petPackNum;
    /// <summary>
    /// Cap on normal-bag indexes written while loading pages; set to BAG_NUM by the normal bag
    /// mark.
    /// </summary>
    uint m_curBagNum;
    uint m_curGemNum;
    uint m_curPetNum;
    /// <summary>
    /// Element entries accepted so far in the current element transfer. A begin page resets it, and
    /// it is compared with ELEMENT_NUM before each page is accepted.
    /// </summary>
    public uint m_curElementNum;
    BagType m_curBagType;
    /// <summary>
    /// One shared blank item message. It pads the last sort page and stands for the target of a
    /// move into an empty cell, so every such use refers to this same object.
    /// </summary>
    public ItemInMsg_CSharp m_emptyItemInMsg;
    /// <summary>
    /// The last item a sell request was sent for.
    /// </summary>
    UIItem m_removingItem;
    /// <summary>
    /// Source cell of the last move request, kept until its reply. HandleOnMoveItemRes uses it to
    /// decide which returned message and slot belong to the source, and restoreMovedItem redraws it
    /// on failure, so a second move sent before the reply replaces what that reply reads.
    /// </summary>
    UIItem m_fromItem;
    /// <summary>
    /// Target cell of the last move request, null when the target was empty; the reply reads it the
    /// same way as m_fromItem.
    /// </summary>
    UIItem m_toItem;
    /// <summary>
    /// Set only for bag-to-bag, bag-to-equip and equip-to-bag moves. It chooses which branch of
    /// HandleOnMoveItemRes updates the arrays and which stat changes restoreMovedItem reverses.
    /// </summary>
    E_BAG_MOVE_TYPE m_moveType;
    /// <summary>
    /// Suit whose bonus is currently added to the player's properties, or null. checkSuitComplete
    /// changes this field only together with addSuitProperty, so the field and the applied bonus
    /// stay in step.
    /// </summary>
    SuitConfig m_curSuitConfig;
    /// <summary>
    /// True from EnterBattleBagState until ExitBattleBagState or OnEnter; decomposition is refused
    /// while it is set.
    /// </summary>
    bool m_isInBattle;
    /// <summary>
    /// Bag type of the last sort sent. When the end-of-sort reply arrives, Bag_Normal starts the
    /// gem sort and any other type ends the chain.
    /// </summary>
    BagType m_resortBagType;
    /// <summary>
    /// Snapshot of the source cell (id, count, slot, region, bag type) taken when the move is sent.
    /// The reply compares slot and region with it to orient the returned pair, and restoreMovedItem
    /// draws the item back at this slot.
    /// </summary>
    BagItemBeforeMove m_fromBefore;
    /// <summary>
    /// The same snapshot for the target cell, with id and count 0 when it was empty.
    /// </summary>
    BagItemBeforeMove m_toBefore;
    /// <summary>
    /// Results still awaited for the current sell or decompose batch. It is set by counting the
    /// items sent, lowered by removal replies for already-empty cells and by new-item notices, and
    /// the result popup is shown when it reaches zero.
    /// </summary>
    int m_decomposeCount;
    /// <summary>
    /// True while a batch waits for its results to be shown; without it, a new-item notice only
    /// fires the decomposed callback.
    /// </summary>
    bool m_isNeedDecomposeShow;
    /// <summary>
    /// Items returned by decomposition, collected from new-item notices for the result window.
    /// </summary>
    List<UIItem> m_decomposeRequiredItems;
    /// <summary>
    /// Gems coming back from sold or decomposed equipment. They are built locally from the socketed
    /// gem ids before any reply and shown once the batch completes.
    /// </summary>
    List<UIItem> m_decomposeGemItems;
    /// <summary>
    /// Simulated normal-bag cells (empty cells and cells holding ID_STIVE). Each decompose request
    /// in one batch gets its own target slot from them before any reply has changed the real bag.
    /// </summary>
    List<PredictBagItem> m_predictBagItemList;
    /// <summary>
    /// Simulated gem cells for the same purpose, one entry per gem cell.
    /// </summary>
    List<PredictBagItem> m_predictGemList;
    /// <summary>
    /// Number of usable normal cells: cells 0 to m_unlockEndGrid − 1 are open. It is set by the
    /// normal bag mark and raised by a successful unlock.
    /// </summary>
    uint m_unlockEndGrid;
    /// <summary>
    /// Row and column reached while laying out item-list pages BAG_WIDTH columns wide; shared by
    /// all bag types and reset by each bag mark.
    /// </summary>
    uint m_markRow;
    uint m_markCol;
    /// <summary>
    /// Index in m_bagCells where the next normal-bag page starts; each page advances it by the
    /// page's length. The gem, quest and pet cursors below do the same for their bags.
    /// </summary>
    uint m_bagCursor;
    uint m_gemCursor;
    uint m_questCursor;
    uint m_petCursor;
    /// <summary>
    /// Becomes true once the equipment list has been loaded and its stats applied; EquipReady is
    /// fired at the same moment.
    /// </summary>
    bool m_equipReady;
    /// <summary>
    /// Lowest level among the worn pieces of the first suit checkSuitComplete finds; read through
    /// MinSuitLevel.
    /// </summary>
    int m_minSuitLevel;
    /// <summary>
    /// Scratch property set reused by getEquipEvaluation; it is cleared with clearExtend before
    /// each evaluation instead of being reallocated.
    /// </summary>
    ActorPropertyItemForEvaluation m_evaluationPropertyItem;

    /// <summary>
    /// The suit whose bonus is active, or null when no suit is complete.
    /// </summary>
    public SuitConfig Suit
    {
        get
        {
            return m_curSuitConfig;
        }
    }

    #region 物品限时礼包
    /// <summary>
    /// Chains the two expiry prompts. When a due guardian is found, its message is shown with
    /// CheckActivityLimitProp as the callback, so the limited-item check follows that message
    /// instead of opening beside it; otherwise the check runs at once.
    /// </summary>
    private void CheckAllDueEvents()
    {
        if (WingDevilManager.Instance().CheckDueGuardian())
        {
            Helper.showOpMsgWithOK(1018010, CheckActivityLimitProp);
        }
        else
        {
            CheckActivityLimitProp();
        }
    }

    /// <summary>
    /// HasActivityLimitPropInBag is evaluated first and rebuilds m_delPropList on every call, even
    /// when the time test then fails. The delete prompt appears only when such items exist and the
    /// golden-box end time is at or before server time.
    /// </summary>
    private void CheckActivityLimitProp()
    {
        if (HasActivityLimitPropInBag() && GameInfo.Instance().GetGoldenBoxTimeEndTime <= MComm.CommIns.GetSrvTime())
        {
            Helper.showOpMsgWithOK(1001021, SendDelDueActivityItem);
        }
    }

    /// <summary>
    /// Sends one delete request per list entry, with the id truncated to UInt16; a null or empty
    /// list sends nothing.
    /// </summary>
    private void SendDelDueActivityItem()
    {
        if (m_delPropList != null && m_delPropList.Count > 0)
        {
            for (int i = 0; i < m_delPropList.Count; i++)
            {
                NetworkProxy.SendMsg(new CGMobileDelGoldenBoxReq() { itemType = (UInt16)m_delPropList[i] });
            }
        }
    }

    /// <summary>
    /// Ids of limited-time items found by the last scan, one entry per cell, so an id held in two
    /// cells appears twice; null until the first scan.
    /// </summary>
    List<uint> m_delPropList;

    /// <summary>
    /// 检测背包中，是否存在时间到期的限时礼包
    /// </summary>
    /// <returns></returns>
    private bool HasActivityLimitPropInBag()
    {
        // Scans every normal cell, including locked ones (those are null), skipping empty cells
        // and cells without config.
        bool result = false;

        // A fresh list on each call, so it reflects only the latest scan.
        m_delPropList = new List<uint>();
        if (m_bagCells != null)
        {
            for (int i = 0; i < m_bagCells.Length; i++)
            {
                UIItem uitem = m_bagCells[i];

                if (uitem == null)
                {
                    continue;
                }

                if (uitem.Cfg == null)
                {
                    continue;
                }

                if (GUIHelper.IsActivitLimitProp(uitem.Cfg))
                {
                    result = true;

                    m_delPropList.Add(uitem.Cfg.id);
                }
            }
        }

        return result;
    }
    #endregion
    /// <summary>
    /// Id of the last item a use request was sent for. HandleOnUsePropsRes compares it with
    /// specific ids to choose a success message, so with several uses pending each reply is matched
    /// against the most recent one.
    /// </summary>
    public uint lastUsePropsID = 0;

    /// <summary>
    /// Private so the instance comes only from Instance(). The subscriptions below last as long as
    /// the instance and are undone in OnReset.
    /// </summary>
    private BagManager()
    {
        m_emptyItemInMsg = new ItemInMsg_CSharp();
        m_curBagType = BagType.Bag_Normal;
        
        // These network handlers stay attached outside OnEnter and OnExit, so bag data keeps
        // updating while the bag window is closed.
        GlobalEvent.Instance().OnReceiveBagMark += HandleOnReceiveBagMark;
        GlobalEvent.Instance().OnReceiveBagItemList += HandleOnReceiveBagItemList;
        GlobalEvent.Instance().OnBagRemoveItem += HandleOnBagRemoveItem;
        GlobalEvent.Instance().OnUnlockBagGrid += HandleOnUnlockBagGrid;
        GlobalEvent.Instance().OnSendBagCleanMark += HandleOnSendBagCleanMark;
        GlobalEvent.Instance().OnCleanBag += HandleOnCleanBag;
        GlobalEvent.Instance().OnCleanBagNewRes += HandleOnCleanBagNewRes;
        GlobalEvent.Instance().OnUsePropsRes += HandleOnUsePropsRes;
        GlobalEvent.Instance().OnEndCleanBagRes += HandleOnEndCleanBagRes;
        GlobalEvent.Instance().OnItemDecomposeRst += HandleOnItemDecomposeRst;
        GlobalEvent.Instance().OnNewItemDecomposed += HandleOnNewItemDecomposed;
        GlobalEvent.Instance().OnMobileElemenBagRst += this.MobileElemenBagRst;
        GlobalEvent.Instance().OnGainItemDispNotiInBag += HandleOnGainItemDispNotiInBag;

        // Position changes and selling are handled from construction onward, not only while the
        // bag state is entered.
        GUIGlobalEventHandler.Instance().OnItemPositionChange += HandleOnItemPositionChange;
        GUIGlobalEventHandler.Instance().OnSellItem += HandleOnSellItem;
        
        GlobalEvent.Instance().OnModifyRoleNameRst += HandleOnModifyRoleNameRst;
    }
  
    #region UIBag callbacks

    /// <summary>
    /// Returns the live array, so callers see later changes and any write goes straight into the
    /// manager's state; after a reload it returns the newly allocated array.
    /// </summary>
    public UIItem[] bagCells
    {
        get
        {
            return m_bagCells;
        }
    }
    public UIItem[] gemCells
    {
        get
        {
            return m_gemCells;
        }
    }
    public UIItem[] questCells
    {
        get
        {
            return m_questCells;
        }
    }

    public UIItem[] equipCells
    {
        get
        {
            return m_equipCells;
        }
    }


    public UIItem[] ElementCells
    {
        get
        {
            return m_ElementCells;
        }
    }

    public bool dataDirty
    {
        get
        {
            return m_dataDirty;
        }
    }

    #endregion
    //初始化
    private static BagManager m_instance;
    /// <summary>
    /// Creates the manager on the first call. OnReset sets m_instance to null, so the next call
    /// builds a new manager with fresh subscriptions and empty arrays that need init again.
    /// </summary>
    public static BagManager Instance()
    {
        if(m_instance==null){
            m_instance = new BagManager();
        }
        return m_instance;
    }

    /// <summary>
    /// Must run before the bag is used: it loads the ID_STIVE config and starts the two-step load
    /// (mark, then item list) for five bags.
    /// </summary>
    public void init()
    {
        STIVE_CFG = ItemConfigManager.Instance().GetItemConfigFromCSV(ID_STIVE);
        requestBagMark(BagType.Bag_Normal);
        requestBagMark(BagType.EquipBlob);
        requestBagMark(BagType.Bag_Ruby);
        requestBagMark(BagType.Bag_Mission);
        requestBagMark(BagType.Bag_Pet);
        // The element bag mark is not requested from the network. Calling the handler locally with
        // zeros allocates the element array and sends its item-list request with mark 0.
        HandleOnReceiveBagMark((int)BagType.Bag_Element, 0, 0, 0);

        // Element contents arrive through MobileElemenBagRst, which fills the array allocated just
        // above.
        NetworkProxy.SendCGMobileElemenBagReq();

        //获取商城奖励状态
        CGGetAddActionPointStatusReq req = new CGGetAddActionPointStatusReq();
        NetworkProxy.SendMsg(req, true, true);
    }

    /// <summary>
    /// First step of loading a bag; the reply reaches HandleOnReceiveBagMark, which allocates the
    /// array and asks for the item list.
    /// </summary>
    void requestBagMark(BagType type)
    {
        CGReceiveBagMark packet = new CGReceiveBagMark();
        packet.bagType = (int)type;
        NetworkProxy.SendMsg(packet, true, true);
    }

    //监听背包物品移动
    public void addMoveItemListener()
    {
        // Each += adds one more invocation, and OnEnter adds this same handler, so every call here
        // needs one removeMoveItemListener to keep a single call per move reply.
        GlobalEvent.Instance().OnMoveItemRes += HandleOnMoveItemRes;
    }

    public void removeMoveItemListener()
    {
        GlobalEvent.Instance().OnMoveItemRes -= HandleOnMoveItemRes;
    }

    /// <summary>
    /// Subscribes the bag UI events that OnExit removes, clears battle mode and shows the bag in
    /// normal mode. It then refreshes the guardian and wing buttons and runs the expiry prompts,
    /// the unlock price and the stive count.
    /// </summary>
    public void OnEnter()
    {
        GlobalEvent.Instance().OnMoveItemRes += HandleOnMoveItemRes;
        GamePlayEvent.Instance().OnAddExp += HandleOnAddExp;

        GUIGlobalEventHandler.Instance().OnRequestAddNormalBagCell += HandleOnRequestAddNormalBagCell;
        GUIGlobalEventHandler.Instance().OnUsePros += HandleOnUsePros;
        GUIGlobalEventHandler.Instance().OnRequestRefreshSuitInfo += HandleOnRequestRefreshSuitInfo;
        GUIGlobalEventHandler.Instance().OnEquipmentDecompose += HandleOnEquipmentDecompose;
        GUIGlobalEventHandler.Instance().OnRequestDecomposePreview += HandleOnRequestDecomposePreview;
        GUIGlobalEventHandler.Instance().OnRequestBag += HandleOnRequestBag;
        GUIGlobalEventHandler.Instance().OnRequestAttributeInfo += HandleOnRequestAttributeInfo;
        GUIGlobalEventHandler.Instance().OnRequestCleanUpBag += HandleOnRequestCleanUpBag;
        GUIGlobalEventHandler.Instance().OnModifyRoleName += HandleOnModifyRoleName;

        m_isInBattle = false;

        // When the system menu is kept, OnExit only called ShowTransformOnlyX with false.
        // Re-entering therefore re-registers the window's events, reverses that call and pushes
        // the three arrays again.
        if (!CommonUIManager.DestroySystemMenu && ComponentSingleton<BagUI>.Ins.IsShow && ComponentSingleton<BagUI>.Ins.IsActive)
        {
            ComponentSingleton<BagUI>.Ins.RegistEvents();
            ComponentSingleton<BagUI>.Ins.RefreshCurShowItem();
            BagUIAccessor accessor = ComponentSingleton<BagUI>.Ins.m_accessor;
            GUIHelper.ShowTransformOnlyX(ComponentSingleton<BagUI>.Ins.GetWinObj().transform, true);
            GUIGlobalEvent.Instance().InitNormalBagItems(m_bagCells);
            GUIGlobalEvent.Instance().InitGemBagItems(m_gemCells);
            GUIGlobalEvent.Instance().InitMissionItems(m_questCells);
        }

        WingDevilManager.Instance().OnEnter();

        ComponentSingleton<BagUI>.Ins.MarkBagUIType(BagUI.E_type.Normal);
        ComponentSingleton<BagUI>.Ins.Show();
        GUIGlobalEvent.Instance().SetBagUIType(BagUI.E_type.Normal);
        GUIGlobalEvent.Instance().SetPlayerJobIDAndLevel(MyPlayerInfo.Instance().JobType, MyPlayerInfo.Instance().Level);
        WingDevilManager.Instance().RefreshGuardianBtnInfo();
        WingDevilManager.Instance().RefreshWingBtninfo();

        // The expiry scan runs on every entry to the bag.
        CheckAllDueEvents();

        refreshUnlockBagCellCost();

        StrengthenManager.Instance().refreshStive();
    }

    /**
     * 获取玩家身上装备的武器和背包中的装备武器
     * 身上的武器始终在前面
     * */
    public List<UIItem> getAllBagEquipList()
    {
        // Worn items come first, sorted with sortList, followed by bag items whose config has an
        // equip_pos above -1, sorted the same way.
        UIItem[] equipArr = this.equipCells;
        UIItem[] bagarr = this.bagCells;
        List<UIItem> bagequip = new List<UIItem>();
        List<UIItem> allequip = new List<UIItem>();
        int num = 0;
        UIItem uitem = null;
        if (bagarr != null)
        {
            num = bagarr.Length;
            for (int i = 0; i < num; i++)
            {
                uitem = bagarr[i];
                // Any normal-bag item whose config has an equip position counts as equipment,
                // whether or not the player can wear it.
                if (uitem != null && uitem.Cfg.equip_pos > -1)
                {
                    bagequip.Add(uitem);
                }
            }
        }

        if (equipArr != null)
        {
            num = equipArr.Length;
            for (int i = 0; i < num; i++)
            {
                uitem = equipArr[i];
                if (uitem != null)
                {
                    allequip.Add(uitem);
                }
            }
        }
        allequip.Sort(sortList);
        bagequip.Sort(sortList);
        allequip.AddRange(bagequip);
        return allequip;
    }

    /// <summary>
    /// Orders by ascending quality, and within one quality puts the higher equip_pos first.
    /// Qualities 3 and 1 put the quality-1 item first; two quality-2 items with equip_pos 1 and 4
    /// put equip_pos 4 first. It never returns 0.
    /// </summary>
    private int sortList(UIItem item0, UIItem item1)
    {
        if (item0.Cfg.quality > item1.Cfg.quality)
        {
            return 1;
        }
        else if (item0.Cfg.quality == item1.Cfg.quality)
        {
            if (item0.Cfg.equip_pos < item1.Cfg.equip_pos)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }
        else
        {
            return -1;
        }
    }

    #region 增加背包格子
    /// <summary>
    /// The next cell's price is UNLOCK_CELL_COST + (m_unlockEndGrid − PACK_NUM): with 40 cells
    /// open, cell 40 costs 10 + 12 = 22. A fully unlocked bag reports -1.
    /// </summary>
    void refreshUnlockBagCellCost()
    {
        if (m_unlockEndGrid < BAG_NUM)
        {
            int cost = UNLOCK_CELL_COST + ((int)m_unlockEndGrid - (int)PACK_NUM);
            GUIGlobalEvent.Instance().RefreshAddBagCellCost(cost);
        }
        else
        {
            GUIGlobalEvent.Instance().RefreshAddBagCellCost(-1);
        }
    }
    #endregion

    #region 战斗背包状态
    /// <summary>
    /// Battle bag: only item use and suit info are subscribed here, and m_isInBattle makes
    /// decomposition return at once. The normal bag is redrawn four columns wide and the currency
    /// readouts are refreshed.
    /// </summary>
    public void EnterBattleBagState()
    {
        GUIGlobalEventHandler.Instance().OnUsePros += HandleOnUsePros;
        GUIGlobalEventHandler.Instance().OnRequestRefreshSuitInfo += HandleOnRequestRefreshSuitInfo;

        m_isInBattle = true;
        ComponentSingleton<BagUI>.Ins.MarkBagUIType(BagUI.E_type.Battle);
        ComponentSingleton<BagUI>.Ins.Show();

        GUIGlobalEvent.Instance().SetBagUIType(BagUI.E_type.Battle);
        GUIGlobalEvent.Instance().SetPlayerJobIDAndLevel(MyPlayerInfo.Instance().JobType, MyPlayerInfo.Instance().Level);

        // Skipped until the normal bag mark has allocated the array.
        if (m_bagCells != null)
        {
            GUIGlobalEvent.Instance().SetBagSize(BagUI.E_Tag.Normal, 4, (int)m_unlockEndGrid);
            GUIGlobalEvent.Instance().InitNormalBagItems(m_bagCells);
        }

        AssetProperty ap = MyPlayerInfo.Instance().MyAssetProperty;
        GUIGlobalEvent.Instance().RefreshActionPoint((int)ap.ap, AssetProperty.MAX_AP, 0);
        GUIGlobalEvent.Instance().RefreshBlueCrystal(ap.blue_crystal);
        GUIGlobalEvent.Instance().RefreshRedCrystal(ap.red_crystal);
        GUIGlobalEvent.Instance().RefreshCoin(ap.gold);
    }

    /// <summary>
    /// Hides the bag window and removes the two handlers EnterBattleBagState added.
    /// </summary>
    public void ExitBattleBagState()
    {
        m_isInBattle = false;
        ComponentSingleton<BagUI>.Ins.Hide(true);
        GUIGlobalEventHandler.Instance().OnUsePros -= HandleOnUsePros;
        GUIGlobalEventHandler.Instance().OnRequestRefreshSuitInfo -= HandleOnRequestRefreshSuitInfo;
    }
    #endregion

    #region 整理背包
    /// <summary>
    /// Sort flow: return when nothing changed, refuse during the cooldown, merge and reorder
    /// locally, send the new order in pages, start the cooldown, then select the first cell. The
    /// end-of-sort reply chains the gem sort.
    /// </summary>
    public void HandleOnCleanBagNew()
    {
        if (!m_bagItemDirty)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("!!!bagItem isn't dirty no need to clean");
            }
            return;
        }
        DateTime now = DateTime.Now;
        // Whole seconds since GameInfo.TIME_START. A sort at second 1000 sets m_resortEndTime to
        // 1005, so a request at second 1003 only shows the cooldown hint.
        int ticks = (int)(now - GameInfo.TIME_START).TotalSeconds;
        if (ticks < m_resortEndTime)
        {
            Helper.ShowOpHint(1014005);
            return;
        }
        //先做合并排序
        ItemInMsg_CSharp[] sortedlist = resortBag();  //这边要做背包移除整理之后的物品，所以只需要转化背包缓存的东西就行了
        if (sortedlist != null)
        {
            sendSortMsg(sortedlist, BagType.Bag_Normal);
            DateTime resortFinishTime = DateTime.Now;
            // The cooldown starts only when something was sent; an empty bag returns null and
            // leaves the previous value.
            m_resortEndTime = ticks + RESORT_TIME_SPAN;
        }

        // Reads cell 0, so the normal bag array must already exist.
        if (m_bagCells[0] != null && ComponentSingleton<BagUI>.Ins.IsShow)
        {
            ComponentSingleton<BagUI>.Ins.ShowHighlight(m_bagCells[0]);
            ComponentSingleton<BagUI>.Ins.ItemClickEvent(m_bagCells[0]);
        }

        // Cleared even when the bag was empty, so the next automatic sort waits for another
        // change.
        m_bagItemDirty = false;
    }

    /// <summary>
    /// 发送整理背包的协议
    /// </summary>
    /// <param name="sortedList"></param>
    /// <param name="bagType"></param>
    private void sendSortMsg(ItemInMsg_CSharp[] sortedList, BagType bagType)
    {
        // Sends a start request, then CGCleanBag pages of exactly 15 entries, then an end request.
        // gridStartPosition is each page's first absolute index and listEndPosition its last. For
        // 20 entries, page one covers 0–14 (end 14); page two starts at 15, holds indexes 15–19 in
        // slots 0–4, ends at 19 and pads slots 5–14 with the blank message.
        int len = sortedList.Length;
        // An empty list sends nothing, not even the start and end requests.
        if (len == 0)
        {
            return;
        }
        NetworkProxy.SendMsg(new CGStartCleanBagReq { bagType = (int)bagType });
        // endPos is the absolute index of the current page's first entry and startPos the first
        // index of the next page, so i − endPos is the slot within the page.
        uint endPos = 0;
        uint startPos = 15;

        ItemInMsg_CSharp[] arrr = new ItemInMsg_CSharp[15];
        CGCleanBag sendmsg = new CGCleanBag();
        sendmsg.bagType = (int)bagType;
        sendmsg.gridStartPosition = 0;
        for (int i = 0; i < len; i++)
        {
            if (i < startPos)
            {
                arrr[i - endPos] = sortedList[i];
            }
            else
            {
                // A full page is flushed only when i reaches the next page, so a list of exactly
                // 15 entries goes out as the single final page after the loop.
                sendmsg.listEndPosition = startPos - 1;
                sendmsg.itemList = arrr;
                NetworkProxy.SendMsg(sendmsg);

                sendmsg = new CGCleanBag();
                sendmsg.bagType = (int)bagType;
                sendmsg.gridStartPosition = startPos;
                arrr = new ItemInMsg_CSharp[15];
                endPos += 15;
                startPos += 15;
                arrr[i - endPos] = sortedList[i];
            }
        }

        // Only the last page can be partial, so only it is padded with the shared blank message.
        sendmsg.listEndPosition = (uint)(len - 1);
        sendmsg.bagType = (int)bagType;
        for (int i = 0; i < 15; i++)
        {
            if (arrr[i] == null)
            {
                arrr[i] = m_emptyItemInMsg;
            }
        }
        sendmsg.itemList = arrr;
        NetworkProxy.SendMsg(sendmsg);

        NetworkProxy.SendMsg(new CGEndCleanBagReq { bagType = (int)bagType });
        // Remembered so the end-of-sort reply knows whether to chain the gem sort.
        m_resortBagType = bagType;
    }
    
    /// <summary>
    /// 背包整理
    /// </summary>
    /// <returns>整理之后的物品列表</returns>
    private ItemInMsg_CSharp[] resortBag()
    {
        // Merges stacks, reorders and writes back the unlocked normal cells. It returns the item
        // messages in the new order, or null when every unlocked cell is empty.
        if (Logger.ms_bEnabled)
        {
            Logger.Log("---resortBag---");
        }
        List<UIItem> equiplist = new List<UIItem>();
        List<UIItem> giftlist = new List<UIItem>();
        List<UIItem> restlist = new List<UIItem>();
        UIItem item;
        UIItem nextitem;
        bool isEmpty = true;
        // Only unlocked cells take part; locked cells are left untouched.
        for (int i = 0; i < m_unlockEndGrid; i++)
        {
            item = m_bagCells[i];
            if (item != null)
            {
                isEmpty = false;
                // Equipment is grouped but never merged; other items go to the gift or rest group
                // and are then merged with later cells.
                if (item.EquipSlot != E_UI_ITEMS_EQUIP.None)
                {
                    equiplist.Add(item);
                }
                else
                {
                    if (item.Cfg.type == MISC_TYPE && item.Cfg.sub_type == GIFT_SUB_TYPE)
                    {
                        giftlist.Add(item);
                    }
                    else
                    {
                        restlist.Add(item);
                    }
                    //寻求该物品合并
                    if (item.Cfg.stack > 1)
                    {
                        // Pours every later cell with the same id and bind state into this one,
                        // keeping counts within the stack size. With stack 99, counts 60 and 50
                        // become 99 and 11; counts 30 and 20 become 50, and the emptied cell is
                        // nulled. Message counts are updated too, because the returned list
                        // carries these messages.
                        for (int j = i + 1; j < m_unlockEndGrid; j++)
                        {
                            nextitem = m_bagCells[j];
                            if (nextitem != null && nextitem.Cfg.id == item.Cfg.id && nextitem.IsBind == item.IsBind)
                            {
                                if (item.Count + nextitem.Count <= item.Cfg.stack)
                                {
                                    item.Count = item.Count + nextitem.Count;
                                    item.itemMsgRef.itemDurableOrNum = (UInt32)item.Count;
                                    // Nulling the emptied cell keeps it out of every group when
                                    // the outer loop reaches it.
                                    m_bagCells[j] = null;
                                }
                                else
                                {
                                    nextitem.Count = item.Count + nextitem.Count - (int)item.Cfg.stack;
                                    item.Count = (int)item.Cfg.stack;
                                    nextitem.itemMsgRef.itemDurableOrNum = (UInt32)nextitem.Count;
                                    item.itemMsgRef.itemDurableOrNum = (UInt32)item.Count;
                                }
                            }
                        }
                    }
                }
            }
        }
        if (isEmpty)
        {
            return null;
        }

        // Group order before the quality pass: equipment, then gifts, then everything else.
        equiplist.Sort(sortEquip);
        giftlist.Sort(sortGift);
        restlist.Sort(sortRest);
        equiplist.AddRange(giftlist);
        equiplist.AddRange(restlist);
        int num = equiplist.Count;
        ItemInMsg_CSharp[] sortedlist = new ItemInMsg_CSharp[num];
        /**
         * 按品质优先插入位置：
         * 排序完成之后就依照之前整理的模式，就是品质优先，等级次之，类型最小的，再者就是把所有的装备放进背包中
         * 然后这边来重置背包中的顺序
         * 
         * 举个例子：0|9|0|0  这个时候背包中的物品是1和2两品质
         * 插入白色物品：0|8|0|1 这个时候0替换了前面的1做蓝色品质的起始点
         * 此时都是白色品质，不会使起始点发生变化
         * 插入绿色物品0|8|0|2  这个时候0替换前面的2 做绿色品质的起始点
         * 如果再插入一件绿色的物品0|8|0|3 此时不会使起始点发生变化，但是会使该品质往后的总个数和前面品质的标志点发生偏移
         * 也就是后面一定会一直保持这个品质优先的排序
         * */
        int[] bagCcount = new int[5];
        // Stable bucket insert by quality: bagCcount[q] counts items of quality q or higher
        // already placed, so a new item lands right after them. Qualities 1, 3, 1, 2 in turn go to
        // positions 0, 0, 2, 1, giving the order 3, 2, 1, 1, with group order kept within a
        // quality. Qualities must lie in 0–4.
        int startPos = 0;
        uint quality = 0;
        List<UIItem> mlist = new List<UIItem>();
        for (int i = 0; i < equiplist.Count; i++)
        {
            item = equiplist[i];
            quality = item.Cfg.quality;
            startPos = bagCcount[quality];
            mlist.Insert(startPos, item);
            for (int j = (int)quality; j >= 0; j--)
            {
                bagCcount[j]++;
            }
        }
        // Writes the new order into the first num cells and updates each Index. It clears the
        // remaining unlocked cells in the array and the UI and stops at the first locked cell.
        for (int i = 0; i < BAG_NUM; i++)
        {
            if (i < num)
            {
                item = mlist[i];
                m_bagCells[i] = item;
                item.Index = i;
                sortedlist[i] = item.itemMsgRef;
                GUIGlobalEvent.Instance().AddItemToBag(i, BagType.Bag_Normal, item);
            }
            else
            {
                if (i < m_unlockEndGrid)
                {
                    m_bagCells[i] = null;
                    GUIGlobalEvent.Instance().AddItemToBag(i, BagType.Bag_Normal, null);
                }
                else
                {
                    break;
                }
            }
        }
        return sortedlist;
    }
    
    /// <summary>
    /// Higher quality first, then higher level, then lower EquipSlot first; it never returns 0.
    /// </summary>
    private int sortEquip(UIItem item0, UIItem item1)
    {
        if (item0.Cfg.quality < item1.Cfg.quality)
        {
            return 1;
        }
        else if (item0.Cfg.quality == item1.Cfg.quality)
        {
            if (item0.Level < item1.Level)
            {
                return 1;
            }
            else if (item0.Level == item1.Level)
            {
                if (item0.EquipSlot < item1.EquipSlot)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                return -1;
            }
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Ascending config id.
    /// </summary>
    private int sortGift(UIItem item0, UIItem item1)
    {
        if (item0.Cfg.id >= item1.Cfg.id)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }
    
    /// <summary>
    /// Ascending type, then ascending sub-type; of two stacks with the same id, the larger count
    /// comes first.
    /// </summary>
    private int sortRest(UIItem item0, UIItem item1)
    {
        if (item0.Cfg.type > item1.Cfg.type)
        {
            return 1;
        }
        else if (item0.Cfg.type == item1.Cfg.type)
        {
            if (item0.Cfg.sub_type > item1.Cfg.sub_type)
            {
                return 1;
            }
            else if (item0.Cfg.sub_type == item1.Cfg.sub_type)
            {
                if (item0.Cfg.id >= item1.Cfg.id)
                {
                    if (item0.Count < item1.Count)
                    {
                        return 1;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                return -1;
            }
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Gem counterpart of resortBag over the whole gem array. It merges stacks of the same id
    /// without comparing bind state, sorts with sortGem, writes every cell back and clears the
    /// tail.
    /// </summary>
    private ItemInMsg_CSharp[] resortGemBag()
    {
        int num = m_gemCells.Length;
        if (m_gemCells == null)
        {
            Logger.LogError("resortGemBag  gemCells is Null");
            return null;
        }

        UIItem item;
        UIItem nextitem;
        List<UIItem> sortlist = new List<UIItem>();
        for (int i = 0; i < num; i++)
        {
            item = m_gemCells[i];
            if (item != null)
            {
                sortlist.Add(item);
                //寻求该物品合并
                if (item.Cfg.stack > 1)
                {
                    for (int j = i + 1; j < num; j++)
                    {
                        nextitem = m_gemCells[j];
                        if (nextitem != null && nextitem.Cfg.id == item.Cfg.id)
                        {
                            if (item.Count + nextitem.Count <= item.Cfg.stack)
                            {
                                item.Count = item.Count + nextitem.Count;
                                item.itemMsgRef.itemDurableOrNum = (UInt32)item.Count;
                                m_gemCells[j] = null;
                            }
                            else
                            {
                                int tempnum = (int)item.Cfg.stack;
                                nextitem.Count = item.Count + nextitem.Count - tempnum;
                                item.Count = tempnum;
                                nextitem.itemMsgRef.itemDurableOrNum = (UInt32)nextitem.Count;
                                item.itemMsgRef.itemDurableOrNum = (UInt32)item.Count;
                            }
                        }
                    }
                }
            }
        }
        sortlist.Sort(sortGem);

        int num2 = sortlist.Count;
        ItemInMsg_CSharp[] sortedlist = new ItemInMsg_CSharp[num2];
        // Loops over every gem cell: the first num2 receive the sorted items and the rest are
        // cleared.
        for (int i = 0; i < num; i++)
        {
            if (i < num2)
            {
                item = sortlist[i];
                if (item != null)
                {
                    item.Index = i;
                    m_gemCells[i] = item;
                    sortedlist[i] = item.itemMsgRef;
                    GUIGlobalEvent.Instance().AddItemToBag(i, BagType.Bag_Ruby, item);
                }
            }
            else
            {
                m_gemCells[i] = null;
                GUIGlobalEvent.Instance().AddItemToBag(i, BagType.Bag_Ruby, null);
            }
        }
        return sortedlist;
    }

    /// <summary>
    /// Ascending id, and within one id the larger count first.
    /// </summary>
    private int sortGem(UIItem item0, UIItem item1)
    {
        if (item0.Cfg.id < item1.Cfg.id)
        {
            return -1;
        }
        else if (item0.Cfg.id == item1.Cfg.id)
        {
            if (item0.Count > item1.Count)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }
        else
        {
            return 1;
        }
    }

    private ItemInMsg_CSharp[] sortPetCells()
    {
        int num = m_petCells.Length;
        List<UIItem> sortlist = new List<UIItem>();

        UIItem item;
        UIItem nextitem;

        for (int i = 0; i < num; i++)
        {
            item = m_petCells[i];
            if (item != null)
            {
                sortlist.Add(item);
                for (int j = i + 1; j < num; j++)
                {
                    nextitem = m_petCells[j];
                    if (nextitem != null && nextitem.Cfg.id == item.Cfg.id)
                    {
                        if (item.Count + nextitem.Count <= item.Cfg.stack)
                        {
                            item.Count = item.Count + nextitem.Count;
                            item.itemMsgRef.itemDurableOrNum = (UInt32)item.Count;
                            m_petCells[j] = null;
                        }
                        else
                        {
                            nextitem.Count = item.Count + nextitem.Count - (int)item.Cfg.stack;
                            item.Count = (int)item.Cfg.stack;
                            nextitem.itemMsgRef.itemDurableOrNum = (UInt32)nextitem.Count;
                            item.itemMsgRef.itemDurableOrNum = (UInt32)item.Count;
                        }
                    }
                }
            }
        }
        sortlist.Sort(sortGem);

        int num2 = sortlist.Count;
        ItemInMsg_CSharp[] sortedlist = new ItemInMsg_CSharp[num2];
        for (int i = 0; i < num; i++)
        {
            if (i < num2)
            {
                item = sortlist[i];
                item.Index = i;
                m_petCells[i] = item;
                sortedlist[i] = item.itemMsgRef;
                GUIGlobalEvent.Instance().AddItemToBag(i, BagType.Bag_Pet, item);
            }
            else
            {
                m_petCells[i] = null;
                GUIGlobalEvent.Instance().AddItemToBag(i, BagType.Bag_Pet, null);
            }
        }
        return sortedlist;
    }
    #endregion

    /// <summary>
    /// Fills the suit panel of an item tooltip with the suit name, pieces owned, total pieces and
    /// the first bonus attribute.
    /// </summary>
    private void HandleOnRequestRefreshSuitInfo(UIItem item, EquipmentInfos equipInfos)//更新套装信息
    {
        if (item.Cfg.suit_id != 0)
        {
            bool hasCompleted = false;
            SuitConfig curSuit = null;
            // When the item belongs to the suit whose bonus is active, the stored config is
            // reused; otherwise it is loaded by suit id.
            if (m_curSuitConfig != null && item.Cfg.suit_id == m_curSuitConfig.id)
            {//已经穿上套装的情况下
                hasCompleted = true;
                curSuit = m_curSuitConfig;
            }
            else
            {  //套装还没有穿上
                hasCompleted = false;
                curSuit = EquipConfigManager.Instance().GetSuitConfigFromCSV(item.Cfg.suit_id);
            }


            string suitName = null;
            int haveNum = 0;
            int total = 0;        
            total = curSuit.partList.Length;//[装备的部件编号]的长度==总部件数量
            // An item shown from the bag counts as one piece; a worn item counts every worn piece
            // of its suit.
            if (item.itemRegion == E_ITEMOP_REGION_CSharp.BAG)
            {
                haveNum = 1;//背包之中必然是没有穿套装的
            }
            else
            {              
                haveNum = getSuitPartNum(curSuit.id, total);//item.Cfg.suit_id | total小于== haveNum则表示拥有几个配套的套装件
            }
           
            // Completion is recomputed from the counts, so the flag set above is always replaced.
            hasCompleted = (total <= haveNum);
            suitName = curSuit.name;
            // Only the suit's first attribute is shown, its init_min scaled by the item's
            // attach_level.
            EquipAttachAttrSetConfig aasConfig = EquipConfigManager.Instance().GetAttachAttrConfigFromCSV(curSuit.attrSetList[0], curSuit.attrIdList[0]);
            // Without that attribute config the panel is left as it was.
            if (aasConfig == null)
            {
                return;
            }
            ItemConfig config = item.Cfg;
            float initMinvalue = PropertyForShow.scaleProperty(aasConfig.init_min, E_PropertyScaleType.REFINE, (uint)aasConfig.type, aasConfig.quality, config.attach_level);
            equipInfos.RefreshSuitInfo(true, hasCompleted, suitName, haveNum, total, (int)aasConfig.type, (int)initMinvalue);
        }
        else
        {//没有穿上任何套装
            equipInfos.RefreshSuitInfo(false, false, string.Empty, 0, 0, 0, 0);
        }
    }

    //取得某个套装对应的部件穿戴数量
    public int getSuitPartNum(uint suitId, int total)
    {  
        // Counts worn cells whose item carries this suit id.
        int haveNum = 0;
        int allEquipSize = m_equipCells.Length;
        UIItem item = null;
        for (int i = 0; i < allEquipSize; i++)
        {
            item = m_equipCells[i];
            if (item != null && item.Cfg.suit_id == suitId)
            {
                haveNum++;
            }
        }
        return haveNum;
    }



    /// <summary>
    /// 属性面板信息
    /// </summary>
    /// <returns></returns>
    string[] getAttributeList()
    {
        #region 属性刷新前先更新所有的属性
        // Pet properties are refreshed first so the pet-derived totals read below are current.
        PetManager.Instance().refreshPetPropertyOutSide();
        #endregion
        // Fills all 67 slots in a fixed order: 6 summary values, 10 base values, 10 transformed
        // values, 17 further stats, 10 pet and percent values, 2 toughness values, 4 more percents
        // and 8 currencies. The UI receives only this array, so each value's meaning comes from
        // its position, and an added entry needs a larger array and the same place on the
        // receiving side.
        string[] atts = new string[67];
        AssetProperty assetProperty = MyPlayerInfo.Instance().MyAssetProperty;
        PlayerProperty property = MyPlayerInfo.Instance().Property;
        // Scaled values are recalculated before any of them is read.
        property.recalcuScaleProperties();
        int len = 0;
        atts[len] = MyPlayerInfo.Instance().Level.ToString(); len++;
        atts[len] = MyPlayerInfo.Instance().MaxHP.ToString(); len++;
        atts[len] = MyPlayerInfo.Instance().MaxMP.ToString(); len++;
        atts[len] = ((int)property.getFinalProperty(E_PROPERTY.ATK_FINAL)).ToString(); len++;
        atts[len] = ((int)property.getFinalProperty(E_PROPERTY.DEF_FINAL)).ToString(); len++;      
        atts[len] = MyPlayerInfo.Instance().ServerPower.ToString(); len++;
               
        //低等级属性
        atts[len] = getShowPropertyVal(property, E_PROPERTY.MAX_HP); len++;
        atts[len] = getShowPropertyVal(property, E_PROPERTY.MAX_MP); len++;
        atts[len] = getShowPropertyVal(property, E_PROPERTY.ATK_FINAL); len++;
        atts[len] = getShowPropertyVal(property, E_PROPERTY.DEF_FINAL); len++;
        atts[len] = getShowPropertyVal(property, E_PROPERTY.BLOCK); len++;
        atts[len] = getShowPropertyVal(property, E_PROPERTY.CRI); len++;
        atts[len] = getShowPropertyVal(property, E_PROPERTY.CRI_ADD); len++;
        atts[len] = getShowPropertyVal(property, E_PROPERTY.HIT); len++;
        atts[len] = getShowPropertyVal(property, E_PROPERTY.DODGE); len++;
        atts[len] = getShowPropertyVal(property, E_PROPERTY.TOUGH); len++;

        atts[len] = getLevelTransShowPropertyVal(property, E_PROPERTY.MAX_HP); len++;
        atts[len] = getLevelTransShowPropertyVal(property, E_PROPERTY.MAX_MP); len++;
        atts[len] = getLevelTransShowPropertyVal(property, E_PROPERTY.ATK_FINAL); len++;
        atts[len] = getLevelTransShowPropertyVal(property, E_PROPERTY.DEF_FINAL); len++;
        atts[len] = getLevelTransShowPropertyVal(property, E_PROPERTY.BLOCK); len++;
        atts[len] = getLevelTransShowPropertyVal(property, E_PROPERTY.CRI); len++;
        atts[len] = getLevelTransShowPropertyVal(property, E_PROPERTY.CRI_ADD); len++;
        atts[len] = getLevelTransShowPropertyVal(property, E_PROPERTY.HIT); len++;
        atts[len] = getLevelTransShowPropertyVal(property, E_PROPERTY.DODGE); len++;
        atts[len] = getLevelTransShowPropertyVal(property, E_PROPERTY.TOUGH); len++;

        atts[len] = getShowPropertyVal(property, E_PROPERTY.GOLD_ADD); len++;
        atts[len] = getShowPropertyVal(property, E_PROPERTY.DROP_RATE); len++;
        atts[len] = getShowPropertyVal(property, E_PROPERTY.EXP_ADD); len++;
        atts[len] = getShowPropertyVal(property, E_PROPERTY.MP_RECOVER); len++;
        atts[len] = getShowPropertyVal(property, E_PROPERTY.ATK_MP_RECOVER); len++;
        atts[len] = getShowPropertyVal(property, E_PROPERTY.POISON); len++;
        atts[len] = getShowPropertyVal(property, E_PROPERTY.BURN); len++;
        atts[len] = getShowPropertyVal(property, E_PROPERTY.FREEZE); len++;
        atts[len] = getShowPropertyVal(property, E_PROPERTY.SILENCE); len++;
        atts[len] = getShowPropertyVal(property, E_PROPERTY.DAZZLE); len++;
        atts[len] = getShowPropertyVal(property, E_PROPERTY.SLOW); len++;

        atts[len] = getShowPropertyVal(property, E_PROPERTY.DAZZLE_PRE); len++;
        atts[len] = getShowPropertyVal(property, E_PROPERTY.FREEZE_PRE); len++;
        atts[len] = getShowPropertyVal(property, E_PROPERTY.SLOW_PRE); len++;
        atts[len] = getShowPropertyVal(property, E_PROPERTY.SILENCE_PRE); len++;
        atts[len] = getShowPropertyVal(property, E_PROPERTY.POISON_PRE); len++;
        atts[len] = getShowPropertyVal(property, E_PROPERTY.BURN_PRE); len++;


        atts[len++] = getShowPropertyVal(property, E_PROPERTY.PET_ATK_PER, true);
        atts[len++] = getShowPropertyVal(property, E_PROPERTY.PET_HP_PER, true);
        atts[len++] = getShowPropertyVal(property, E_PROPERTY.PET_CRI_PER, true);
        atts[len++] = getShowPropertyVal(property, E_PROPERTY.PET_DMG_REDUCE_PER, true);
        atts[len++] = getShowPropertyVal(property, E_PROPERTY.DMG_REDUCE, true);
        atts[len++] = getShowPropertyVal(property, E_PROPERTY.DMG_TO_HP_PER, true);
        atts[len++] = getShowPropertyVal(property, E_PROPERTY.DMG_TO_HP, true);
        atts[len++] = getShowPropertyVal(property, E_PROPERTY.ATK_ADD_PERCENT, true);
        atts[len++] = getShowPropertyVal(property, E_PROPERTY.HP_PERCENT, true);
        atts[len++] = getShowPropertyVal(property, E_PROPERTY.MP_PERCENT, true);

        //坚韧减少暴击率抗暴等级属性
        float tough = property.getScaleFinalProperty(E_PROPERTY.TOUGH);
        float criPerRe = property.getScaleFinalProperty(E_PROPERTY.CRI_PER_REDUCE);
        // Critical-rate reduction is toughness divided by DamageCalculator.TOUGH_RATE_FACTOR plus
        // CRI_PER_REDUCE; critical-damage reduction below uses TOUGH_MULTIPLE_FACTOR the same way.
        float criPerReVal = (tough / DamageCalculator.TOUGH_RATE_FACTOR) + criPerRe;
        atts[len++] = getValPercentString(criPerReVal);
        float criDmgRe = property.getScaleFinalProperty(E_PROPERTY.CRI_DMG_REDUCE);
        float criDmgVal = (tough / DamageCalculator.TOUGH_MULTIPLE_FACTOR) + criDmgRe;
        atts[len++] = getValPercentString(criDmgVal);

        atts[len++] = getShowPropertyVal(property, E_PROPERTY.PET_AFFECT_RATE, true);
        atts[len++] = getShowPropertyVal(property, E_PROPERTY.ATK_MP_RECOVER, true);
        atts[len++] = getShowPropertyVal(property, E_PROPERTY.ATK_TO_MP_PER, true);
        atts[len++] = getShowPropertyVal(property, E_PROPERTY.EX_HIT_RATE, true);
        
        // The last eight slots are currencies and counters. The final one does not advance len
        // because it fills index 66, the last slot.
        atts[len] = assetProperty.gold.ToString(); len++;
        atts[len] = assetProperty.blue_crystal.ToString(); len++;
        atts[len] = assetProperty.red_crystal.ToString(); len++;
        atts[len] = assetProperty.knowledge.ToString(); len++;   //知识
        atts[len] = assetProperty.honor.ToString(); ; len++;    // 荣誉   
        atts[len] = AstrologyManager.Instance().DecNum.ToString(); len++;     //天罡星运，一天可进行翻牌
        atts[len] = UnionManager.Instance().GetUnionDonation().ToString(); len++;  //公会贡献值
        atts[len] = assetProperty.pvpMedalNum.ToString();
        return atts;
    }

    /// <summary>
    /// 获取低等级属性的显示
    /// </summary>
    /// <returns>The show property value.</returns>
    /// <param name="prop">Property.</param>
    string getShowPropertyVal(PlayerProperty ap, E_PROPERTY prop, bool isPercent = false)
    {
        // Negative values show as 0; percentages go through getValPercentString and other values
        // are truncated to int.
        float val = ap.getScaleFinalProperty(prop);
        if (val < 0)
        {
            val = 0;
        }
        if (isPercent)
        {
            return getValPercentString(val);
        }
        else
        {
            return ((int)val).ToString();
        }
    }

    /// <summary>
    /// Turns a fraction into a percent string, with precision chosen by size. 0 gives "0" with no
    /// sign; 0.05 gives "5.00%"; 0.25 gives "25.0%"; 1.5 gives "150%"; exactly 0.1 gives "10.00%"
    /// because 10 is not above 10. The decimal separator follows the current culture.
    /// </summary>
    string getValPercentString(float fval)
    {
        if (fval == 0)
        {
            return "0";
        }
        else
        {
            fval *= 100;

            if (fval > 10 && fval < 100)
            {
                return fval.ToString("f1") + "%";
            }
            else if (fval >= 100)
            {
                return fval.ToString("f0") + "%";
            }
            else
            {
                return fval.ToString("f2") + "%";
            }
        }        
    }

    string getRealPropertyVal(PlayerProperty ap, E_PROPERTY prop)
    {
        float val = (int)ap.getFinalProperty(prop);
        if (val < 0)
        {
            val = 0;
        }
        return val.ToString();
    }

    /// <summary>
    /// 获取翻10级转换属性的显示
    /// </summary>
    /// <returns>The level trans show property value.</returns>
    /// <param name="ap">Ap.</param>
    /// <param name="prop">Property.</param>
    string getLevelTransShowPropertyVal(PlayerProperty ap, E_PROPERTY prop)
    {
        // Final attack and defence are tuned through the base ATK and DEF ids with TRANS_FOR_SHOW.
        // Block, crit, crit-add, hit, dodge and toughness are then shown as percents with two
        // decimals, and the others as truncated ints.
        float val = ap.getScaleFinalProperty(prop);
        if (val < 0)
        {
            val = 0;
        }
        E_PROPERTY baseProp = prop;

        if (prop == E_PROPERTY.ATK_FINAL)
        {
            baseProp = E_PROPERTY.ATK;
        }
        else if (prop == E_PROPERTY.DEF_FINAL)
        {
            baseProp = E_PROPERTY.DEF;
        }
        val = PropertyForShow.tuneProperty(
                    val,
                    E_PropertyScaleType.TRANS_FOR_SHOW,
                    (uint)baseProp,
                    1,
                    0);

        if (prop == E_PROPERTY.BLOCK || prop == E_PROPERTY.CRI || prop == E_PROPERTY.CRI_ADD ||
            prop == E_PROPERTY.HIT || prop == E_PROPERTY.DODGE || prop == E_PROPERTY.TOUGH)
        {
            val *= 100f;
            return val.ToString("f2") + "%";
        }
        else
        {
            return ((int)val).ToString();
        }
    }
       
    private ItemInMsg_CSharp[] testItemList()
    {
        ItemInMsg_CSharp[] list = new ItemInMsg_CSharp[15];
        ItemInMsg_CSharp item = new ItemInMsg_CSharp();
        item.itemUID = 1;
        item.itemDurableOrNum = 1;
        list[0] = item;
        ItemInMsg_CSharp item1 = new ItemInMsg_CSharp();
        item1.itemUID = 1;
        item1.itemDurableOrNum = 1;
        list[1] = item1;

        return list;
    }

    /// <summary>
    /// Undoes the subscriptions OnEnter added and leaves the wing-devil state.
    /// </summary>
    public void OnExit()
    {
        GlobalEvent.Instance().OnMoveItemRes -= HandleOnMoveItemRes;
        GamePlayEvent.Instance().OnAddExp -= HandleOnAddExp;

        GUIGlobalEventHandler.Instance().OnRequestAddNormalBagCell -= HandleOnRequestAddNormalBagCell;
        GUIGlobalEventHandler.Instance().OnUsePros -= HandleOnUsePros;
        GUIGlobalEventHandler.Instance().OnRequestRefreshSuitInfo -= HandleOnRequestRefreshSuitInfo;
        GUIGlobalEventHandler.Instance().OnRequestBag -= HandleOnRequestBag;
        GUIGlobalEventHandler.Instance().OnRequestAttributeInfo -= HandleOnRequestAttributeInfo;
        GUIGlobalEventHandler.Instance().OnEquipmentDecompose -= HandleOnEquipmentDecompose;
        GUIGlobalEventHandler.Instance().OnRequestCleanUpBag -= HandleOnRequestCleanUpBag;
        GUIGlobalEventHandler.Instance().OnRequestDecomposePreview -= HandleOnRequestDecomposePreview;
        GUIGlobalEventHandler.Instance().OnModifyRoleName -= HandleOnModifyRoleName;

        WingDevilManager.Instance().OnExit();

        // When the system menu is destroyed the window is hidden. Otherwise its events are
        // unregistered and ShowTransformOnlyX is called with false, which OnEnter reverses.
        if (CommonUIManager.DestroySystemMenu)
        {
            ComponentSingleton<BagUI>.Ins.Hide(true);
        }
        else
        {
            ComponentSingleton<BagUI>.Ins.UnregisetEvents();
            if (ComponentSingleton<BagUI>.Ins.IsShowAndActive() && ComponentSingleton<BagUI>.Ins.GetWinObj() != null)
            {
                GUIHelper.ShowTransformOnlyX(ComponentSingleton<BagUI>.Ins.GetWinObj().transform, false);
            }
        }
    }

    /// <summary>
    /// Final teardown: removes the constructor's subscriptions and the move handler, copies worn
    /// items back into the player's equipment cache and wing type, and drops the singleton.
    /// </summary>
    public void OnReset()
    {
        GlobalEvent.Instance().OnReceiveBagMark -= HandleOnReceiveBagMark;
        GlobalEvent.Instance().OnGainItemDispNotiInBag -= HandleOnGainItemDispNotiInBag;
        GlobalEvent.Instance().OnReceiveBagItemList -= HandleOnReceiveBagItemList;
        GlobalEvent.Instance().OnBagRemoveItem -= HandleOnBagRemoveItem;
        GlobalEvent.Instance().OnUnlockBagGrid -= HandleOnUnlockBagGrid;
        GlobalEvent.Instance().OnSendBagCleanMark -= HandleOnSendBagCleanMark;
        GlobalEvent.Instance().OnCleanBag -= HandleOnCleanBag;
        GlobalEvent.Instance().OnCleanBagNewRes -= HandleOnCleanBagNewRes;
        GlobalEvent.Instance().OnUsePropsRes -= HandleOnUsePropsRes;
        GlobalEvent.Instance().OnEndCleanBagRes -= HandleOnEndCleanBagRes;
        GlobalEvent.Instance().OnItemDecomposeRst -= HandleOnItemDecomposeRst;
        GlobalEvent.Instance().OnNewItemDecomposed -= HandleOnNewItemDecomposed;
        GlobalEvent.Instance().OnMobileElemenBagRst -= MobileElemenBagRst;
        GUIGlobalEventHandler.Instance().OnItemPositionChange -= HandleOnItemPositionChange;
        GUIGlobalEventHandler.Instance().OnSellItem -= HandleOnSellItem;

        GlobalEvent.Instance().OnMoveItemRes -= HandleOnMoveItemRes;

        MyPlayerInfo myInfo = MyPlayerInfo.Instance();
        if (myInfo != null)
        {
            Dictionary<UInt64, ItemInMsg_CSharp[]> roleEquips = myInfo.m_dictRoleEquips;
            if (roleEquips != null && roleEquips.ContainsKey(myInfo.RoleID) && this.m_equipCells != null)
            {
                ItemInMsg_CSharp[] aRoleEquips = roleEquips[myInfo.RoleID];
                if (aRoleEquips != null)
                {
                    int numEquips = aRoleEquips.Length;
                    UIItem uitem = null;
                    // Indexes m_equipCells with the cache's length, so the cached array may hold
                    // at most eight entries.
                    for (int i = 0; i < numEquips; ++i)
                    {
                        uitem = this.m_equipCells[i];
                        if (uitem != null)
                        {
                            // Stores the worn item's message object itself, so the cache and the
                            // item share it.
                            aRoleEquips[i] = uitem.itemMsgRef;
                        }
                        else
                        {
                            aRoleEquips[i] = null;
                        }
                    }
                }
            }

            Dictionary<UInt64, uint> roleWingType = myInfo.m_dictRoleWingType;//更新翅膀数据
            if (roleWingType != null && myInfo.wingData != null && myInfo.wingData.refWingData != null)
                roleWingType[myInfo.RoleID] = (uint)myInfo.wingData.refWingData.wingType;
        }
        // The next Instance() call builds a new manager that needs init again.
        m_instance = null;
    }
    
    #region CallBack from GUI
    /// <summary>
    /// Redraws one tab. The normal tab shows the unlocked cells and the worn items; the gem and pet
    /// tabs use their fixed sizes. Nothing happens until the normal bag is allocated.
    /// </summary>
    void HandleOnRequestBag(BagUI.E_Tag type)
    {
        if (m_bagCells != null)
        {
            if (type == BagUI.E_Tag.Normal)
            {
                GUIGlobalEvent.Instance().SetBagSize(BagUI.E_Tag.Normal, 4, (int)m_unlockEndGrid);
                GUIGlobalEvent.Instance().InitNormalBagItems(m_bagCells);
                GUIGlobalEvent.Instance().InitEquipmentsToSlot(m_equipCells);
            }
            else if (type == BagUI.E_Tag.Gem)
            {
                GUIGlobalEvent.Instance().SetBagSize(BagUI.E_Tag.Gem, 4, BagManager.GEM_NUM);
                GUIGlobalEvent.Instance().InitGemBagItems(m_gemCells);
            }
            else if (type == BagUI.E_Tag.PetChip)
            {
                GUIGlobalEvent.Instance().SetBagSize(BagUI.E_Tag.PetChip, 4, BagManager.PET_NUM);
                GUIGlobalEvent.Instance().InitPetChipBagItems(m_petCells);
            }

        }
    }

    private void extendBagCells(int extendNum)
    {
        int num = m_bagCells.Length;
        num += extendNum;
        UIItem[] cells = new UIItem[num];
        for (int i = 0; i < m_bagCells.Length; i++)
        {
            cells[i] = m_bagCells[i];
        }
        m_bagCells = cells;
        GUIGlobalEvent.Instance().InitNormalBagItems(m_bagCells);
        GUIGlobalEvent.Instance().InitEquipmentsToSlot(m_equipCells);
    }

    /// <summary>
    /// 预先计算物品放入的背包类型及格子
    /// </summary>
    public bool PreHandleItemBagPosition(ref ItemInMsg_CSharp _itemInMsg_CSharp, ref int _slotIndex, ref BagType _bagType)
    {
        // Maps config type to a bag: types 1–4 and 7 go to the normal bag, 6 to the quest bag and
        // 5 to the gem bag; 8 and 9 return true with no slot, and any other type keeps the
        // caller's bag type. False comes only from a -1 slot, which means a full normal bag or a
        // bag type outside those three.
        ItemConfig cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(_itemInMsg_CSharp.itemType);
        if ((cfg.type > 0 && cfg.type < 5) || cfg.type == 7)
        {
            _bagType = BagType.Bag_Normal;
        }
        else if (cfg.type == 6)
        {
            _bagType = BagType.Bag_Mission;
        }
        else if (cfg.type == 5)
        {
            _bagType = BagType.Bag_Ruby;
        }
        else if (cfg.type == 8 || cfg.type == 9)
        {
            return true;
        }
        _slotIndex = PrePositionInBag(_bagType, _itemInMsg_CSharp, cfg);
        if (_slotIndex == -1)
        {
            return false;
        }
        return true;
    }

    private void CheckOrangeEquip(UIItem item)
    {
    }

    private void GetAPet(UIItem item)
    {
    }

    /// <summary>
    /// Passes a newly added gem to the share UI only when sharing is enabled.
    /// </summary>
    private void GetGoodDiamond(UIItem item)
    {
        if (item == null)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("MixDiamond is null!");
            }
            return;
        }
        if (!ShareInfoUI.CanShareInfo)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("不需要显示分享！");
            }
            return;
        }
        ComponentSingleton<ShareInfoUI>.Ins.GetMixDiamond(item);
    }

    /// <summary>
    /// 向背包中添加物品
    /// </summary>
    public void addItemToBag(BagType _bagType, uint _itemPos, ItemInMsg_CSharp _itemMsg)
    {
        // Builds the item with genUIItem, stores it at _itemPos in the array for _bagType, draws
        // it, then sends notices. Normal and gem additions mark the bag for sorting, and worn
        // items have their stats added at once.
        UIItem uiItem = null;
        bool isNormal = false;
        bool isPet = false;
        bool isGem = false;
        switch (_bagType)
        {
            case BagType.Bag_Normal:
                uiItem = genUIItem(_itemMsg, _itemPos, 0, BagType.Bag_Normal, false);
                uiItem.Count = (int)_itemMsg.itemDurableOrNum;
                m_bagCells[_itemPos] = uiItem;
                m_bagItemDirty = true;
                isNormal = true;
                break;
            case BagType.Bag_Ruby:
                uiItem = genUIItem(_itemMsg, _itemPos, 0, BagType.Bag_Ruby, false);
                uiItem.Count = (int)_itemMsg.itemDurableOrNum;
                m_gemCells[_itemPos] = uiItem;
                // A new gem may suit a worn socket, so the better-gem hint is re-evaluated.
                checkAllHasBetterGem();
                m_bagItemDirty = true;
                isGem = true;
                break;
            case BagType.EquipBlob:
                // For worn items _itemPos is both the grid index and the equip slot.
                uiItem = genUIItem(_itemMsg, _itemPos, _itemPos, BagType.EquipBlob, true);
                addToProperty(uiItem, MyPlayerInfo.Instance().Property, true);
                m_equipCells[_itemPos] = uiItem;
                break;
            case BagType.Bag_Mission:
                uiItem = genUIItem(_itemMsg, _itemPos, 0, BagType.Bag_Mission, false);
                uiItem.Count = (int)_itemMsg.itemDurableOrNum;
                m_questCells[_itemPos] = uiItem;
                break;
            case BagType.Bag_Pet:
                uiItem = genUIItem(_itemMsg, _itemPos, 0, BagType.Bag_Pet, false);
                uiItem.Count = (int)_itemMsg.itemDurableOrNum;
                m_petCells[_itemPos] = uiItem;
                isPet = true;
                break;
            case BagType.Bag_Element:
                uiItem = genUIItem(_itemMsg, _itemPos, 0, BagType.Bag_Element, false);
                uiItem.Count = (int)_itemMsg.itemDurableOrNum;
                m_ElementCells[_itemPos] = uiItem;
                break;
        }
        // The UI is told even for a bag type the switch does not handle, with a null item.
        GUIGlobalEvent.Instance().AddItemToBag((int)_itemPos, _bagType, uiItem);
        if (uiItem != null)
        {
            // The change notice is not sent while the level type is Newbie.
            if (GameInfo.Instance().LevelType != ELevelType.Newbie)
            {
                GlobalEvent.Instance().NotifyChangeInBag(uiItem);
            }
            if (AutoBuyManager.Instance().IsWaitingGoods)
            {
                AutoBuyManager.Instance().boughtGoods();
            }
            // Item 133 arriving while StrengthenManager waits for goods triggers its
            // OnUnlockGemSlotOk.
            if (StrengthenManager.Instance().m_isWaitingGoods && uiItem.Cfg.id == 133)
            {
                StrengthenManager.Instance().OnUnlockGemSlotOk();
            }
        }
        if (isNormal)
        {
            CheckOrangeEquip(uiItem);
        }
        if (isPet)
        {
            GetAPet(uiItem);
        }
        if (isGem)
        {
            GetGoodDiamond(uiItem);
        }
    }

    /// <summary>
    /// Passing None asks whether anything at all is worn; any other value asks whether a worn item
    /// has that slot.
    /// </summary>
    public bool checkHasEquip(E_UI_ITEMS_EQUIP pos)
    {
        int num = m_equipCells.Length;
        UIItem item = null;
        for (int i = 0; i < num; i++)
        {
            item = m_equipCells[i];
            if (item != null)
            {
                if (pos == E_UI_ITEMS_EQUIP.None)
                {
                    return true;
                }
                if (item.EquipSlot == pos)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// First worn item whose EquipSlot matches, or null.
    /// </summary>
    public UIItem getEquipByPos(E_UI_ITEMS_EQUIP pos)
    {
        int num = m_equipCells.Length;
        UIItem item = null;
        for (int i = 0; i < num; i++)
        {
            item = m_equipCells[i];
            if (item != null && item.EquipSlot == pos)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Five messages for equip slots 0–4; an empty slot gets a new blank message rather than the
    /// shared one.
    /// </summary>
    public ItemInMsg_CSharp[] getAllEquipAvatarInfo()
    {
        ItemInMsg_CSharp[] equips = new ItemInMsg_CSharp[5];
        for (int i = 0; i < 5; i++)
        {
            UIItem item = getEquipByPos((E_UI_ITEMS_EQUIP)i);
            if (item == null)
            {
                equips[i] = new ItemInMsg_CSharp();
            }
            else
            {
                equips[i] = item.itemMsgRef;
            }
        }
        return equips;
    }

    /// <summary>
    /// The same for all eight slots.
    /// </summary>
    public ItemInMsg_CSharp[] getAllEquip()
    {
        int num = 8;
        ItemInMsg_CSharp[] equips = new ItemInMsg_CSharp[num];
        for (int i = 0; i < num; i++)
        {
            UIItem item = getEquipByPos((E_UI_ITEMS_EQUIP)i);
            if (item == null)
            {
                equips[i] = new ItemInMsg_CSharp();
            }
            else
            {
                equips[i] = item.itemMsgRef;
            }
        }
        return equips;
    }

    /// <summary>
    /// Uses getItemTotalNum, which stops at the first bag holding the id, so the requirement is
    /// checked against that bag's count alone.
    /// </summary>
    public bool checkHasItem(uint itemID, int num)
    {
        int total = getItemTotalNum(itemID);
        return total >= num;
    }

    public bool checkHasQualityItem(uint quality)
    {
        int num = m_bagCells.Length;
        UIItem item = null;
        for (int i = 0; i < num; i++)
        {
            item = m_bagCells[i];
            if (item != null && item.Cfg.quality == quality)
            {
                return true;
            }
        }
        return false;
    }

    public UIItem getItem(uint itemID)
    {
        int num = m_bagCells.Length;
        UIItem item = null;
        for (int i = 0; i < num; i++)
        {
            item = m_bagCells[i];
            if (item != null && item.Cfg.id == itemID)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Count of the first matching stack only; getItemAllNum below sums every stack in the normal
    /// bag.
    /// </summary>
    public int getItemNum(uint itemID)
    {
        int num = m_bagCells.Length;
        UIItem item = null;
        for (int i = 0; i < num; i++)
        {
            item = m_bagCells[i];
            if (item != null && item.Cfg.id == itemID)
            {
                return item.Count;
            }
        }
        return 0;
    }

    public int getItemAllNum(uint itemID)
    {
        int num = m_bagCells.Length;
        int total = 0;
        UIItem item = null;
        for (int i = 0; i < num; i++)
        {
            item = m_bagCells[i];
            if (item != null && item.Cfg.id == itemID)
            {
                total += item.Count;
            }
        }
        return total;
    }

    /// <summary>
    /// 依次在普通背包、宠物碎片背包、宝石背包中统计物品数量
    /// </summary>
    public int getItemTotalNum(uint itemID)
    {
        // Later bags are scanned only while the total is still 0: 3 in the normal bag and 5 in the
        // gem bag give 3, while none in the normal bag and 4 pet fragments give 4.
        int num = 0;
        UIItem item = null;
        int total = 0;
        if (m_bagCells != null)
        {
            num = m_bagCells.Length;
            for (int i = 0; i < num; i++)
            {
                item = m_bagCells[i];
                if (item != null && item.Cfg.id == itemID)
                {
                    total += item.Count;
                }
            }
        }
        if (total == 0 && m_petCells != null)
        {
            num = m_petCells.Length;
            for (int i = 0; i < num; i++)
            {
                item = m_petCells[i];
                if (item != null && item.Cfg.id == itemID)
                {
                    total += item.Count;
                }
            }
        }
        if (total == 0 && m_gemCells != null)
        {
            num = m_gemCells.Length;
            for (int i = 0; i < num; i++)
            {
                item = m_gemCells[i];
                if (item != null && item.Cfg.id == itemID)
                {
                    total += item.Count;
                }
            }
        }
        return total;
    }

    /// <summary>
    /// Returns the stored Index of the first stack whose count is at most stack, or of the first
    /// stack at all when stack is 0; -1 when none.
    /// </summary>
    public int getItemSlot(uint itemID, uint stack = 0)
    {
        int num = m_bagCells.Length;
        UIItem item = null;
        for (int i = 0; i < num; i++)
        {
            item = m_bagCells[i];
            if (item != null && item.Cfg.id == itemID)
            {
                if (stack == 0 || item.Count <= stack)
                {
                    return item.Index;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Collects bag items and worn items of this id whose level is at least level; returns null,
    /// not an empty list, when none match.
    /// </summary>
    public List<UIItem> getItemSlotS(uint itemID, uint level)
    {
        List<UIItem> list = null;
        int num = m_bagCells.Length;
        UIItem item = null;
        for (int i = 0; i < num; i++)
        {
            item = m_bagCells[i];
            if (item != null && item.Cfg.id == itemID && item.Level >= level)
            {
                if (list == null)
                {
                    list = new List<UIItem>();
                }
                list.Add(item);
            }
        }
        for (int i = 0; i < m_equipCells.Length; i++)
        {
            item = m_equipCells[i];
            if (item != null && item.Cfg.id == itemID && item.Level >= level)
            {
                if (list == null)
                {
                    list = new List<UIItem>();
                }
                list.Add(item);
            }
        }
        return list;
    }

    public int getSlotNum(int slot)
    {
        UIItem item = m_bagCells[slot];
        if (item != null)
        {
            return item.Count;
        }
        return 0;
    }

    public int getItemSlotAvailable(uint itemID, int num)
    {
        // With stack 10 and count 7, num 2 matches (9 < 10) but num 3 does not, since 10 < 10 is
        // false.
        int cellNum = m_bagCells.Length;
        UIItem item = null;
        for (int i = 0; i < cellNum; i++)
        {
            item = m_bagCells[i];
            // Only a stack of the same item with room for num more items matches.
            if (item != null && item.Cfg.id == itemID && item.Count + num < item.Cfg.stack)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Same strict test as getItemSlotAvailable, over the gem bag.
    /// </summary>
    public int getGemSlotAvailable(uint itemID, int num)
    {
        int cellNum = m_gemCells.Length;
        UIItem item = null;
        for (int i = 0; i < cellNum; i++)
        {
            item = m_gemCells[i];
            if (item != null && item.Cfg.id == itemID && item.Count + num < item.Cfg.stack)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Starts at startSlot so callers can walk successive stacks; num 0 accepts any stack of the
    /// id.
    /// </summary>
    public int getNextItemSlot(uint itemID, int startSlot, int num)
    {
        int cellNum = m_bagCells.Length;
        UIItem item = null;
        for (int i = startSlot; i < cellNum; i++)
        {
            item = m_bagCells[i];
            if (item != null && item.Cfg.id == itemID)
            {
                if (num == 0 || item.Count + num < item.Cfg.stack)
                {
                    return i;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// The first non-full stack of this gem anywhere wins over an earlier empty cell. The first
    /// empty cell is the fallback, and -1 means neither exists.
    /// </summary>
    public int getGemSlot(uint gemID)
    {
        int num = m_gemCells.Length;
        UIItem item = null;
        int emptySlot = -1;
        for (int i = 0; i < num; i++)
        {
            item = m_gemCells[i];
            if (item != null && item.Cfg.id == gemID && item.Count < item.Cfg.stack)
            {
                return i;
            }
            if (item == null && emptySlot == -1)
            {
                emptySlot = i;
            }
        }
        return emptySlot;
    }

    /// <summary>
    /// Only unlocked cells count as empty slots.
    /// </summary>
    public int getEmptySlot()
    {
        UIItem item = null;
        for (int i = 0; i < m_unlockEndGrid; i++)
        {
            item = m_bagCells[i];
            if (item == null)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Scans all GEM_NUM cells.
    /// </summary>
    public int getGemEmptySlot()
    {
        UIItem item = null;
        for (int i = 0; i < GEM_NUM; i++)
        {
            item = m_gemCells[i];
            if (item == null)
            {
                return i;
            }
        }
        return -1;
    }

    public int getAllEmptySlot()
    {
        UIItem item = null;
        int count = 0;
        for (int i = 0; i < m_unlockEndGrid; i++)
        {
            item = m_bagCells[i];
            if (item == null)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Clears the array cell at the item's Index when its count is zero or less; the UI is not
    /// redrawn here.
    /// </summary>
    public void updateGemSlot(UIItem gemItem)
    {
        if (gemItem.Count <= 0)
        {
            m_gemCells[gemItem.Index] = null;
        }
    }

    public bool getIsEquiped(E_UI_ITEMS_EQUIP pos)
    {
        int num = m_equipCells.Length;
        UIItem item = null;
        for (int i = 0; i < num; i++)
        {
            item = m_equipCells[i];
            if (item != null && item.EquipSlot == pos)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A full quest or gem bag yields the array length, one past the last cell, rather than -1;
    /// only the normal bag and other types can give -1.
    /// </summary>
    private int PrePositionInBag(BagType _bagType, ItemInMsg_CSharp _itemMsg, ItemConfig _cfg)
    {
        if (_bagType == BagType.Bag_Normal)
        {
            return PrePositionInBagHandler(m_bagCells, _itemMsg, _cfg);
        }
        if (_bagType == BagType.Bag_Mission)
        {
            int questSlot = PrePositionInBagHandler(m_questCells, _itemMsg, _cfg);
            if (questSlot <= -1)
            {
                questSlot = m_questCells.Length;
            }
            return questSlot;
        }
        if (_bagType == BagType.Bag_Ruby)
        {
            int gemSlot = PrePositionInBagHandler(m_gemCells, _itemMsg, _cfg);
            if (gemSlot <= -1)
            {
                gemSlot = m_gemCells.Length;
            }
            return gemSlot;
        }
        return -1;
    }

    /// <summary>
    /// 优先寻找可叠加的格子，其次寻找空格子
    /// </summary>
    private int PrePositionInBagHandler(UIItem[] _bagCells, ItemInMsg_CSharp _itemMsg, ItemConfig _cfg)
    {
        // The first pass, for stackable items only, looks for a cell with the same id and flags
        // whose count plus the incoming count stays within the stack; the second pass takes the
        // first empty cell. With stack 20 and 15 in cell 3, 5 incoming goes to cell 3 and 6
        // incoming to the first empty cell. The normal bag, recognised by reference, is searched
        // only up to m_unlockEndGrid.
        int slot = -1;
        int count = (int)(_bagCells == m_bagCells ? m_unlockEndGrid : (uint)_bagCells.Length);
        bool found = false;
        UIItem cell;
        int index = 0;
        if (_cfg.stack > 1)
        {
            while (!found && index < count)
            {
                cell = _bagCells[index++];
                if (cell != null && _cfg.id == cell.Cfg.id
                    && cell.itemMsgRef.itemFlags == _itemMsg.itemFlags
                    && cell.Count + _itemMsg.itemDurableOrNum <= (int)cell.Cfg.stack)
                {
                    // index was already advanced by the post-increment, hence minus one.
                    slot = index - 1;
                    found = true;
                }
            }
        }
        index = 0;
        while (!found && index < count)
        {
            cell = _bagCells[index++];
            if (cell == null)
            {
                slot = index - 1;
                found = true;
            }
        }
        return slot;
    }

    /// <summary>
    /// Stops at the first gem that has a target. Only when no gem has one is the hint cleared,
    /// once, which is why batch mode suppresses the per-gem clear.
    /// </summary>
    public void checkAllHasBetterGem()
    {
        if (m_gemCells == null)
        {
            return;
        }
        int num = m_gemCells.Length;
        UIItem item = null;
        for (int i = 0; i < num; i++)
        {
            item = m_gemCells[i];
            if (item != null && checkHasBetterGem(item, true))
            {
                return;
            }
        }
        GUIGlobalEvent.Instance().BetterGemToEmbed(-1, -1);
    }

    /// <summary>
    /// 检测身上装备是否有可以镶嵌更好宝石的孔
    /// </summary>
    public bool checkHasBetterGem(UIItem betterGem, bool batch = false)
    {
        // A gem suits an unlocked socket in two cases: the socket is empty and its hole stone type
        // equals the gem's sub-type, or it holds a gem of the same sub-type with a lower id. The
        // first match is reported as equip index and gem index.
        if (betterGem == null)
        {
            return false;
        }
        UIItem[] equips = m_equipCells;
        int num = equips.Length;
        UIItem equip = null;
        UIGemSlot[] gemSlots = null;
        UIGemSlot gemSlot = null;
        EquipHoleConfig holeCfg = null;
        for (int i = 0; i < num; i++)
        {
            equip = equips[i];
            if (equip == null)
            {
                continue;
            }
            gemSlots = equip.GemSlots;
            // holeStoneTypeList is read at the socket's position, so it needs an entry for every
            // unlocked socket.
            holeCfg = EquipConfigManager.Instance().GetEquipHoleConfigFromCSV(equip.Cfg.id);
            if (gemSlots == null)
            {
                continue;
            }
            for (int j = 0; j < gemSlots.Length; j++)
            {
                gemSlot = gemSlots[j];
                if (gemSlot != null && gemSlot.UnLock)
                {
                    if (gemSlot.cfg == null && holeCfg.holeStoneTypeList[j] == betterGem.Cfg.sub_type)
                    {
                        GUIGlobalEvent.Instance().BetterGemToEmbed(equip.Index, betterGem.Index);
                        return true;
                    }
                    if (gemSlot.cfg != null && gemSlot.cfg.sub_type == betterGem.Cfg.sub_type && betterGem.Cfg.id > gemSlot.cfg.id)
                    {
                        GUIGlobalEvent.Instance().BetterGemToEmbed(equip.Index, betterGem.Index);
                        return true;
                    }
                }
            }
        }
        if (!batch)
        {
            GUIGlobalEvent.Instance().BetterGemToEmbed(-1, -1);
        }
        return false;
    }

    /// <summary>
    /// Whole seconds since GameInfo.TIME_START before which a new sort is refused; cleared to 0
    /// when the gem sort ends or when a sort fails.
    /// </summary>
    int m_resortEndTime = 0;

    /// <summary>
    /// Target cell of the pending unlock, read by the purchase callback and by the unlock reply.
    /// </summary>
    int m_toUnlockGrid;
    /// <summary>
    /// Unlocks every cell up to idx in one request: counts the pieces needed, auto-buys any
    /// shortfall, then sends. With 30 cells open and idx 31, cells 30 and 31 cost 12 + 13 = 25
    /// pieces, so owning 20 buys 5.
    /// </summary>
    void HandleOnRequestAddNormalBagCell(int idx)
    {
        MyPlayerInfo minfo = MyPlayerInfo.Instance();
        int nums = calcuUnlockMany(idx);
        #region 检查背包碎片是否足够
        m_toUnlockGrid = idx;
        int bagPiece = Instance().getItemTotalNum(BagManager.ID_BAG_PIECE);
        if (bagPiece < nums)
        {
            float unlockNum = (nums - bagPiece);
            unlockNum = Mathf.Ceil(unlockNum);
            AutoBuyManager.Instance().autoBuyOne(1001014, (int)unlockNum, (int)BagManager.ID_BAG_PIECE,
                () => { sendUnlockBagGridMsg(m_toUnlockGrid); });
        }
        else
        {
            sendUnlockBagGridMsg(m_toUnlockGrid);
        }
        #endregion
    }

    /// <summary>
    /// Sums UNLOCK_CELL_COST + (i − PACK_NUM) for i from m_unlockEndGrid up to tgtGrid inclusive; a
    /// tgtGrid below m_unlockEndGrid gives 0.
    /// </summary>
    int calcuUnlockMany(int tgtGrid)
    {
        int cost = 0;
        int basicEndGrid = (int)PACK_NUM;
        for (int i = (int)m_unlockEndGrid; i < tgtGrid + 1; i++)
        {
            cost += (UNLOCK_CELL_COST + (i - basicEndGrid));
        }
        return cost;
    }

    /// <summary>
    /// gridPosition is the last cell to open, inclusive; byRuby is always set.
    /// </summary>
    void sendUnlockBagGridMsg(int idx)
    {
        CGUnlockBagGrid packet = new CGUnlockBagGrid();
        packet.byRuby = true;
        packet.gridPosition = (uint)idx;
        NetworkProxy.SendMsg(packet);
    }

    /// <summary>
    /// Handles bag-to-bag, bag-to-equip and equip-to-bag drags. Stats change at once for equipment
    /// swaps, the two cells and their before-move state are stored for the reply, and the move
    /// request is sent; the arrays change only when the reply reports success.
    /// </summary>
    void HandleOnItemPositionChange(E_ITEMOP_REGION_CSharp _startRegion, int _startIndex, E_ITEMOP_REGION_CSharp _endRegion, int _endIndex)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("HandleOnItemPositionChange _stIdx:" + _startIndex + " edIdx:" + _endIndex +
                " stRgn:" + _startRegion.ToString() + " edRgn:" + _endRegion.ToString());
        }
        UIItem fromItem = null;
        UIItem toItem = null;
        int rgnSrc = (int)_startRegion;
        int rgnTgt = (int)_endRegion;
        int srcSlot = _startIndex;
        int tgtSlot = _endIndex;
        BagType bType = BagType.Bag_Normal;
        if (_startRegion == E_ITEMOP_REGION_CSharp.BAG && _endRegion == E_ITEMOP_REGION_CSharp.BAG)
        {
            fromItem = m_bagCells[_startIndex];
            toItem = m_bagCells[_endIndex];
            m_moveType = E_BAG_MOVE_TYPE.BAG_TO_BAG;
            bType = BagType.Bag_Normal;
        }
        else if (_startRegion == E_ITEMOP_REGION_CSharp.BAG && _endRegion == E_ITEMOP_REGION_CSharp.EQUIP)
        {
            fromItem = m_bagCells[_startIndex];
            toItem = m_equipCells[_endIndex];
            // An item failing the class or level test ends the drag before any stat change or
            // request.
            if (!checkItemCanEquip(fromItem))
            {
                return;
            }
            m_moveType = E_BAG_MOVE_TYPE.BAG_TO_EQUIP;

            // Stats are switched before the reply arrives; restoreMovedItem switches them back if
            // the move fails.
            if (toItem != null)
            {
                    addToProperty(toItem, MyPlayerInfo.Instance().Property, false);
            }

            addToProperty(fromItem, MyPlayerInfo.Instance().Property, true);
            ActorHelper.RefreshPower(true);
        }
        else if (_startRegion == E_ITEMOP_REGION_CSharp.EQUIP && _endRegion == E_ITEMOP_REGION_CSharp.BAG)
        {
            fromItem = m_equipCells[_startIndex];
            toItem = m_bagCells[_endIndex];
            if (toItem != null)   //如果要移动的背包位置没有其他的装备，则只需要重置
            {
                // The bag item about to be worn must pass the same checks as in the bag-to-equip
                // case.
                if (!checkItemCanEquip(toItem))
                {
                    return;
                }
                addToProperty(fromItem, MyPlayerInfo.Instance().Property, false);
                addToProperty(toItem, MyPlayerInfo.Instance().Property, true);
                m_moveType = E_BAG_MOVE_TYPE.EQUIP_TO_BAG;
            }
            else
            {
                m_moveType = E_BAG_MOVE_TYPE.EQUIP_TO_BAG;
                addToProperty(fromItem, MyPlayerInfo.Instance().Property, false);
                if (toItem != null)
                {
                    addToProperty(toItem, MyPlayerInfo.Instance().Property, true);
                }
            }
            ActorHelper.RefreshPower(true);
        }

        m_fromItem = fromItem;
        m_toItem = toItem;

        // The snapshot objects are created once and overwritten on each move.
        if (m_fromBefore == null)
        {
            m_fromBefore = new BagItemBeforeMove();
        }
        if (m_toBefore == null)
        {
            m_toBefore = new BagItemBeforeMove();
        }

        if (m_fromItem != null)
        {
            m_fromBefore.id = m_fromItem.Cfg.id;
            m_fromBefore.num = (int)m_fromItem.itemMsgRef.itemDurableOrNum;
        }
        else
        {
            m_fromBefore.id = 0;
            m_fromBefore.num = 0;
        }
        m_fromBefore.slot = _startIndex;
        m_fromBefore.rgn = _startRegion;
        // Any region other than BAG is recorded as the equipment bag.
        m_fromBefore.bagType = (_startRegion == E_ITEMOP_REGION_CSharp.BAG ? BagType.Bag_Normal : BagType.EquipBlob);

        if (m_toItem != null)
        {
            m_toBefore.id = m_toItem.Cfg.id;
            m_toBefore.num = (int)m_toItem.itemMsgRef.itemDurableOrNum;
        }
        else
        {
            m_toBefore.id = 0;
            m_toBefore.num = 0;
        }
        m_toBefore.slot = _endIndex;
        m_toBefore.rgn = _endRegion;
        m_toBefore.bagType = (_endRegion == E_ITEMOP_REGION_CSharp.BAG ? BagType.Bag_Normal : BagType.EquipBlob);

        CGMoveItemRequest packet = new CGMoveItemRequest();
        packet.rgnSrc = rgnSrc;
        // Slots are sent as bytes, which is enough for every array here.
        packet.slotSrc = (byte)srcSlot;
        packet.itemSrc = fromItem.itemMsgRef;
        packet.rgnTgt = rgnTgt;
        packet.slotTgt = (byte)tgtSlot;
        if (toItem != null)
        {
            packet.itemTgt = toItem.itemMsgRef;

        }
        else
        {
            // An empty target is sent as the shared blank message.
            packet.itemTgt = m_emptyItemInMsg;
        }
        packet.bagType = (int)bType;
        NetworkProxy.SendMsg(packet);
    }

    private bool checkItemCanEquip(UIItem uitem)
    {
        if (uitem == null)
        {
            return false;
        }
        if (!uitem.IsMyClass())
        {
            Helper.showOpMsg(1001001);
            return false;
        }
        if (MyPlayerInfo.Instance().Level < uitem.Cfg.level_limit)
        {
            Helper.showOpMsg(1001002);
            return false;
        }
        return true;
    }

    //分解物品
    void HandleOnSellItem(UIItem[] _items)
    {
        // Sends one removal request per non-null item, except bound, attached recyclables, which
        // only show a message. Equipment raises the pending count and contributes its socketed
        // gems, but once any gem has been collected, later equipment in the batch adds neither
        // gems nor count.
        if (m_decomposeGemItems == null)
        {
            m_decomposeGemItems = new List<UIItem>();
        }
        else
        {
            m_decomposeGemItems.Clear();
        }
        m_isNeedDecomposeShow = false;
        m_decomposeCount = 0;
        int numItems = _items.Length;
        UIItem oneItem = null;
        int numGems = 4;
        bool hasGem = false;
        UIGemSlot gemSlot = null;
        for (int _index = 0; _index < numItems; _index++)
        {
            oneItem = _items[_index];
            if (oneItem == null)
            {
                continue;
            }
            CGBagRemoveItemReq packet = new CGBagRemoveItemReq();
            packet.bagType = (int)BagType.Bag_Normal;
            packet.equipItem = oneItem.itemMsgRef;
            packet.gridNum = (UInt32)oneItem.Index;

            // Type 7, sub-type 25 items that are bound and attached are not sent for removal.
            if (oneItem.Cfg.type == 7 && oneItem.Cfg.sub_type == 25 && oneItem.IsBind && oneItem.IsAttach)
            {//绑定的循环兑换物如果被装载就不能被分解之类
                string promptMsg = GUIHelper.ParseStringTable(1050954);
                ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.ONLY_OK, promptMsg);
            }
            else
            {
                NetworkProxy.SendMsg(packet);
                m_removingItem = oneItem;
                if (oneItem.EquipSlot != E_UI_ITEMS_EQUIP.None && !hasGem)
                {
                    if (oneItem.GemSlots != null)
                    {
                        numGems = oneItem.GemSlots.Length;
                        for (int i = 0; i < numGems; i++)
                        {
                            gemSlot = oneItem.GemSlots[i];
                            if (gemSlot != null && gemSlot.GemID > 0)
                            {
                                hasGem = true;
                                ItemInMsg_CSharp item = new ItemInMsg_CSharp();
                                item.itemDurableOrNum = 1;
                                item.itemType = (ushort)gemSlot.GemID;
                                m_decomposeGemItems.Add(genUIItem(item, 0, 0, BagType.Bag_Ruby, false));
                            }
                        }
                    }
                    m_decomposeCount++;
                }
            }
        }
        // A pending count arms the popup, which HandleOnBagRemoveItem shows when its countdown
        // reaches zero.
        if (m_decomposeCount > 0)
        {
            m_isNeedDecomposeShow = true;
            ComponentSingleton<GetItemUI>.Ins.IsSkipQueue = true;
        }
        if (hasGem)
        {
            Helper.ShowOpHint(1001015);//分解装备时附带有宝石可返回。
        }
    }

    //分解物品
    /// <summary>
    /// 由于分解之后有返还，两个是需要单独背包位置的
    /// 一个是返还道具
    /// 一个是镶嵌宝石
    /// 策略就是，镶嵌宝石的时候预先进行分配
    /// </summary>
    void HandleOnEquipmentDecompose(UIItem[] items)
    {
        // Refused in battle or without a free normal cell. The predicted slot tables are built
        // once per batch, so each request reserves space before the next is planned. The loop
        // stops at the first item without room, after the earlier requests have already been sent.
        if (m_isInBattle)
        {
            return;
        }
        if (this.getEmptySlot() == -1)
        {
            Helper.showOpMsg(1001003);
            return;
        }
        m_decomposeCount = 0;
        m_isNeedDecomposeShow = false;
        if (m_decomposeRequiredItems == null)
        {
            m_decomposeRequiredItems = new List<UIItem>();
        }
        else
        {
            m_decomposeRequiredItems.Clear();
        }
        if (m_decomposeGemItems == null)
        {
            m_decomposeGemItems = new List<UIItem>();
        }
        else
        {
            m_decomposeGemItems.Clear();
        }
        int selectNum = items.Length;
        UIItem item = null;
        int j = 0;
        int x = 0;
        // Target cells for the returned item use the ID_STIVE stack loaded by init.
        genPredictableBagItemSlot(ID_STIVE, (int)STIVE_CFG.stack);
        UIGemSlot gemSlot = null;
        List<Byte> gemReturnSlots = new List<Byte>(4);
        ItemConfig gemCfg = null;
        genPredictableGemSlot();
        bool hasGem = false;
        for (int i = 0; i < selectNum; i++)
        {
            item = items[i];
            if (item == null)
            {
                continue;
            }
            CGItemDecomposeReq packet = new CGItemDecomposeReq();
            EquipDecomposeConfig cfg = EquipConfigManager.Instance().GetEquipDecomposeConfigFromCSV(item.Cfg.quality, item.Cfg.level_limit);
            packet.region = (int)item.itemRegion;
            packet.slot = (byte)item.Index;
            // The returned amount comes from the decompose config for the item's quality and level
            // limit.
            j = predictBagItemSlot(ID_STIVE, (int)cfg.num);
            if (j < 0)
            {
                Helper.showOpMsg(1001003);
                return;
            }
            packet.stiveSlot = (byte)j;
            gemReturnSlots.Clear();
            x = (item.GemSlots != null ? item.GemSlots.Length : 0);
            for (int k = 0; k < x; k++)
            {
                gemSlot = item.GemSlots[k];
                if (gemSlot!=null && gemSlot.GemID!=0)
                {
                    gemCfg = ItemConfigManager.Instance().GetItemConfigFromCSV(gemSlot.GemID);
                    // A gem entering an empty predicted cell takes its stack size from its own
                    // config.
                    int s = predictGemSlot(gemSlot.GemID, 1, (int)gemCfg.stack);
                    if (s < 0)
                    {
                        Helper.showOpMsg(1001004);
                        return;
                    }
                    gemReturnSlots.Add((byte)s);
                    if (!hasGem)
                    {
                        hasGem = true;
                    }
                    ItemInMsg_CSharp gemItem = new ItemInMsg_CSharp();
                    gemItem.itemDurableOrNum = 1;
                    gemItem.itemType = (ushort)gemCfg.id;
                    m_decomposeGemItems.Add(genUIItem(gemItem, 0, 0, BagType.Bag_Ruby, false));//收集宝石还有返回的道具
                }
            }
            // One gem return slot per socketed gem, in socket order.
            packet.detachStoneSlots = gemReturnSlots.ToArray();
            NetworkProxy.SendMsg(packet);
            m_decomposeCount++;
        }
        if (m_decomposeCount > 0)
        {
            m_isNeedDecomposeShow = true;
            ComponentSingleton<GetItemUI>.Ins.IsSkipQueue = true;
        }
        if (hasGem)
        {
            Helper.ShowOpHint(1001016);
        }
    }



    /// <summary>
    /// Lists, in slot order, every empty unlocked cell and every cell already holding itemID, all
    /// limited to the given stack; the list is rebuilt on each call.
    /// </summary>
    void genPredictableBagItemSlot(uint itemID, int stack)
    {
        m_predictBagItemList = new List<PredictBagItem>();

        int numBagCells = (int)m_unlockEndGrid;
        PredictBagItem predictItem = null;
        UIItem uiItem = null;
        for (int i = 0; i < numBagCells; i++)
        {
            uiItem = m_bagCells[i];
            if (uiItem == null)
            {
                predictItem = new PredictBagItem();
                predictItem.slot = i;
                predictItem.stack = stack;
                predictItem.id = 0;
                predictItem.num = 0;
                m_predictBagItemList.Add(predictItem);
            }
            else if (uiItem.Cfg.id == itemID)
            {
                predictItem = new PredictBagItem();
                predictItem.slot = i;
                predictItem.stack = stack;
                predictItem.id = uiItem.Cfg.id;
                predictItem.num = uiItem.Count;
                m_predictBagItemList.Add(predictItem);
            }
        }
    }

    /// <summary>
    /// Takes the first listed cell that is empty or can absorb num. With cells [3 empty, 7 holding
    /// 90 of 99], a request for 5 claims cell 3, and the next request for 5 stacks onto cell 3 (10
    /// ≤ 99). Returns -1 when nothing fits.
    /// </summary>
    int predictBagItemSlot(uint itemID, int num)
    {
        int numPredictItem = m_predictBagItemList.Count;
        PredictBagItem predictItem = null;

        for (int i = 0; i < numPredictItem; i++)
        {
            predictItem = m_predictBagItemList[i];
            if (predictItem.id == 0)
            {
                predictItem.id = itemID;
                predictItem.num = num;
                return predictItem.slot;
            }
            else if (predictItem.num + num <= predictItem.stack)
            {
                predictItem.num += num;
                return predictItem.slot;
            }
        }

        return -1;
    }
    /// <summary>
    /// Mirrors the gem bag, one entry per cell; occupied entries carry the gem's id, count and
    /// stack.
    /// </summary>
    void genPredictableGemSlot()
    {
        if (m_predictGemList == null)
        {
            m_predictGemList = new List<PredictBagItem>();
        }
        else
        {
            m_predictGemList.Clear();
        }
        int numGemCells = BagManager.GEM_NUM;
        PredictBagItem predictItem = null;
        UIItem uiItem = null;
        ItemConfig gemCfg = null;
        for (int i = 0; i < numGemCells; i++)
        {
            uiItem = m_gemCells[i];
            predictItem = new PredictBagItem();
            predictItem.slot = i;
            if (uiItem == null)
            {
                predictItem.id = 0;
                predictItem.num = 0;
            }
            else
            {
                predictItem.id = uiItem.Cfg.id;
                predictItem.num = uiItem.Count;
                predictItem.stack = (int)uiItem.Cfg.stack;
            }
            m_predictGemList.Add(predictItem);
        }
    }

    /// <summary>
    /// Walks cells in order and takes the first one that is either a matching stack with room or
    /// empty, so an empty cell before a matching stack is chosen over the stack. An empty cell
    /// takes the given stack; -1 means every cell is taken.
    /// </summary>
    int predictGemSlot(uint itemID, int num, int stack)
    {
        int numPredictItem = m_predictGemList.Count;
        PredictBagItem predictItem = null;
        for (int i = 0; i < numPredictItem; i++)
        {
            predictItem = m_predictGemList[i];
            if (predictItem.id != 0)
            {
                if (predictItem.id == itemID && predictItem.num + num <= predictItem.stack)
                {
                    predictItem.num += num;
                    return predictItem.slot;
                }
            }
            else
            {
                predictItem.id = itemID;
                predictItem.num = num;
                predictItem.stack = stack;
                return predictItem.slot;
            }
        }
        return -1;
    }
    /// <summary>
    /// Sums the configured return count of each selected item for the preview; items without a
    /// decompose config add nothing.
    /// </summary>
    void HandleOnRequestDecomposePreview(UIItem[] items)
    {
        int numDecompose = 0;
        UIItem oneItem = null;
        EquipDecomposeConfig eqDecomposeCfg = null;
        for (int i = 0; i < items.Length; i++)
        {
            oneItem = items[i];
            if (oneItem != null)
            {
                eqDecomposeCfg = EquipConfigManager.Instance().GetEquipDecomposeConfigFromCSV(oneItem.Cfg.quality, oneItem.Cfg.level_limit);
                if (eqDecomposeCfg != null)
                {
                    numDecompose += (int)eqDecomposeCfg.num;
                }
            }
        }
        GUIGlobalEvent.Instance().RefreshDecomposeCount(numDecompose);
    }

    //使用物品
    public void HandleOnUsePros(UIItem _prosItem, bool batch = false)
    {
        // Gift items need one free normal cell before use, and the rename card opens its window.
        // Anything else is sent as a use request for one item, or for the whole stack in batch
        // mode.
        if (_prosItem.Cfg.type == MISC_TYPE && _prosItem.Cfg.sub_type == GIFT_SUB_TYPE)//通知背包有物品变更
        {
            int bagIdx = getEmptySlot();
            if (bagIdx == -1)
            {
                Helper.showOpMsg(1001003);
                return;
            }
        }
        if (_prosItem.Cfg.id == ID_MODIFYNAME)
        {
            useModifyNameCard();
        }
        else
        {
            CGUseItemRequest packet = new CGUseItemRequest();
            packet.itemPosInBag = (byte)_prosItem.Index;
            packet.toUseItem = _prosItem.itemMsgRef;
            packet.bagType = (int)_prosItem.bagType;
            // Batch mode uses the message's count, so the whole stack goes in one request.
            packet.usedNum = (batch ? _prosItem.itemMsgRef.itemDurableOrNum : 1);
            if (batch)
            {
                ComponentSingleton<GetItemUI>.Ins.IsSkipQueue = true;
            }
            lastUsePropsID = _prosItem.Cfg.id;
            NetworkProxy.SendMsg(packet);
        }
    }

    void useModifyNameCard()
    {
        ComponentSingleton<ModifyRoleNameUI>.Ins.Show();
    }

    void HandleCleanBag()
    {
    }

    /// <summary>
    /// Opens the attribute window and then sends it the 67-entry list.
    /// </summary>
    void HandleOnRequestAttributeInfo()
    {
        ComponentSingleton<RoleAttributeUI>.Ins.Show();
        GUIGlobalEvent.Instance().RefreshRoleAttributeInfo(getAttributeList());
    }

    /// <summary>
    /// Forces the dirty flag so an explicit request always sorts, subject to the cooldown.
    /// </summary>
    void HandleOnRequestCleanUpBag()
    {
        m_bagItemDirty = true;
        HandleOnCleanBagNew();
    }

    //确认后发送改名请求
    void HandleOnModifyRoleName(string newName)
    {
        // The confirmation text receives the new name as its argument. The request goes out only
        // from the confirm callback, and HandleOnModifyRoleNameRst stores the name on success.
        Helper.ShowOpMsgWithOkAndCancel(1000027, new System.Action(() =>
        {
            NetworkProxy.SendMsg(new CGMobileModifyRoleNameReq() { newName = newName });
        }), null, new object[] { newName });
    }
    #endregion

    #region Callback from net msg

    /// <summary>
    /// 背包服务器推送数据
    /// </summary>
    /// <param name="bagType"></param>
    /// <param name="listLen">物品列表包的数量</param>
    /// <param name="mark"></param>
    /// <param name="unlockEndGrid_Normal">普通背包已解锁的格子数</param>
    void HandleOnReceiveBagMark(int bagType, uint listLen, uint mark, uint unlockEndGrid_Normal)
    {
        // Allocates a new array for the bag type, dropping what it held, and records the page
        // count. It resets that bag's cursor and the shared row and column, then asks for the item
        // list with the same mark. For the normal bag the unlocked count comes from the message
        // and the UI is resized.
        BagType type = (BagType)bagType;
        switch (type)
        {
            case BagType.Bag_Normal:
                m_packNum = listLen;
                m_curBagNum = (uint)BAG_NUM;
                m_bagCells = new UIItem[BAG_NUM];
                m_markCol = 0;
                m_markRow = 0;
                m_bagCursor = 0;
                m_unlockEndGrid = unlockEndGrid_Normal;
                GUIGlobalEvent.Instance().SetBagSize(BagUI.E_Tag.Normal, (int)BAG_WIDTH, (int)m_unlockEndGrid);
                //请求物品列表
                break;
            case BagType.EquipBlob:
                m_equipCells = new UIItem[8];
                break;
            case BagType.Bag_Ruby:
                m_curGemNum = (uint)GEM_NUM;
                m_gemCells = new UIItem[GEM_NUM];
                m_gemPackNum = listLen;
                m_markCol = 0;
                m_markRow = 0;
                m_gemCursor = 0;
                break;
            case BagType.Bag_Mission:
                m_questCells = new UIItem[QUEST_NUM];
                m_questPackNum = listLen;
                m_questCursor = 0;
                m_markCol = 0;
                m_markRow = 0;
                break;
            case BagType.Bag_Pet:
                m_petCells = new UIItem[BagManager.PET_NUM];
                m_petPackNum = listLen;
                m_petCursor = 0;
                m_markCol = 0;
                m_markRow = 0;
                break;
            case BagType.Bag_Element:
                m_ElementCells = new UIItem[BagManager.ELEMENT_NUM];
                m_curElementNum = listLen;
                m_petCursor = 0;
                m_markCol = 0;
                m_markRow = 0;
                break;
        }
        CGReceiveBagItemList itemListReq = new CGReceiveBagItemList();
        itemListReq.bagType = bagType;
        itemListReq.mark = mark;
        // Sent for every bag type, including the element bag from init.
        NetworkProxy.SendMsg(itemListReq, false);
    }

    public bool equipReady
    {
        get
        {
            return m_equipReady;
        }
    }

    /// <summary>
    /// 背包推送物品列表消息 1：ItemInMsg_CSharp[] itemList...
    /// </summary>
    void HandleOnReceiveBagItemList(int bagType, ItemInMsg_CSharp[] itemList, uint startPosition, uint endPosition, uint ListNumber, uint mark)
    {
        // Each page is written from the bag's cursor, entry i landing at cursor + i; entries with
        // UID 0 or type 0 are empty cells but still advance the index. If the first page holds 28
        // entries the cursor becomes 28, so entry 5 of the next page fills cell 33.
        BagType type = (BagType)bagType;
        switch (type)
        {
            case BagType.Bag_Normal:
                if (Logger.ms_bEnabled)
                {
                    Logger.Log("itemlist-----normal bagCursor:" + m_bagCursor);
                }
                uint iLen = (uint)itemList.Length;
                uint tCol = m_markCol;
                ItemInMsg_CSharp item;
                for (uint i = 0; i < iLen; i++)
                {
                    // The column wraps at BAG_WIDTH; the row count is only tracked.
                    if (tCol >= BAG_WIDTH)
                    {
                        tCol = 0;
                        m_markRow++;
                    }
                    item = itemList[i];

                    if (item.itemUID != 0 && item.itemType != 0)//fix bug20891//客户端背包已经达到92个格子的时候，再接收服务器的背包格子数据会导致服务器中断客户端就会死机。
                    {
                        // Indexes at or beyond the bag's capacity are skipped instead of written.
                        if (m_bagCursor + i < m_curBagNum)//fix bug20891//客户端背包已经达到92个格子的时候，再接收服务器的背包格子数据会导致服务器中断客户端就会死机。
                            m_bagCells[m_bagCursor + i] = genUIItem(item, m_bagCursor + i, 0, BagType.Bag_Normal, false);
                    }
                    tCol++;
                }
                m_bagCursor += iLen;
                m_markCol = tCol;
                m_packNum--;
                // The counter is unsigned, so the test means exactly zero. Completion pushes the
                // whole array to the UI and resets the cursor and markers.
                if (m_packNum <= 0)
                {
                    GUIGlobalEvent.Instance().InitNormalBagItems(m_bagCells);
                    m_bagCursor = 0;
                    m_markCol = 0;
                    m_markRow = 0;
                }
                break;

            case BagType.EquipBlob:
                // The equipment list is always read as eight entries, one per slot. Worn items add
                // their stats and any skill points; then the suit bonus is evaluated, the slots
                // are drawn and EquipReady is fired.
                iLen = 8;
                for (uint i = 0; i < iLen; i++)
                {
                    item = itemList[i];
                    if (item.itemUID != 0 && item.itemType != 0)
                    {
                        m_equipCells[i] = genUIItem(item, i, i, BagType.EquipBlob, true);
                        addToProperty(m_equipCells[i], MyPlayerInfo.Instance().Property, true);//new

                        ItemConfig iCfg = ItemConfigManager.Instance().GetItemConfigFromCSV(item.itemType);
                        if (iCfg != null && iCfg.effectedSkillID != 0)
                        {
                            SkillManager.Instance().setEquipAttachedSkillPoint(iCfg.effectedSkillID, (int)iCfg.effectedSkillVal, true);
                        }
                    }
                }
                checkSuitComplete();
                GUIGlobalEvent.Instance().InitEquipmentsToSlot(m_equipCells);
                m_equipReady = true;
                if (Logger.ms_bEnabled)
                {
                    Logger.Log("equipReady~~~~~~~~~~~~~~~~~~~~~~~");
                }
                GlobalEvent.Instance().EquipReady();
                PetManager.Instance().updatePetProperty();
                break;

            case BagType.Bag_Ruby:
                if (Logger.ms_bEnabled)
                {
                    Logger.Log("itemlist-----ruby bagCursor:" + m_gemCursor);
                }
                iLen = (uint)itemList.Length;
                tCol = m_markCol;
                UIItem tempUIItem = null;
                for (uint i = 0; i < iLen; i++)
                {
                    if (tCol >= BAG_WIDTH)
                    {
                        tCol = 0;
                        m_markRow++;
                    }
                    item = itemList[i];
                    if (item.itemUID != 0 && item.itemType != 0)
                    {
                        if (m_gemCursor + i < m_curGemNum)//fix bug20891//客户端背包已经达到116个格子的时候，再接收服务器的背包格子数据会导致服务器中断客户端就会死机。
                            m_gemCells[m_gemCursor + i] = genUIItem(item, m_gemCursor + i, 0, BagType.Bag_Ruby, false);
                    }
                    if (item.itemType != 0 && item.itemUID != 0)
                    {
                        if (m_gemCursor + i < m_curGemNum)
                        {
                            tempUIItem = genUIItem(item, m_gemCursor + i, 0, BagType.Bag_Ruby, false);
                            m_gemCells[m_gemCursor + i] = tempUIItem;
                        }
                    }
                    tCol++;
                }
                m_gemCursor += iLen;
                m_markCol = tCol;
                m_gemPackNum--;
                // Once every gem page is in, the bag is drawn and the better-gem hint is
                // evaluated.
                if (m_gemPackNum <= 0)
                {
                    GUIGlobalEvent.Instance().InitGemBagItems(m_gemCells);
                    checkAllHasBetterGem();
                }
                break;

            case BagType.Bag_Mission:
                if (Logger.ms_bEnabled)
                {
                    Logger.Log("itemlist-----quest bagCursor:" + m_questCursor);
                }
                iLen = (uint)itemList.Length;
                tCol = m_markCol;
                UIItem tempUIItem2 = null;
                for (uint i = 0; i < iLen; i++)
                {
                    if (tCol >= BAG_WIDTH)
                    {
                        tCol = 0;
                        m_markRow++;
                    }
                    item = itemList[i];
                    if (item.itemUID != 0 && item.itemType != 0)
                    {
                        if (m_questCursor + i < QUEST_NUM)
                        {
                            m_questCells[m_questCursor + i] = genUIItem(item, m_questCursor + i, 0, BagType.Bag_Mission, false);
                        }
                    }
                    tCol++;
                }
                m_questCursor += iLen;
                m_markCol = tCol;
                m_questPackNum--;
                if (m_questPackNum <= 0)
                {
                    GUIGlobalEvent.Instance().InitMissionItems(m_questCells);
                }
                break;

            case BagType.Bag_Pet:
                if (Logger.ms_bEnabled)
                {
                    Logger.Log("itemlist-----pet bagCursor:" + m_petCursor);
                }
                iLen = (uint)itemList.Length;
                tCol = m_markCol;
                UIItem tempUIItem3 = null;
                for (uint i = 0; i < iLen; i++)
                {
                    if (tCol >= BAG_WIDTH)
                    {
                        tCol = 0;
                        m_markRow++;
                    }
                    item = itemList[i];
                    if (item.itemUID != 0 && item.itemType != 0)
                    {
                        if (m_petCursor + i < PET_NUM)
                        {
                            m_petCells[m_petCursor + i] = genUIItem(item, m_petCursor + i, 0, BagType.Bag_Pet, false);
                        }
                    }
                    tCol++;
                }
                m_petCursor += iLen;
                m_markCol = tCol;
                m_petPackNum--;
                if (m_petPackNum <= 0)
                {
                    GUIGlobalEvent.Instance().InitPetChipBagItems(m_petCells);
                }
                break;
        }
    }

    /// <summary>
    /// 生成UIItem
    /// </summary>
    /// <param name="item">Item.</param>
    /// <param name="idx">Index.</param>
    /// <param name="equipSlot">Equip slot.</param>
    public UIItem genUIItem(ItemInMsg_CSharp item, uint idx = 0, uint equipSlot = 0, BagType bagType = BagType.Bag_Normal, bool isEquip = false)
    {
        // Index is the grid index for bag items and the equip slot for worn items, while gridPos
        // is always idx. Returns null when the item type has no config.
        UIItem uiItem = new UIItem();

        if (!isEquip)
        {
            uiItem.Index = (int)idx;
            uiItem.itemRegion = E_ITEMOP_REGION_CSharp.BAG;
        }
        else
        {
            uiItem.Index = (int)equipSlot;
            uiItem.itemRegion = E_ITEMOP_REGION_CSharp.EQUIP;
        }
        uiItem.bagType = bagType;
        uiItem.gridPos = (int)idx;
        uiItem.Count = (int)item.itemDurableOrNum;
        uiItem.itemMsgRef = item;
        uiItem.Level = item.itemLev;
        uiItem.checkBind();
        ItemConfig cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(item.itemType);
         
        if (cfg != null)
        {
            // The equip slot comes from the config position, so it is None for non-equipment.
            uiItem.EquipSlot = GetItemEquipSlot(cfg, idx, bagType);
            uiItem.Cfg = cfg;
            uiItem.refreshStones();
            uiItem.refreshAttaches();
        }
        else
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("item cfg is not exist:" + item.itemType);
            }
            return null;
        }
        return uiItem;
    }

    /// <summary>
    /// 将背包中装备坐标转换为UI中装备的坐标
    /// </summary>
    /// <param name="configPos">Config position.</param>
    public int changeConfigEquipToUIEquip(int configPos)
    {
        // Config positions are one-based: subtract one, then shift anything above 5 up by one. 3 →
        // 2, 6 → 5, 7 → 7, 8 → 8, so UI index 6 is never produced.
        int res = configPos - 1;
        if (res > 5)
        {
            res++;
        }
        return res;
    }


    /// <summary>
    /// Same mapping as changeConfigEquipToUIEquip, except that position 6 inside the equipment bag
    /// takes the slot index idx instead of 5; negative positions give None.
    /// </summary>
    public static E_UI_ITEMS_EQUIP GetItemEquipSlot(ItemConfig itemCfg, uint idx, BagType bagType)
    {
        if (itemCfg != null && itemCfg.equip_pos >= 0)
        {
            int res = itemCfg.equip_pos - 1;
            if (res == 5)//翅膀在客户端对应的位置和服务器记录的不同，所以需要特殊处理
            {
                if (bagType == BagType.EquipBlob)
                {
                    return (E_UI_ITEMS_EQUIP)idx;
                }
                else
                {
                    return (E_UI_ITEMS_EQUIP)res;
                }
            }
            else if (res > 5)
            {
                res++;
                return (E_UI_ITEMS_EQUIP)res;
            }
            else
            {
                return (E_UI_ITEMS_EQUIP)res;
            }
        }
        else
        {
            return E_UI_ITEMS_EQUIP.None;
        }
    }
    /// <summary>
    /// 移动响应
    /// </summary>
    /// <param name="response">Response.</param>
    /// <param name="bagType">Bag type.</param>
    /// <param name="itemSrc">Item source.</param>
    /// <param name="itemTgt">Item target.</param>
    /// <param name="rgnSrc">Rgn source.</param>
    /// <param name="rgnTgt">Rgn target.</param>
    /// <param name="slotSrc">Slot source.</param>
    /// <param name="slotTgt">Slot target.</param>
    void HandleOnMoveItemRes(int response, int bagType, ItemInMsg_CSharp itemSrc, ItemInMsg_CSharp itemTgt,
                             int rgnSrc, int rgnTgt, byte slotSrc, byte slotTgt)
    {
        // On success the reply may list the pair either way round. The message whose UID matches
        // m_fromItem, and the slot and region matching m_fromBefore, are taken as the source; the
        // arrays are then updated by m_moveType. A failure redraws the old state and shows
        // feedback.
        RunItemErrorCode_CSharp errorType = (RunItemErrorCode_CSharp)response;
        switch (errorType)
        {
            case RunItemErrorCode_CSharp.TYPE_SUCCESS:
                ItemInMsg_CSharp fromItemMsg = null;
                ItemInMsg_CSharp toItemMsg = null;
                if (itemSrc != null && m_fromItem != null && itemSrc.itemUID == m_fromItem.itemMsgRef.itemUID)
                {
                    fromItemMsg = itemSrc;
                    toItemMsg = itemTgt;
                }
                else
                {
                    fromItemMsg = itemTgt;
                    toItemMsg = itemSrc;
                }
                int tSlot;
                int fSlot;
                E_ITEMOP_REGION_CSharp tRgn;
                E_ITEMOP_REGION_CSharp fRgn;
                if (m_fromBefore != null && m_fromBefore.slot == slotSrc)
                {
                    fSlot = slotSrc;
                    tSlot = slotTgt;
                }
                else
                {
                    fSlot = slotTgt;
                    tSlot = slotSrc;
                }

                if (m_fromBefore != null && (int)m_fromBefore.rgn == rgnSrc)
                {
                    fRgn = (E_ITEMOP_REGION_CSharp)rgnSrc;
                    tRgn = (E_ITEMOP_REGION_CSharp)rgnTgt;
                }
                else
                {
                    fRgn = (E_ITEMOP_REGION_CSharp)rgnTgt;
                    tRgn = (E_ITEMOP_REGION_CSharp)rgnSrc;
                }

                // A source in the OUTER region means an item arriving from outside the bag; only
                // the target cell is refreshed.
                if (rgnSrc == (int)E_ITEMOP_REGION_CSharp.OUTER)
                {
                    moveOuterItemToBag(itemTgt, (BagType)bagType, (E_ITEMOP_REGION_CSharp)rgnTgt, slotTgt);
                }
                else
                {
                    //update cells
                    if (m_moveType == E_BAG_MOVE_TYPE.BAG_TO_BAG)
                    {
                        // If either side is equipment the two cells are simply swapped; stackable
                        // moves go through moveProcess, since the counts may have merged or split.
                        if (m_fromItem.EquipSlot != E_UI_ITEMS_EQUIP.None ||
                             (m_toItem != null && m_toItem.EquipSlot != E_UI_ITEMS_EQUIP.None))
                        {
                            m_bagCells[tSlot] = m_fromItem;
                            m_fromItem.Index = tSlot;
                            m_bagCells[fSlot] = m_toItem;
                            if (m_toItem != null)
                            {
                                m_toItem.Index = fSlot;
                            }
                        }
                        else
                        {
                            moveProcess(fSlot, fromItemMsg, BagType.Bag_Normal, fRgn, tSlot, toItemMsg, BagType.Bag_Normal, tRgn);
                        }
                    }
                    else if (m_moveType == E_BAG_MOVE_TYPE.BAG_TO_EQUIP)//背包界面使用和取下装备
                    {
                        m_equipCells[slotTgt] = m_fromItem;
                        #region 两个戒指的修正
                        if (tSlot == 6 && m_fromItem.EquipSlot == E_UI_ITEMS_EQUIP.RingLeft)
                        {//右边的戒指反而被放到左边的戒指位置了此时修正
                            m_fromItem.EquipSlot = E_UI_ITEMS_EQUIP.RingRight;
                        }
                        if (tSlot == 5 && m_fromItem.EquipSlot == E_UI_ITEMS_EQUIP.RingRight)
                        {//左边戒指反而被放到右边戒指位置了...
                            m_fromItem.EquipSlot = E_UI_ITEMS_EQUIP.RingLeft;
                        }
                        #endregion
                        // The newly worn item takes the EQUIP region and the reply's message, and
                        // the displaced item returns to the source cell in the bag.
                        m_fromItem.Index = tSlot;
                        m_fromItem.itemRegion = E_ITEMOP_REGION_CSharp.EQUIP;
                        m_bagCells[fSlot] = m_toItem;
                        if (m_toItem != null)
                        {
                            m_toItem.Index = fSlot;
                            m_toItem.itemRegion = E_ITEMOP_REGION_CSharp.BAG;
                            m_toItem.itemMsgRef = toItemMsg;
                            m_toItem.checkBind();
                        }
                        m_fromItem.itemMsgRef = fromItemMsg;
                        m_fromItem.checkBind();

                        // Skill points are removed for the item taken off and added for the item
                        // put on.
                        if (m_toItem != null && m_toItem.Cfg.effectedSkillID != 0)
                        {
                            //通知装备装备列表减少
                            SkillManager.Instance().setEquipAttachedSkillPoint(m_toItem.Cfg.effectedSkillID, (int)m_toItem.Cfg.effectedSkillVal, false);
                        }
                        if (m_fromItem.Cfg.effectedSkillID != 0)
                        {
                            SkillManager.Instance().setEquipAttachedSkillPoint(m_fromItem.Cfg.effectedSkillID, (int)m_fromItem.Cfg.effectedSkillVal, true);
                        }
                        GlobalEvent.Instance().NotifyEquipLevelUp(m_fromItem);
                        GUIBagItemSlot.sEquipChange = true;
                        // The suit bonus is re-evaluated after the change.
                        checkSuitComplete();//这边是在换装备的时候穿上套装
                        CheckAllLevelSuit();
                    }
                    else if (m_moveType == E_BAG_MOVE_TYPE.EQUIP_TO_BAG)//背包界面取下装备
                    {
                        m_bagCells[tSlot] = m_fromItem;
                        m_fromItem.Index = tSlot;
                        m_fromItem.itemMsgRef = fromItemMsg;
                        m_fromItem.checkBind();
                        m_fromItem.itemRegion = E_ITEMOP_REGION_CSharp.BAG;

                        m_equipCells[fSlot] = m_toItem;
                        if (m_toItem != null)
                        {
                            m_toItem.Index = fSlot;
                            m_toItem.itemRegion = E_ITEMOP_REGION_CSharp.EQUIP;
                            #region 两个戒指的修正
                            if (fSlot == 6 && m_toItem.EquipSlot == E_UI_ITEMS_EQUIP.RingLeft)
                            {
                                m_toItem.EquipSlot = E_UI_ITEMS_EQUIP.RingRight;
                            }
                            if (fSlot == 5 && m_toItem.EquipSlot == E_UI_ITEMS_EQUIP.RingRight)
                            {
                                m_toItem.EquipSlot = E_UI_ITEMS_EQUIP.RingLeft;
                            }
                            #endregion
                            m_toItem.itemMsgRef = toItemMsg;
                            m_toItem.checkBind();
                            GlobalEvent.Instance().NotifyEquipLevelUp(m_toItem);
                        }
                        if (m_fromItem.Cfg.effectedSkillID != 0)
                        {
                            //通知装备装备列表减少
                            SkillManager.Instance().setEquipAttachedSkillPoint(m_fromItem.Cfg.effectedSkillID, (int)m_fromItem.Cfg.effectedSkillVal, false);
                        }
                        if (m_toItem != null && m_toItem.Cfg.effectedSkillID != 0)
                        {
                            SkillManager.Instance().setEquipAttachedSkillPoint(m_toItem.Cfg.effectedSkillID, (int)m_toItem.Cfg.effectedSkillVal, true);
                        }
                        GUIBagItemSlot.sEquipChange = true;

                        checkSuitComplete();
                    }

                    // Equipment changes notify gameplay at once when the main UI is shown;
                    // otherwise they are marked for later.
                    if (m_moveType == E_BAG_MOVE_TYPE.BAG_TO_EQUIP || m_moveType == E_BAG_MOVE_TYPE.EQUIP_TO_BAG)
                    {
                        if (ComponentSingleton<MainUI>.Ins.IsShow)
                        {
                            GamePlayEvent.Instance().ChangedEquip();
                        }
                        else
                        {
                            CommonUIManager.Instance().markEquipChanged();
                        }

                    }
                }
                if (ComponentSingleton<MainUI>.Ins.IsShow)//换装的时候
                {
                    GUIGlobalEvent.Instance().RapidEquipRst(true);
                }
                GUIGlobalEvent.Instance().RefreshEquipTempleNotification();
                // Any successful move makes the bag eligible for sorting again.
                m_bagItemDirty = true;
                break;
            default:
                // The arrays were not touched before the reply, so only the UI and the stats need
                // undoing.
                restoreMovedItem(rgnSrc, rgnTgt, slotSrc, slotTgt);
                Helper.ShowOpFeedback(response);

                break;
        }
        // Runs on both success and failure, for whichever items the last local move involved.
        if (m_fromItem != null)
        {
            m_fromItem.LockEndTime = 0;
        }
        if (m_toItem != null)
        {
            m_toItem.LockEndTime = 0;
        }
    }

    /// <summary>
    /// 交换背包中格子装备的顺序
    /// </summary>
    /// <param name="srcSlot">Source slot.</param>
    /// <param name="itemSrc">Item source.</param>
    /// <param name="srcType">Source type.</param>
    /// <param name="srcRgn">Source rgn.</param>
    /// <param name="tgtSlot">Target slot.</param>
    /// <param name="itemTgt">Item target.</param>
    /// <param name="tgtType">Target type.</param>
    /// <param name="tgtRgn">Target rgn.</param>
    private void moveProcess(int srcSlot, ItemInMsg_CSharp itemSrc, BagType srcType, E_ITEMOP_REGION_CSharp srcRgn,
   int tgtSlot, ItemInMsg_CSharp itemTgt, BagType tgtType, E_ITEMOP_REGION_CSharp tgtRgn)
    {
        // bFS is set when either cell held a full stack before the move. If the reply shows the
        // same type and flags on both sides and the target still holds items, the source keeps its
        // cell with its new count (a merge); otherwise the items change places. With stack 99,
        // dropping 30 on 80 with a reply of 11 and 99 keeps both in place, while dropping a full
        // 99 on 40 swaps them.
        bool bFS = false;
        if (m_fromBefore.num == m_fromItem.Cfg.stack ||
            (m_toItem != null && m_toBefore.num == m_toItem.Cfg.stack))
        {
            bFS = true;
        }
        m_fromItem.Count = (int)itemSrc.itemDurableOrNum;
        E_ITEMOP_REGION_CSharp srcPanelRgn = srcRgn;
        // A source emptied by the reply is removed from its array and cleared in the UI.
        if (m_fromItem.Count <= 0)
        {
            if (srcPanelRgn == E_ITEMOP_REGION_CSharp.BAG)
            {
                m_bagCells[srcSlot] = null;
            }
            else if (srcPanelRgn == E_ITEMOP_REGION_CSharp.EQUIP)
            {
                m_equipCells[srcSlot] = null;
            }
            GUIGlobalEvent.Instance().AddItemToBag(srcSlot, srcType, null);
        }
        else
        {
            m_fromItem.itemMsgRef = itemSrc;
            m_fromItem.checkBind();

            if (!bFS && m_toItem != null && itemSrc.itemType == itemTgt.itemType && itemSrc.itemFlags == itemTgt.itemFlags
                && itemTgt.itemDurableOrNum > 0)//格子数量整理满了交换位置的ps
            {
                m_fromItem.Index = srcSlot;
                m_bagCells[srcSlot] = m_fromItem;
                m_bagCells[tgtSlot] = null;
                GUIGlobalEvent.Instance().AddItemToBag(srcSlot, srcType, m_fromItem);
            }
            else
            {
                m_fromItem.Index = tgtSlot;
                m_bagCells[tgtSlot] = m_fromItem;
                m_bagCells[srcSlot] = null;
                GUIGlobalEvent.Instance().AddItemToBag(tgtSlot, srcType, m_fromItem);
            }
        }

        if (m_toItem != null)
        {
            if (itemTgt.itemDurableOrNum > 0)
            {
                m_toItem.itemMsgRef = itemTgt;
                m_toItem.Count = (int)itemTgt.itemDurableOrNum;
                m_toItem.checkBind();

                if (!bFS && itemSrc.itemType == itemTgt.itemType && itemSrc.itemFlags == itemTgt.itemFlags)
                {
                    m_toItem.Index = tgtSlot;
                    m_bagCells[tgtSlot] = m_toItem;
                }
                else
                {
                    m_toItem.Index = srcSlot;
                    m_bagCells[srcSlot] = m_toItem;
                }
            }
        }
        else
        {
            // An empty target that now holds items, as after a split, gets a new item built from
            // the reply.
            if (itemTgt.itemDurableOrNum > 0)
            {
                m_toItem = genUIItem(itemTgt, (uint)tgtSlot, 0, tgtType, false);
                if (tgtRgn == E_ITEMOP_REGION_CSharp.BAG)
                {
                    m_bagCells[tgtSlot] = m_toItem;
                }
                else if (tgtRgn == E_ITEMOP_REGION_CSharp.EQUIP)
                {
                    m_equipCells[tgtSlot] = m_toItem;
                }
                GUIGlobalEvent.Instance().AddItemToBag(tgtSlot, tgtType, m_toItem);
            }
        }
    }

    /// <summary>
    /// 将外部装备放进背包当中
    /// </summary>
    /// <param name="item">MsgItem.</param>
    /// <param name="bagType">BagType.</param>
    /// <param name="rgnTgt">Rgn tgt.</param>
    /// <param name="slot">Slot.</param>
    private void moveOuterItemToBag(ItemInMsg_CSharp item, BagType bagType, E_ITEMOP_REGION_CSharp rgnTgt, int slot)
    {
        // Refreshes the item already in the target cell with the reply's message and count;
        // normal, gem and equipment targets need an item in that cell.
        UIItem gotItem = null;
        switch (bagType)
        {
            case BagType.Bag_Normal:
                gotItem = m_bagCells[slot];
                break;
            case BagType.Bag_Ruby:
                gotItem = m_gemCells[slot];
                break;
            case BagType.EquipBlob:
                gotItem = m_equipCells[slot];
                break;
            case BagType.Bag_Mission:
                break;
            case BagType.Bag_Pet:
                break;
            default:
                break;
        }
        gotItem.itemMsgRef = item;
        gotItem.Count = (int)item.itemDurableOrNum;
        GUIGlobalEvent.Instance().AddItemToBag(slot, bagType, gotItem);
    }

    void applyMovedItemNum(int rgnSrc, int rgnTgt, int srcSlot, int tgtSlot)
    {
    }


    /// <summary>
    /// drag out -> drag in撤销变更
    /// </summary>
    /// <param name="rgnSrc">Rgn source.</param>
    /// <param name="rgnTgt">Rgn target.</param>
    /// <param name="srcSlot">Source slot.</param>
    /// <param name="tgtSlot">Target slot.</param>
    void restoreMovedItem(int rgnSrc, int rgnTgt, int srcSlot, int tgtSlot)
    {

        // Redraws both cells at their before-move slots from the current messages, clearing a side
        // that was empty, then reverses the stat changes made when the move was sent.
        if (m_fromItem != null)
        {
            ItemInMsg_CSharp msgItem = m_fromItem.itemMsgRef;
            UIItem item = genUIItem(msgItem, (uint)m_fromBefore.slot, 0, BagType.Bag_Normal, false);
            item.bagType = m_fromBefore.bagType;
            item.itemRegion = m_fromBefore.rgn;
            int bType = (int)m_fromBefore.bagType;
            if (m_fromBefore.bagType == BagType.EquipBlob)
            {
                GUIGlobalEvent.Instance().RefreshEquipmentToSlot(item);
            }
            else
            {
                GUIGlobalEvent.Instance().AddItemToBag(m_fromBefore.slot, m_fromBefore.bagType, item);
            }
        }
        else
        {
            GUIGlobalEvent.Instance().AddItemToBag(m_fromBefore.slot, m_fromBefore.bagType, null);
        }
        if (m_toItem != null)
        {
            ItemInMsg_CSharp msgItem = m_toItem.itemMsgRef;
            UIItem item = genUIItem(msgItem, (uint)m_toBefore.slot, 0, BagType.Bag_Normal, false);
            item.bagType = m_toBefore.bagType;
            item.itemRegion = m_toBefore.rgn;
            int bType = (int)m_toBefore.bagType;
            if (m_toBefore.bagType == BagType.EquipBlob)
            {
                GUIGlobalEvent.Instance().RefreshEquipmentToSlot(item);
            }
            else
            {
                GUIGlobalEvent.Instance().AddItemToBag(m_toBefore.slot, m_toBefore.bagType, item);
            }
        }
        else
        {
            GUIGlobalEvent.Instance().AddItemToBag(m_toBefore.slot, m_toBefore.bagType, null);
        }

        // Mirror of HandleOnItemPositionChange: bag-to-equip removes the source's stats and adds
        // back the target's, and equip-to-bag adds back the source's and removes the target's.
        if (m_moveType == E_BAG_MOVE_TYPE.BAG_TO_EQUIP)
        {
            if (m_fromItem != null)
            {
                addToProperty(m_fromItem, MyPlayerInfo.Instance().Property, false);
            }
            if (m_toItem != null)
            {
                addToProperty(m_toItem, MyPlayerInfo.Instance().Property, true);
            }
        }
        else if (m_moveType == E_BAG_MOVE_TYPE.EQUIP_TO_BAG)
        {
            if (m_fromItem != null)
            {
                addToProperty(m_fromItem, MyPlayerInfo.Instance().Property, true);
            }
            if (m_toItem != null)
            {
                addToProperty(m_toItem, MyPlayerInfo.Instance().Property, false);
            }
        }
        checkSuitComplete();

    }

    /// <summary>
    /// 从背包中移除物品
    /// </summary>
    /// <param name="nErrorCode"></param>
    /// <param name="equipItem">更新剩余数量,如果为空,则直接移除</param>
    /// <param name="bagType"></param>
    /// <param name="gridNum">背包格子id</param>
    void HandleOnBagRemoveItem(int nErrorCode, ItemInMsg_CSharp equipItem, int bagType, UInt32 gridNum)
    {
        // On success the cell is looked up by bag type (unknown types fall back to the normal
        // bag), given the remaining message and count, and cleared when the count is zero or less.
        // When the cell is already empty, a pending sell batch counts down and shows the returned
        // gems once it reaches zero.
        if (Logger.ms_bEnabled)
        {
            Logger.Log("HandleOnBagRemoveItem~~~~~~~~~~~~~~");
        }
        RunItemErrorCode_CSharp errorType = (RunItemErrorCode_CSharp)nErrorCode;

        switch (errorType)
        {
            case RunItemErrorCode_CSharp.TYPE_SUCCESS:
                UIItem item = null;
                BagType bType = (BagType)bagType;
                switch (bType)
                {
                    case BagType.Bag_Normal:
                        item = m_bagCells[gridNum];
                        break;
                    case BagType.EquipBlob:
                        item = m_equipCells[gridNum];
                        break;
                    case BagType.Bag_Ruby:
                        item = m_gemCells[gridNum];
                        break;
                    case BagType.Bag_Mission:
                        item = m_questCells[gridNum];
                        break;
                    case BagType.Bag_Pet:
                        item = m_petCells[gridNum];
                        break;
                    case BagType.Bag_Element:
                        item = m_ElementCells[gridNum];
                        break;
                    default:
                        if (Logger.ms_bEnabled)
                        {
                            Logger.Log("HandleOnBagRemoveItem==找不到背包类型，默认操作普通背包物品！");
                        }
                        item = m_bagCells[gridNum];
                        break;
                }

                if (item != null)
                {
                    item.itemMsgRef = equipItem;
                    item.Count = (int)equipItem.itemDurableOrNum;
                    if (item.Count <= 0)
                    {
                        switch (bType)
                        {
                            case BagType.Bag_Normal:
                                m_bagCells[gridNum] = null;
                                break;
                            case BagType.EquipBlob:
                                m_equipCells[gridNum] = null;
                                break;
                            case BagType.Bag_Ruby:
                                m_gemCells[gridNum] = null;
                                checkAllHasBetterGem();
                                break;
                            case BagType.Bag_Mission:
                                m_questCells[gridNum] = null;
                                break;
                            case BagType.Bag_Pet:
                                m_petCells[gridNum] = null;
                                break;
                            case BagType.Bag_Element:
                                m_ElementCells[gridNum] = null;
                                break;
                            default:
                                m_bagCells[gridNum] = null;
                                break;
                        }
                        GUIGlobalEvent.Instance().AddItemToBag((int)gridNum, (BagType)bagType, null);
                    }
                    else
                    {
                        GUIGlobalEvent.Instance().AddItemToBag((int)gridNum, (BagType)bagType, item);
                    }
                }
                else
                {
                    if (m_isNeedDecomposeShow)
                    {
                        m_decomposeCount--;
                        if (m_decomposeCount == 0 && m_isNeedDecomposeShow)//如果没有待分解物品需要分解了
                        {
                            m_isNeedDecomposeShow = false;
                            if (m_decomposeGemItems != null && m_decomposeGemItems.Count > 0)
                            {
                                GUIGlobalEventHandler.Instance().GetItemPopupDatasHandler(m_decomposeGemItems.ToArray());
                            }
                        }
                    }
                }
                // Sent on every success, with null when the cell was already empty.
                GUIGlobalEvent.Instance().NotifyBagItemRemoved(item);
                break;
            default:
                Helper.ShowOpFeedback(nErrorCode);
                break;
        }
    }

    /// <summary>
    /// Type 7, sub-type 25 items from the normal bag; the list is reused, but a new array is
    /// returned each time.
    /// </summary>
    public UIItem[] getWingItemSArrag()
    {
        if (wingitemlist == null)
        {
            wingitemlist = new List<UIItem>();
        }
        wingitemlist.Clear();
        for (int i = 0; i < m_bagCells.Length; i++)
        {
            if (m_bagCells[i] == null)
            {
                continue;
            }
            if (m_bagCells[i].Cfg.type == 7 && m_bagCells[i].Cfg.sub_type == 25)
            {
                wingitemlist.Add(m_bagCells[i]);
            }
        }
        return wingitemlist.ToArray();
    }

    List<UIItem> wingitemlist;

    void HandleOnCleanBagNewRes(int result)
    {
        RunItemErrorCode_CSharp errorType = (RunItemErrorCode_CSharp)result;
        switch (errorType)
        {
            case RunItemErrorCode_CSharp.Clean_SUCCESS:
             
                break;
            default:
             
                break;
        }
    }

    void HandleOnCleanBag(int result)
    {      
    }

    /// <summary>
    /// After the normal-bag sort ends, the gem bag is sorted and sent, which brings this handler
    /// back with Bag_Ruby, and that second success clears the cooldown. A failure reloads every
    /// bag, because the sort had already rewritten the local arrays.
    /// </summary>
    void HandleOnEndCleanBagRes(int result)
    {
        RunItemErrorCode_CSharp errorType = (RunItemErrorCode_CSharp)result;
        switch (errorType)
        {
            case RunItemErrorCode_CSharp.Clean_SUCCESS:
                ItemInMsg_CSharp[] sortedlist;
                if (this.m_resortBagType == BagType.Bag_Normal)
                {
                    sortedlist = this.resortGemBag();
                    if (sortedlist != null)
                    {
                        this.sendSortMsg(sortedlist, BagType.Bag_Ruby);
                    }
                }
                else
                {
                    m_resortEndTime = 0;
                }
                break;
            default:
                Helper.ShowOpHint(result);
                m_resortEndTime = 0;
                cleanAndRequestBagItems();
                break;
        }


    }

    /// <summary>
    /// 清空背包数据，请求物品栏
    /// </summary>
    public void cleanAndRequestBagItems()
    {
        // Clears the local arrays, then re-requests the equipment, normal, gem and pet bags; the
        // quest and element bags are left as they are.
        cleanBagItems();
        requestBagMark(BagType.EquipBlob);
        requestBagMark(BagType.Bag_Normal);
        requestBagMark(BagType.Bag_Ruby);
        requestBagMark(BagType.Bag_Pet);
    }

    /// <summary>
    /// 清理背包中的数据
    /// </summary>
    private void cleanBagItems()
    {
        // Worn items have their stats subtracted before their cells are cleared, and the totals
        // are recalculated at the end.
        if (Logger.ms_bEnabled)
        {
            Logger.Log("cleanBagItems =====----");
        }
        int num = m_bagCells.Length;
        UIItem item = null;

        PlayerProperty masterProp = MyPlayerInfo.Instance().Property;
        for (int i = 0; i < num; i++)
        {
            m_bagCells[i] = null;
        }
        GUIGlobalEvent.Instance().InitNormalBagItems(m_bagCells);

        num = m_equipCells.Length;
        for (int i = 0; i < num; i++)
        {
            item = m_equipCells[i];
            if (item != null)
            {
                addToProperty(item, masterProp, false);//一键重置之后所有装备信息都没了。。
            }
            m_equipCells[i] = null;
        }
        GUIGlobalEvent.Instance().InitEquipmentsToSlot(m_equipCells);


        num = m_gemCells.Length;
        for (int i = 0; i < num; i++)
        {
            m_gemCells[i] = null;
        }
        GUIGlobalEvent.Instance().InitGemBagItems(m_gemCells);

        num = m_petCells.Length;
        for (int i = 0; i < num; i++)
        {
            m_petCells[i] = null;
        }
        GUIGlobalEvent.Instance().InitPetChipBagItems(m_petCells);

        masterProp.relcaculateAll();
    }

    void HandleOnItemDecomposeRst(int rst, int region, byte slot)
    {
        ItemDecomposeRst errorType = (ItemDecomposeRst)rst;
        switch (errorType)
        {
            case ItemDecomposeRst.ITEM_DECOMPOSE_SUCCEED:
                StrengthenManager.Instance().refreshStive();//装备分解成功后刷新一下精华的数量
                GUISFXHelper.PlaySFX(E_SfxType.fenjie);
                break;
            default:
                Helper.ShowOpFeedback(rst);
                break;
        }
    }

    /// <summary>
    /// Outside a batch the notice only fires the decomposed callback. Inside one, each returned
    /// item is collected and the count lowered; at zero the result window, the returned gems and
    /// the popup title are shown.
    /// </summary>
    void HandleOnNewItemDecomposed(UInt16 newItemType, UInt32 newItemNum)
    {
        if (!m_isNeedDecomposeShow)
        {
            GUIGlobalEvent.Instance().DecomposedCallback();
            return;
        }
        if (m_decomposeCount >= 0 && m_isNeedDecomposeShow)//分成几份，上成几份
        {
            ItemInMsg_CSharp item = new ItemInMsg_CSharp();
            item.itemType = newItemType;
            item.itemDurableOrNum = newItemNum;
            UIItem uiItem = genUIItem(item, 0, 0, BagType.Bag_Normal, false);
            m_decomposeRequiredItems.Add(uiItem);
        }
        // This countdown shares m_decomposeCount with HandleOnBagRemoveItem.
        m_decomposeCount--;
        if (m_decomposeCount == 0 && m_isNeedDecomposeShow)
        {
            ComponentSingleton<EquipDecomposeUI>.Ins.Show();
            GUIGlobalEvent.Instance().EquipDecomposeRst(m_decomposeRequiredItems.ToArray());
            if (m_decomposeGemItems != null && m_decomposeGemItems.Count > 0)
            {
                GUIGlobalEventHandler.Instance().GetItemPopupDatasHandler(m_decomposeGemItems.ToArray());
            }
            GUIGlobalEvent.Instance().SetGetItemPopupTitle(GUIHelper.ParseStringTable(1050955));//分解获得道具
            GUIGlobalEvent.Instance().DecomposedCallback();
            m_decomposeCount = 0;
        }
    }

    void HandleOnSendBagCleanMark(int result)
    {
    }


    /// <summary>
    /// On success the number of new cells is target + 1 − current end: with 30 open and target 31,
    /// two cells are added and the end becomes 32.
    /// </summary>
    void HandleOnUnlockBagGrid(int result)
    {

        RunItemErrorCode_CSharp errorType = (RunItemErrorCode_CSharp)result;
        switch (errorType)
        {
            case RunItemErrorCode_CSharp.TYPE_SUCCESS:
                int addNum = (m_toUnlockGrid + 1) - (int)m_unlockEndGrid;
                GUIGlobalEvent.Instance().AddNormalBagCell(addNum);
                m_unlockEndGrid = (uint)(m_toUnlockGrid + 1);
                refreshUnlockBagCellCost();
                break;
            default:
                Helper.ShowOpFeedback(result);
                break;
        }


    }
    /// <summary>
    /// Element items gathered across pages, from the begin page to the end page; null entries keep
    /// empty positions.
    /// </summary>
    private List<UIItem> elementUIItemlist;

    /// <summary>
    /// A begin page clears the collected items. A page is accepted only if the running count stays
    /// within ELEMENT_NUM, so with 190 received a 15-entry page is dropped whole. The end page
    /// clears the grid and places each item at its gridPos.
    /// </summary>
    public void MobileElemenBagRst(bool isBegin, bool isEnd, int eleNum, ElementGridStruct[] Elementlist)
    {
        if (elementUIItemlist == null)
        {
            elementUIItemlist = new List<UIItem>();
        }

        if (isBegin)
        {
            elementUIItemlist.Clear();
            m_curElementNum = 0;
        }

        if (m_curElementNum + eleNum <= BagManager.ELEMENT_NUM)
        {
            m_curElementNum += (uint)eleNum;

            for (int i = 0; i < eleNum; i++)
            {
                if (Elementlist[i].elementID == 0)
                {
                    elementUIItemlist.Add(null);
                    continue;
                }
                UIItem ele = _GenElementUIItem(Elementlist[i].elementID, Elementlist[i].gridPos, Elementlist[i].elementNum);
                elementUIItemlist.Add(ele);
            }
        }

        if (isEnd)
        {
            Array.Clear(m_ElementCells, 0, m_ElementCells.Length);
            foreach (var item in elementUIItemlist)
            {
                if (item != null)
                {
                    m_ElementCells[item.gridPos] = item;
                }
            }
            GlobalEvent.Instance().ElementCellsUpdate();
        }
    }


    /// <summary>
    /// 设置元素
    /// </summary>
    public void setElementCell(ElementGridStruct ele)
    {
        // Grid positions beyond the array are ignored; id 0, or an id without config, clears the
        // cell.
        if (ele.gridPos < m_ElementCells.Length)
        {
            if (ele.elementID > 0)
            {
                UIItem item = _GenElementUIItem(ele.elementID, ele.gridPos, ele.elementNum);
                if (item != null)
                    m_ElementCells[ele.gridPos] = item;
                else
                    m_ElementCells[ele.gridPos] = null;
            }
            else
            {
                m_ElementCells[ele.gridPos] = null;
            }
        }
    }

    /// <summary>
    /// Builds a minimal message with the id truncated to UInt16 and the count, then turns it into
    /// an element-grid item.
    /// </summary>
    UIItem _GenElementUIItem(uint iItemID, uint index, UInt32 iNum)
    {
        ItemInMsg_CSharp item = new ItemInMsg_CSharp();
        item.itemType = (UInt16)iItemID;
        item.itemDurableOrNum = iNum;
        return Instance().genUIItem(item, index, 0, BagType.Bag_Element, false);
    }

    /// <summary>
    /// On success, two specific item ids, matched through lastUsePropsID, get their own message.
    /// EXP_NEED_MORE shows its message with CheckActivityLimitProp as the callback, and
    /// GOLD_NEED_MORE opens a recharge box whose cancel callback opens the payment UI. Other
    /// failures show a hint.
    /// </summary>
    void HandleOnUsePropsRes(int rst)
    {
        if (rst == (int)RunItemErrorCode_CSharp.TYPE_SUCCESS)
        {//年月包添加活动剩余次数
            if (lastUsePropsID == 12068)
            {
                Helper.showOpMsg(1001019);
            }
            else if (lastUsePropsID == 12071)
            {
                Helper.showOpMsg(1001020);
            }
        }

        if (rst != (int)RunItemErrorCode_CSharp.TYPE_SUCCESS)
        {
            if (rst == (int)RunItemErrorCode_CSharp.ITEM_USE_ADDEXPCARD_EXP_NEED_MORE)
            {
                Helper.ShowOpMsgWithOK(rst, new System.Action(CheckActivityLimitProp));
            }
            else if (rst == (int)RunItemErrorCode_CSharp.ITEM_USE_ADDEXPCARD_GOLD_NEED_MORE)
            {
                string msg = GUIHelper.ParseStringTable(1030101);
                ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox(MSGBoxUI.MSGTYPE.OK_AND_CANCEL, msg);
                ComponentSingleton<MSGBoxUI>.Ins.SetRechargeState();
                ComponentSingleton<MSGBoxUI>.Ins.delegateOnCancel = () =>
                {
                    GamePayManager.Instance().ShowPayUI();
                };
            }
            else
            {
                Helper.ShowOpHintFeedback(rst);
            }
        }
    }

    /// <summary>
    /// Counts entries that are non-null with a nonzero type and passes that count together with the
    /// whole array, nulls included.
    /// </summary>
    void HandleOnGainItemDispNotiInBag(ItemNotiInfo[] gainedItems)
    {
        int validItems = 0;
        for (int i = 0; i < gainedItems.Length; i++)
        {
            if (gainedItems[i] == null)
            {
                continue;
            }
            if (gainedItems[i].itemType == 0)
            {
                continue;
            }
            validItems++;
        }
        GUIGlobalEvent.Instance().GainItemDispNoti(0, (UInt16)validItems, gainedItems);
    }
    #endregion

    #region effected by callback
    //经验值增加
    void HandleOnAddExp(uint uiActorID, int iAddExp, uint uiCurrExp)
    {
        // Zero or negative gains show no animation.
        if (iAddExp <= 0)
        {
            return;
        }
        Helper.ShowGetAnim(65530, iAddExp, Color.white);
    }

    void HandleOnModifyRoleNameRst(int rst, string newName)
    {
        // Only success updates the stored name; any other result is shown as a message.
        EModifyRoleNameRst errorType = (EModifyRoleNameRst)rst;
        switch (errorType)
        {
            case EModifyRoleNameRst.EModifyRoleName_SUCCESS:
                MyPlayerInfo.Instance().Name = newName;
                break;
            default:
                Helper.showOpMsg(rst);
                break;
        }
    }
    #endregion

    #region property refresh
    /// <summary>
    /// 添加或者删除装备属性，添加宝石属性，精炼属性
    /// </summary>
    /// <param name="uitem">Uitem.</param>
    /// <param name="ap">Ap.</param>
    /// <param name="addOrRemove">If set to <c>true</c> add or remove.</param>
    public void addToProperty(UIItem uitem, PlayerProperty ap, bool addOrRemove)
    {
        // Adds (true) or subtracts (false) an item's core stat, refinement attaches and socketed
        // gems, each as a read-modify-write of the current total. Removal uses the item's current
        // level, attaches and gems, so it cancels an earlier addition only if these are unchanged.
        // Core value 100 with base_attr_add 0.2 adds 120.
        if (uitem == null)
        {
            return;
        }
        ItemConfig itemCfg = uitem.Cfg;
        #region 装备增加属性

        float baseProp = 0;
        float scaleProp = 0;
        float propVal;
        float scalePropVal = 0;
        // Level-up configs are indexed from zero, so level 1 uses entry 0.
        EquipLevelupConfig levelupCfg = EquipConfigManager.Instance().getLevelupConfig(itemCfg.quality, itemCfg.level_limit, (uint)(uitem.Level - 1));
        if (itemCfg.core_type != 0)
        {
            baseProp = ap.getProperty(E_PROPERTY_ITEM_TYPE.EQUIP, itemCfg.core_type);
            scaleProp = ap.getScaleProperty(E_PROPERTY_ITEM_TYPE.SCALE_EQUIP, itemCfg.core_type);
            propVal = itemCfg.core_value * (1 + (levelupCfg != null ? levelupCfg.base_attr_add : 0));
            if (addOrRemove)
            {
                ap.setProperty(E_PROPERTY_ITEM_TYPE.EQUIP, itemCfg.core_type, baseProp + propVal, true);
            }
            else
            {
                ap.setProperty(E_PROPERTY_ITEM_TYPE.EQUIP, itemCfg.core_type, baseProp - propVal, true);
            }

        }
        #endregion

        #region 增加精炼属性
        ItemAttach attach = null;
        EquipAttachAttrSetConfig attachAttrCfg = null;
        E_PROPERTY baseProperty;
        int num = 0;
        num = uitem.Attaches.Length;
        E_PROPERTY_ITEM_TYPE propertyType = E_PROPERTY_ITEM_TYPE.EQUIP;
        for (int index = 0; index < num; index++)
        {
            attach = uitem.Attaches[index];
            if (attach != null && attach.attachID != 0)
            {
                attachAttrCfg = EquipConfigManager.Instance().GetAttachAttrConfigFromCSV(uitem.Cfg.attach_attr_set_id, attach.attachID);
                if (attachAttrCfg == null)
                {
                    continue;
                }
                baseProperty = attachAttrCfg.type;
                baseProp = ap.getProperty(E_PROPERTY_ITEM_TYPE.REFINED, baseProperty);
                scaleProp = ap.getScaleProperty(E_PROPERTY_ITEM_TYPE.SCALE_REFINED, baseProperty);
                propertyType = E_PROPERTY_ITEM_TYPE.REFINED;
                // Refinement values are tuned with the item's attach_level.
                propVal = PropertyForShow.tuneProperty(attach.attachValue, E_PropertyScaleType.REFINE, (uint)baseProperty, (uint)attachAttrCfg.quality, itemCfg.attach_level);
                scalePropVal = PropertyForShow.scaleProperty(attach.attachValue, E_PropertyScaleType.REFINE, (uint)baseProperty, (uint)attachAttrCfg.quality, itemCfg.attach_level);
                if (addOrRemove)
                {
                    ap.setProperty(propertyType, baseProperty, baseProp + propVal, true);
                    ap.setScalePropery(E_PROPERTY_ITEM_TYPE.SCALE_REFINED, baseProperty, scaleProp + scalePropVal);
                }
                else
                {
                    ap.setProperty(propertyType, baseProperty, baseProp - propVal, true);
                    ap.setScalePropery(E_PROPERTY_ITEM_TYPE.SCALE_REFINED, baseProperty, scaleProp - scalePropVal);
                }
            }
        }
        #endregion

        #region 增加宝石属性
        num = (uitem.GemSlots != null ? uitem.GemSlots.Length : 0);
        UIGemSlot gemSlot;
        for (int index = 0; index < num; index++)
        {
            gemSlot = uitem.GemSlots[index];
            if (gemSlot != null && gemSlot.UnLock && gemSlot.GemID != 0)
            {
                // Gem effect types are converted to property ids, and their scaled part is stored
                // under SCALE_EQUIP.
                baseProperty = EquipConfigManager.Instance().changeAttachAttrTypeToProp(gemSlot.cfg.effect);
                baseProp = ap.getProperty(E_PROPERTY_ITEM_TYPE.GEM, baseProperty);
                scaleProp = ap.getScaleProperty(E_PROPERTY_ITEM_TYPE.SCALE_EQUIP, baseProperty);
                propertyType = E_PROPERTY_ITEM_TYPE.GEM;
                propVal = PropertyForShow.tuneProperty(gemSlot.cfg.effect_value, E_PropertyScaleType.GEM, (uint)baseProperty, 0, 0);
                scalePropVal = PropertyForShow.scaleProperty(gemSlot.cfg.effect_value, E_PropertyScaleType.GEM, (uint)baseProperty, 0, 0);
                if (addOrRemove)
                {
                    ap.setProperty(propertyType, baseProperty, baseProp + propVal, true);
                    ap.setScalePropery(E_PROPERTY_ITEM_TYPE.SCALE_EQUIP, baseProperty, scaleProp + scalePropVal);
                }
                else
                {
                    ap.setProperty(propertyType, baseProperty, baseProp - propVal, true);
                    ap.setScalePropery(E_PROPERTY_ITEM_TYPE.SCALE_EQUIP, baseProperty, scaleProp - scalePropVal);
                }
            }
        }
        #endregion
    }

    private E_PROPERTY effectToProperty(E_ITEM_GEM_SUBTYPE type)
    {
        switch (type)
        {
            case E_ITEM_GEM_SUBTYPE.HIT:
                return E_PROPERTY.HIT;
            case E_ITEM_GEM_SUBTYPE.DODGE:
                return E_PROPERTY.DODGE;
            case E_ITEM_GEM_SUBTYPE.HP:
                return E_PROPERTY.HP;
            case E_ITEM_GEM_SUBTYPE.MP:
                return E_PROPERTY.MP;
            case E_ITEM_GEM_SUBTYPE.CRIT:
                return E_PROPERTY.CRI;
            case E_ITEM_GEM_SUBTYPE.CRIT_ADD:
                return E_PROPERTY.CRI_ADD;
            case E_ITEM_GEM_SUBTYPE.ATK:
                return E_PROPERTY.ATK;
            case E_ITEM_GEM_SUBTYPE.DEF:
                return E_PROPERTY.DEF;
            default:
                return E_PROPERTY.NONE;
        }
    }

    //套装相关
    public int MinSuitLevel
    {
        // Updated by checkSuitComplete whenever a suit piece is worn, even when the suit is
        // incomplete.
        get
        {
            return m_minSuitLevel;
        }

    }

    /// <summary>
    /// The first worn suit piece fixes the suit, and a piece of another suit stops the scan. When
    /// the count reaches the suit's part total, any old bonus is removed and the new one added;
    /// otherwise a stored bonus is removed, so a 4-part suit with 3 pieces worn loses its bonus.
    /// </summary>
    private void checkSuitComplete()
    {
        uint suitID = 0;
        int len = m_equipCells.Length;
        UIItem item = null;
        int total = 0;
        int num = 0;
        SuitConfig curSuit = null;
        for (int i = 0; i < len; i++)
        {
            item = m_equipCells[i];
            if (item != null && item.Cfg.suit_id != 0)
            {
                if (suitID == 0)
                {
                    suitID = item.Cfg.suit_id;
                    curSuit = EquipConfigManager.Instance().GetSuitConfigFromCSV(suitID);
                    // Wearing a different suit drops the previous bonus at once.
                    if (m_curSuitConfig != null && m_curSuitConfig.id != suitID)//更换套装移除原有装备套装属性
                    {
                        addSuitProperty(m_curSuitConfig, false);
                        m_curSuitConfig = null;
                    }
                    total = curSuit.partList.Length;//总数
                    m_minSuitLevel = item.Level;
                    num++;
                }
                else
                {
                    if (suitID != item.Cfg.suit_id)//不同于第一个穿戴的套装件
                    {
                        break;
                    }
                    num++;
                    if (item.Level < m_minSuitLevel)
                    {
                        m_minSuitLevel = item.Level;
                    }

                    if (num == total)
                    {
                        // Removing before adding keeps an already active suit from being counted
                        // twice when this runs again.
                        addSuitProperty(m_curSuitConfig, false);
                        m_curSuitConfig = curSuit;
                        addSuitProperty(curSuit, true);

                        return;
                    }
                }
            }
        }
        if (m_curSuitConfig != null && num < total)
        {
            addSuitProperty(m_curSuitConfig, false);
            m_curSuitConfig = null;
        }
    }

    private void CheckAllLevelSuit()
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("CheckAllLevelSuit");
        }
        uint suitID = 0;
        int len = m_equipCells.Length;
        UIItem item = null;
        int total = 0;
        int num = 0;
        SuitConfig curSuit = null;
        int firstLevel = -1;
        int lastLevel = -1;
        bool isAllSame = true;

        int minLevel = int.MaxValue;
        for (int i = 0; i < len; i++)
        {
            item = m_equipCells[i];
            if (item != null && item.Cfg.suit_id != 0)
            {
                if (firstLevel < 0)
                {
                    firstLevel = item.Level;
                    if (lastLevel < 0)
                    {
                        lastLevel = item.Level;
                    }
                    else if (lastLevel != firstLevel)
                    {
                        isAllSame = false;
                    }
                }
                if (suitID == 0)
                {
                    suitID = item.Cfg.suit_id;
                    curSuit = EquipConfigManager.Instance().GetSuitConfigFromCSV(suitID);
                    total = curSuit.partList.Length;//总数
                    minLevel = item.Level;
                    num++;
                }
                else
                {
                    if (suitID != item.Cfg.suit_id)
                    {
                        isAllSame = false;
                        break;
                    }
                    num++;
                    if (item.Level < minLevel)
                    {
                        minLevel = item.Level;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 添加或删除套装属性
    /// </summary>
    /// <param name="sc"></param>
    /// <param name="addOrRemove">true表示为添加，false表示为移除</param>
    private void addSuitProperty(SuitConfig sc, bool addOrRemove)
    {
        // Adds or subtracts each suit attribute from the parallel lists attrSetList and
        // attrIdList, using its init_min at the attribute's quality; missing attribute configs are
        // skipped.
        if (sc == null)
        {
            return;
        }
        EquipAttachAttrSetConfig equipAttrSetCfg = null;
        ActorProperty ap = MyPlayerInfo.Instance().Property;
        float baseProp = 0;
        float scaleProp = 0;
        int num = sc.attrSetList.Length;
        float scalePropVal = 0;
        float propVal = 0;
        for (int i = 0; i < num; i++)
        {
            equipAttrSetCfg = EquipConfigManager.Instance().GetAttachAttrConfigFromCSV(sc.attrSetList[i], sc.attrIdList[i]);
            if (equipAttrSetCfg == null)
            {
                continue;
            }
            baseProp = ap.getProperty(E_PROPERTY_ITEM_TYPE.EQUIP, equipAttrSetCfg.type);
            scaleProp = ap.getProperty(E_PROPERTY_ITEM_TYPE.SCALE_EQUIP, equipAttrSetCfg.type);

            propVal = PropertyForShow.tuneProperty(equipAttrSetCfg.init_min, E_PropertyScaleType.REFINE, (uint)equipAttrSetCfg.type, equipAttrSetCfg.quality, 0);
            scalePropVal = PropertyForShow.scaleProperty(equipAttrSetCfg.init_min, E_PropertyScaleType.REFINE, (uint)equipAttrSetCfg.type, equipAttrSetCfg.quality, 0);
            if (addOrRemove)
            {
                ap.setProperty(E_PROPERTY_ITEM_TYPE.EQUIP, equipAttrSetCfg.type, baseProp + propVal, true);
                ap.setProperty(E_PROPERTY_ITEM_TYPE.SCALE_EQUIP, equipAttrSetCfg.type, scaleProp + scalePropVal, true);
            }
            else
            {
                ap.setProperty(E_PROPERTY_ITEM_TYPE.EQUIP, equipAttrSetCfg.type, baseProp - propVal, true);
                ap.setProperty(E_PROPERTY_ITEM_TYPE.SCALE_EQUIP, equipAttrSetCfg.type, scaleProp - scalePropVal, true);
            }
        }
    }

    /// <summary>
    /// Builds a temporary item for each non-empty message in another equipment list and adds its
    /// stats to the given property object, leaving this manager's arrays untouched.
    /// </summary>
    public void updateCustomEquipProperty(PlayerProperty pp, ItemInMsg_CSharp[] equips)
    {
        if (equips == null)
        {
            return;
        }
        int num = equips.Length;
        UIItem uiEquip = null;
        ItemInMsg_CSharp msgEquip = m_emptyItemInMsg;
        for (int i = 0; i < num; i++)
        {
            msgEquip = equips[i];
            if (msgEquip == null)
            {
                continue;
            }
            if (msgEquip.itemType == 0)
            {
                continue;
            }
            uiEquip = genUIItem(equips[i], (uint)i, (uint)i, BagType.EquipBlob, true);
            if (uiEquip != null)
            {
                addToProperty(uiEquip, pp, true);
            }
        }
    }

    /// <summary>
    /// 计算单件装备评分
    /// </summary>
    /// <returns>The equip evaluation.</returns>
    /// <param name="uitem">Uitem.</param>
    public int getEquipEvaluation(UIItem uitem)
    {
        // Sums the core stat, refinement (with attach level 0 here) and gems into the reused
        // scratch set. Final attack is ATK × (1 + ATK_ADD), so 100 and 0.1 give 110, and defence
        // works the same way. Skill power is added and the total is cached on the item's
        // Evaluation.
        if (uitem == null)
        {
            return 0;
        }
        if (m_evaluationPropertyItem == null)
        {
            m_evaluationPropertyItem = new ActorPropertyItemForEvaluation();
        }
        else
        {
            m_evaluationPropertyItem.clearExtend();
        }

        ActorPropertyItemForEvaluation app = m_evaluationPropertyItem;
        ItemConfig itemCfg = uitem.Cfg;
        #region 装备增加属性

        float baseProp = 0;
        float propVal = 0;
        EquipLevelupConfig levelupCfg = EquipConfigManager.Instance().getLevelupConfig(itemCfg.quality, itemCfg.level_limit, (uint)(uitem.Level - 1));
        if (itemCfg.core_type != 0)
        {
            propVal = itemCfg.core_value * (1 + (levelupCfg != null ? levelupCfg.base_attr_add : 0));
            app.setProperty(itemCfg.core_type, baseProp + propVal);
        }
        #endregion

        #region 增加精炼属性
        ItemAttach attach = null;
        EquipAttachAttrSetConfig attachAttrCfg = null;
        E_PROPERTY baseProperty;
        int num = 0;
        num = (uitem.Attaches == null ? 0 : uitem.Attaches.Length);
        E_PROPERTY_ITEM_TYPE propertyType = E_PROPERTY_ITEM_TYPE.EQUIP;
        for (int index = 0; index < num; index++)
        {
            attach = uitem.Attaches[index];
            if (attach != null && attach.attachID != 0)
            {
                attachAttrCfg = EquipConfigManager.Instance().GetAttachAttrConfigFromCSV(uitem.Cfg.attach_attr_set_id, attach.attachID);
                if (attachAttrCfg == null)
                {
                    continue;
                }
                baseProperty = attachAttrCfg.type;
                baseProp = app.getProperty(baseProperty);
                propertyType = E_PROPERTY_ITEM_TYPE.REFINED;
                propVal = PropertyForShow.tuneProperty(attach.attachValue, E_PropertyScaleType.REFINE, (uint)baseProperty, (uint)attachAttrCfg.quality, 0);
                app.setProperty(baseProperty, baseProp + propVal);
            }
        }
        #endregion

        #region 增加宝石属性
        num = (uitem.GemSlots != null ? uitem.GemSlots.Length : 0);
        UIGemSlot gemSlot;
        for (int index = 0; index < num; index++)
        {
            gemSlot = uitem.GemSlots[index];
            if (gemSlot != null && gemSlot.UnLock && gemSlot.GemID != 0)
            {
                baseProperty = EquipConfigManager.Instance().changeAttachAttrTypeToProp(gemSlot.cfg.effect);
                baseProp = app.getProperty(baseProperty);
                propVal = PropertyForShow.tuneProperty(gemSlot.cfg.effect_value, E_PropertyScaleType.GEM, (uint)baseProperty, 0, 0);
                app.setProperty(baseProperty, baseProp + propVal);                
            }
        }
        #endregion

        #region 属性系数
        app.setProperty(E_PROPERTY.ATK_FINAL, app.getProperty(E_PROPERTY.ATK) * (1 + app.getProperty(E_PROPERTY.ATK_ADD)));
        app.setProperty(E_PROPERTY.DEF_FINAL, app.getProperty(E_PROPERTY.DEF) * (1 + app.getProperty(E_PROPERTY.DEF_ADD)));
        #endregion

        int skillEvaluation = 0;
        if (itemCfg.effectedSkillID > 0)
        {
            uint totalSkillPoint = itemCfg.effectedSkillID + itemCfg.effectedSkillVal;
            skillEvaluation = (int)PowerCalculator.CalculateSkillPower(totalSkillPoint);            
        }
        return uitem.Evaluation = (int)PowerCalculator.CalculateEvaluationPower(app) + skillEvaluation;
    }

    /// <summary>
    /// 计算出战斗评分的增长值
    /// </summary>
    /// <returns>The calculate power.</returns>
    /// <param name="oldItem">Old equip.</param>
    /// <param name="newItem">New equip.</param>
    public int SimulateCalculatePower(UIItem oldItem, UIItem newItem)
    {
        // Reads the Evaluation values cached by getEquipEvaluation, so both items must have been
        // evaluated first. A missing item counts as 0, so old 500 and new 650 give 150.
        int oldPower = 0;
        if (oldItem != null)
        {
            oldPower = oldItem.Evaluation;
        }
        int newEquipPower = 0;
        if (newItem != null)
        {
            newEquipPower = newItem.Evaluation;
        }
        return newEquipPower - oldPower;
    }
    #endregion
}
