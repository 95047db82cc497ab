/// <summary>
/// Equipment strengthening: gives the strengthen screen the chosen item's next level and costs
/// (the EquipLevelup table against the essence in the bag), sends the upgrade the screen asks for
/// and holds the screen (IsStrengthen) until the server's result; unlocking a gem slot that needs
/// a puncher the bag lacks waits until the bought one arrives. The inlay page gets the puncher
/// count and the gem bag, and its inlays and removals go to the server; the holes are read again
/// from the item record the server sends back. The reforge page gets the
/// EquipBaptize row's costs and its reroll goes to the server, the gem fusion page's composite too.
/// </summary>
public class StrengthenManager
{
    private const uint PUNCHER_ID = 133;
    // The essence (BagManager.ID_STIVE) that strengthening costs as its soul stones.
    private const uint STIVE_ID = 130;

    private static StrengthenManager m_instance;

    public static StrengthenManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new StrengthenManager();
        }
        return m_instance;
    }

    private bool m_isStrengthen;
    // A puncher is being bought for the gem slot below.
    public bool m_isWaitingGoods;
    private UIItem m_unlockItem;
    private int m_unlockSlot;
    // The gem whose cell the last composite took from.
    private UIItem m_compositeGem;

    StrengthenManager()
    {
        GUIGlobalEventHandler.Instance().OnStrengthenEquipment += HandleStrengthenEquipment;
        GUIGlobalEventHandler.Instance().OnRequestEquipmentStrengthenInfo += HandleRequestStrengthenInfo;
        GUIGlobalEventHandler.Instance().OnInlayUnlockGemslot += HandleInlayUnlockGemslot;
        GlobalEvent.Instance().OnItemUpRst += HandleItemUpRst;
        GUIGlobalEventHandler.Instance().OnRequestInlayPurcherCount += HandleRequestInlayPurcherCount;
        GUIGlobalEventHandler.Instance().OnRequestInlayGemBagInfo += HandleRequestInlayGemBagInfo;
        GUIGlobalEventHandler.Instance().OnInlayReplaceGem += HandleInlayReplaceGem;
        GUIGlobalEventHandler.Instance().OnInlayRemoveGem += HandleInlayRemoveGem;
        GlobalEvent.Instance().OnItemStoneOperateRst += HandleItemStoneOperateRst;
        GUIGlobalEventHandler.Instance().OnRequestReforgDatas += HandleRequestReforgDatas;
        GUIGlobalEventHandler.Instance().OnReforgEquipment += HandleReforgEquipment;
        GlobalEvent.Instance().OnItemBaptizeRst += HandleItemBaptizeRst;
        GUIGlobalEventHandler.Instance().OnSyntheticGem += HandleSyntheticGem;
        GlobalEvent.Instance().OnItemStoneCompositeRst += HandleItemStoneCompositeRst;
    }

    public bool IsStrengthen
    {
        get { return m_isStrengthen; }
    }

    // probability: the chance shown, initial part included, in 0..1.
    void HandleStrengthenEquipment(bool isProtect, UIItem item, float probability)
    {
        if (m_isStrengthen || item == null)
        {
            return;
        }
        CGItemUpReq req = new CGItemUpReq();
        req.region = (int)item.itemRegion;
        req.slot = (byte)item.gridPos;
        req.probAdd = (uint)(probability * 10000);
        if (isProtect)
        {
            req.specialItemCostOfLevelProtect = 1;
        }
        m_isStrengthen = true;
        NetworkProxy.SendMsg(req, true, false);
    }

    // The item in its cell takes the server's record and level (up, or down on a failure); a
    // worn one's properties follow.
    void HandleItemUpRst(int rst, ItemInMsg_CSharp item, byte slot, int region)
    {
        m_isStrengthen = false;
        if (rst != (int)ItemUpRst.ITEM_UP_SUCCEED)
        {
            Helper.ShowOpFeedback(rst);
        }
        bool worn = region == (int)E_ITEMOP_REGION_CSharp.EQUIP;
        UIItem[] cells = worn ? BagManager.Instance().equipCells : BagManager.Instance().bagCells;
        if ((rst == (int)ItemUpRst.ITEM_UP_SUCCEED || rst == (int)ItemUpRst.ITEM_UP_FAIL) && cells != null && slot < cells.Length && cells[slot] != null)
        {
            UIItem cell = cells[slot];
            if (worn)
            {
                BagManager.Instance().addToProperty(cell, MyPlayerInfo.Instance().Property, false);
            }
            cell.itemMsgRef = item;
            cell.Level = item.itemLev;
            if (worn)
            {
                BagManager.Instance().addToProperty(cell, MyPlayerInfo.Instance().Property, true);
            }
        }
        GUIGlobalEvent.Instance().RefreshStrengfinish();
        refreshStive();
    }

    // The chosen item one level up and what that level costs (the EquipLevelup row of its
    // quality, equipment level and current level); an item without a row is at its top level.
    void HandleRequestStrengthenInfo(UIItem item)
    {
        if (item == null)
        {
            GUIGlobalEvent.Instance().SetNullStrengthenMenu();
            return;
        }
        EquipLevelupConfig cfg = EquipConfigManager.Instance().getLevelupConfig(item.Cfg.quality, item.Cfg.level_limit, (uint)item.Level);
        int ownSoul = BagManager.Instance().getItemTotalNum(STIVE_ID);
        if (cfg == null)
        {
            GUIGlobalEvent.Instance().RefreshStrengthenDatas(null, 0, 0, ownSoul, 0, 0f, 0f, 0, 0, 0, 0);
            return;
        }
        ItemInMsg_CSharp msg = item.itemMsgRef;
        ItemInMsg_CSharp next = msg.Copy();
        next.itemLev = (ushort)cfg.success_level;
        UIItem nextItem = BagManager.Instance().genUIItem(next, (uint)item.gridPos, (uint)item.Index, item.bagType, item.itemRegion == E_ITEMOP_REGION_CSharp.EQUIP);
        // The client names no blessing stone item, so none is counted as owned.
        GUIGlobalEvent.Instance().RefreshStrengthenDatas(nextItem, (int)cfg.soul_cost, (int)cfg.bless_cost, ownSoul, 0, cfg.init_prab, cfg.prab_upper_limit, (int)cfg.gold_fixed_cost, (int)cfg.level_down_protected_crystal_cost, (int)cfg.gold_cost, (int)cfg.crystal_cost);
    }

    // The strengthen screen shows the chosen item's costs against the essence in the bag; they
    // are shown again when that changes.
    public void refreshStive()
    {
        if (!ComponentSingleton<StrengthenUI>.Ins.IsShow)
        {
            return;
        }
        UIItem item = ComponentSingleton<StrengthenUI>.Ins.CurSelectionItem_Left;
        if (item != null)
        {
            GUIGlobalEventHandler.Instance().RequestEquipmentStrengthenInfo(item);
        }
    }

    // A puncher owned opens the hole; without one, a bought one (autoBuy) is waited for, else the
    // request goes as it is and the server's refusal is shown.
    void HandleInlayUnlockGemslot(UIItem item, int gemSlotIndex, bool autoBuy)
    {
        if (BagManager.Instance().getItemTotalNum(PUNCHER_ID) > 0 || !autoBuy)
        {
            SendStoneOperate(item, gemSlotIndex, ItemStoneOperateType.ITEM_STONE_OPERATE_HOLE, 0);
            return;
        }
        m_unlockItem = item;
        m_unlockSlot = gemSlotIndex;
        m_isWaitingGoods = true;
    }

    // The bought puncher arrived: the unlock goes on.
    public void OnUnlockGemSlotOk()
    {
        m_isWaitingGoods = false;
        if (m_unlockItem != null)
        {
            UIItem item = m_unlockItem;
            m_unlockItem = null;
            GUIGlobalEventHandler.Instance().InlayUnlockGemslot(item, m_unlockSlot, false);
        }
    }

    // The item in the bag or worn cell the server's reply names, or null.
    static UIItem CellOf(int region, byte slot)
    {
        UIItem[] cells = region == (int)E_ITEMOP_REGION_CSharp.EQUIP ? BagManager.Instance().equipCells : BagManager.Instance().bagCells;
        return cells != null && slot < cells.Length ? cells[slot] : null;
    }

    // The inlay page: the punchers owned, and the gem bag's size (its cells are made once, then
    // it asks for the gems).
    void HandleRequestInlayPurcherCount()
    {
        GUIGlobalEvent.Instance().RefreshInlayPurcherCount(BagManager.Instance().getItemTotalNum(PUNCHER_ID));
        GUIGlobalEvent.Instance().SetBagSize(BagUI.E_Tag.Gem, 4, BagManager.GEM_NUM);
    }

    void HandleRequestInlayGemBagInfo()
    {
        GUIGlobalEvent.Instance().RefreshAndOpenInlayGemBag(BagManager.Instance().gemCells);
    }

    // stoneId is the gem's cell in the gem bag.
    void HandleInlayReplaceGem(UIItem item, int gemSlotIndex, UIItem gem)
    {
        SendStoneOperate(item, gemSlotIndex, ItemStoneOperateType.ITEM_STONE_OPERATE_INLAY, (byte)gem.gridPos);
    }

    void HandleInlayRemoveGem(UIItem item, int gemSlotIndex)
    {
        SendStoneOperate(item, gemSlotIndex, ItemStoneOperateType.ITEM_STONE_OPERATE_DETACH, 0);
    }

    void SendStoneOperate(UIItem item, int hole, ItemStoneOperateType type, byte stone)
    {
        if (item == null)
        {
            return;
        }
        CGItemStoneOperateReq req = new CGItemStoneOperateReq();
        req.region = (int)item.itemRegion;
        req.slot = (byte)item.gridPos;
        req.opreateType = (int)type;
        req.holeIdx = (byte)hole;
        req.stoneId = stone;
        NetworkProxy.SendMsg(req, true, false);
    }

    // An accepted hole opening, inlay or removal gives the item in its cell its new record and
    // holes; a worn one's properties follow. The inlay page shows the holes again.
    void HandleItemStoneOperateRst(ItemInMsg_CSharp item, int rst, int region, byte slot)
    {
        if (rst != (int)ItemStoneOperateRst.ITEM_STONE_OPERATE_SUCCEED)
        {
            Helper.ShowOpFeedback(rst);
            return;
        }
        UIItem cell = CellOf(region, slot);
        if (cell == null)
        {
            return;
        }
        bool worn = region == (int)E_ITEMOP_REGION_CSharp.EQUIP;
        if (worn)
        {
            BagManager.Instance().addToProperty(cell, MyPlayerInfo.Instance().Property, false);
        }
        cell.itemMsgRef = item;
        cell.checkBind();
        cell.refreshStones();
        if (worn)
        {
            BagManager.Instance().addToProperty(cell, MyPlayerInfo.Instance().Property, true);
        }
        GUIGlobalEvent.Instance().RefreshInalyGemslotsViewInfo();
    }

    // The reforge page: the EquipBaptize row of the item's quality and equipment level, against
    // the essence owned; the lock costs are those of 1 to 4 locked lines.
    void HandleRequestReforgDatas(UIItem item)
    {
        EquipBaptizeConfig cfg = item == null ? null : EquipConfigManager.Instance().GetEquipBaptizeConfigFromCSV(item.Cfg.quality, item.Cfg.level_limit);
        int ownStive = BagManager.Instance().getItemTotalNum(STIVE_ID);
        if (cfg == null)
        {
            GUIGlobalEvent.Instance().RefreshReforgDatas(ownStive, 0, 0, new int[4], 0);
            return;
        }
        int[] lockCost = new int[] { (int)cfg.cost_crystal_lock_1, (int)cfg.cost_crystal_lock_2, (int)cfg.cost_crystal_lock_3, (int)cfg.cost_crystal_lock_4 };
        GUIGlobalEvent.Instance().RefreshReforgDatas(ownStive, (int)cfg.cost_stive, (int)cfg.cost_crystal, lockCost, (int)cfg.cost_gold);
    }

    void HandleReforgEquipment(UIItem item, int[] lockIndex, int lockCost)
    {
        if (item == null)
        {
            return;
        }
        EquipBaptizeConfig cfg = EquipConfigManager.Instance().GetEquipBaptizeConfigFromCSV(item.Cfg.quality, item.Cfg.level_limit);
        CGItemBaptizeReq req = new CGItemBaptizeReq();
        req.region = (int)item.itemRegion;
        req.slot = (byte)item.gridPos;
        req.stiveCost = cfg == null ? 0 : cfg.cost_stive;
        req.crystalCost = (uint)lockCost;
        if (lockIndex != null)
        {
            foreach (int i in lockIndex)
            {
                if (i < req.lockInfo.Length)
                {
                    req.lockInfo[i] = true;
                }
            }
        }
        NetworkProxy.SendMsg(req, true, false);
    }

    // The rerolled item goes into its cell and the reforge page shows its costs again.
    void HandleItemBaptizeRst(ItemInMsg_CSharp item, int rst, int region, byte slot)
    {
        if (rst != (int)ItemBaptizeRst.ITEM_BAPTIZE_SUCCEED)
        {
            Helper.ShowOpFeedback(rst);
            return;
        }
        UIItem cell = CellOf(region, slot);
        if (cell == null)
        {
            return;
        }
        cell.itemMsgRef = item;
        cell.checkBind();
        cell.refreshAttaches();
        if (ComponentSingleton<StrengthenUI>.Ins.IsShow)
        {
            GUIGlobalEventHandler.Instance().RequestReforgDatas(cell);
        }
    }

    // The gem fusion page composites the chosen gem into its StoneComposite row's higher gem, which
    // joins a stack of it in the gem bag or its first empty cell.
    void HandleSyntheticGem(UIItem gem, bool batch)
    {
        StoneCompositeConfig cfg = gem == null ? null : EquipConfigManager.Instance().GetStoneCompositeConfigFromCSV(gem.Cfg.id);
        if (cfg == null)
        {
            return;
        }
        int slot = BagManager.Instance().getGemSlot(cfg.high_stone_id);
        if (slot < 0)
        {
            Helper.ShowOpFeedback((int)ItemStoneCompositeRst.ITEM_STONE_COMPOSITE_NO_FREE_SLOT);
            return;
        }
        CGItemStoneCompositeReq req = new CGItemStoneCompositeReq();
        req.region = (int)gem.bagType;
        req.slot = (byte)gem.gridPos;
        req.newHighLevelStoneslot = (byte)slot;
        req.batchFlag = batch;
        m_compositeGem = gem;
        NetworkProxy.SendMsg(req, true, false);
    }

    // The higher gem goes into its gem cell; the fusion page shows the composited gem again while
    // its cell holds some, else the new one.
    void HandleItemStoneCompositeRst(ItemInMsg_CSharp item, int region, byte slot, int rst)
    {
        if (rst != (int)ItemStoneCompositeRst.ITEM_STONE_COMPOSITE_SUCCEED)
        {
            Helper.ShowOpFeedback(rst);
            return;
        }
        BagManager.Instance().addItemToBag((BagType)region, slot, item);
        UIItem[] gems = BagManager.Instance().gemCells;
        UIItem shown = m_compositeGem != null && gems[m_compositeGem.gridPos] == m_compositeGem ? m_compositeGem : gems[slot];
        GUIGlobalEvent.Instance().RefreshGemCompositeSuccess(shown, true);
    }
}
