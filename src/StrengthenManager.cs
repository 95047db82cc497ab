/// <summary>
/// Equipment strengthening: sends the upgrade the strengthen screen asks for and holds the screen
/// (IsStrengthen) until the server's result; unlocking a gem slot that needs a puncher the bag
/// lacks waits until the bought one arrives.
/// </summary>
public class StrengthenManager
{
    private const uint PUNCHER_ID = 133;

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

    // rst 0: the item went up; the bag holds the item as the server returns it.
    void HandleItemUpRst(int rst, ItemInMsg_CSharp item, byte slot, int region)
    {
        m_isStrengthen = false;
        if (rst != 0)
        {
            Helper.ShowOpFeedback(rst);
        }
        GUIGlobalEvent.Instance().RefreshStrengfinish();
        refreshStive();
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
