/// <summary>
/// Equipment strengthening: gives the strengthen screen the chosen item's next level and costs
/// (the EquipLevelup table against the essence in the bag), sends the upgrade the screen asks for
/// and holds the screen (IsStrengthen) until the server's result; unlocking a gem slot that needs
/// a puncher the bag lacks waits until the bought one arrives.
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

    StrengthenManager()
    {
        GUIGlobalEventHandler.Instance().OnStrengthenEquipment += HandleStrengthenEquipment;
        GUIGlobalEventHandler.Instance().OnRequestEquipmentStrengthenInfo += HandleRequestStrengthenInfo;
        GUIGlobalEventHandler.Instance().OnInlayUnlockGemslot += HandleInlayUnlockGemslot;
        GlobalEvent.Instance().OnItemUpRst += HandleItemUpRst;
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
        ItemInMsg_CSharp next = new ItemInMsg_CSharp { itemUID = msg.itemUID, itemType = msg.itemType, itemLev = (ushort)cfg.success_level, itemDurableOrNum = msg.itemDurableOrNum, itemFlags = msg.itemFlags, itemAttach = (ushort[])msg.itemAttach.Clone() };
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

    void HandleInlayUnlockGemslot(UIItem item, int gemSlotIndex, bool autoBuy)
    {
        if (BagManager.Instance().getItemTotalNum(PUNCHER_ID) > 0 || !autoBuy)
        {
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
}
