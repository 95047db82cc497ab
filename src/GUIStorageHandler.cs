/*
 * Keeps the bag or storage grid: slots keyed by index, a column count, and the capacity that
 * bounds where items may go. AddItemSlot links each slot back to this handler and routes its
 * scroll-view requests to the OnSetScrollViewActive event. Replace and CanReplace serve drag and
 * drop; Replace merges stackable items with the same id before it falls back to a swap. The other
 * methods scan the slots to select, collect or find items. Scans that loop i from 0 to Count-1
 * only look at keys in that range.
 */
using System.Collections.Generic;
using UnityEngine;
// save the base data for item storage, contains index and item list
public class GUIStorageHandler
{
    public delegate void SetScrollViewActiveDelegate(bool _active);
    public event SetScrollViewActiveDelegate OnSetScrollViewActive;

    private int m_column;
    private int m_maxCount;
    /// <summary>
    /// Index of the slot most recently accepted by AddItemSlot.
    /// </summary>
    private int m_lastIndex;

    /// <summary>
    /// Records the item last placed by a swap in Replace; Clear resets it.
    /// </summary>
    private UIItem m_lastReplaceItem;

    private Dictionary<int, GUIBagItemSlot> m_ItemSlotDict = new Dictionary<int, GUIBagItemSlot>();

    private int m_jobID = 0;
    private int m_level = 0;

    public GUIStorageHandler(int jobID, int level)
    {
        m_jobID = jobID;
        m_level = level;
    }

    public GUIStorageHandler()
    {

    }

    public int Column
    {
        get
        {
            return m_column;
        }
    }

    public int MaxSlotCount
    {
        get
        {
            return m_maxCount;
        }
    }

    public int LastIndex
    {
        get
        {
            return m_lastIndex;
        }
    }

    public void Set(int _row, int _maxCount)
    {
        // Stores the first argument as the column count.
        m_column = _row;

        m_maxCount = _maxCount;
    }

    //add the item slot to the handler  
    public bool AddItemSlot(int index, GUIBagItemSlot _ItemSlot)
    {
        if (_ItemSlot == null)
            return false;

        // An index already in use is rejected, the existing slot is kept and false is returned.
        if (!m_ItemSlotDict.ContainsKey(index))
        {
            _ItemSlot.m_storageHandler = this;
            _ItemSlot.m_slotIndex = index;
            // The slot's scroll-view requests pass through this handler to OnSetScrollViewActive,
            // which does nothing when it has no subscribers.
            _ItemSlot.SetScrollViewActiveAction = (active) => SetScrollViewActive(active);
            m_ItemSlotDict[index] = _ItemSlot;
            m_lastIndex = index;
            return true;
        }
        return false;
    }

    public void RemoveSlot(int index)
    {
        m_ItemSlotDict.Remove(index);
    }

    void SetScrollViewActive(bool _active)
    {
        if (OnSetScrollViewActive != null)
            OnSetScrollViewActive(_active);
    }

    public UIItem GetItem(int slotIndex)
    {
        GUIBagItemSlot slot = GetSlot(slotIndex);
        if (slot != null)
        {
            return slot.RealItem;
        }
        else
        {
            return null;
        }
    }

    public GUIBagItemSlot GetSlot(int _index)
    {
        GUIBagItemSlot slot;
        if (m_ItemSlotDict.TryGetValue(_index, out slot))
        {
            return slot;
        }
        return null;
    }

    public GUIBagItemSlot GetSlot(uint itemType, uint item_Sub_Type)
    {
        int count = m_ItemSlotDict.Count;
        for (int i = 0; i < count; ++i)
        {
            // Keys from 0 to Count-1 that are missing are skipped.
            GUIBagItemSlot slot;
            if (!m_ItemSlotDict.TryGetValue(i, out slot) || slot.RealItem == null)
            {
                continue;
            }
            UIItem item = slot.RealItem;
            if (item.Cfg.type == itemType && item.Cfg.sub_type == item_Sub_Type)
            {
                return slot;
            }
        }
        return null;
    }

    public void AddItemToStorage(int index, UIItem item)
    {
        int _index = index;
        // Only the upper bound is checked. The slot at that index must already be registered,
        // because the dictionary indexer throws KeyNotFoundException for a missing key.
        if (_index < m_maxCount)
        {
            m_ItemSlotDict[_index].m_item = item;
        }
        else
        {
            if (Logger.ms_bEnabled)
            {
                Logger.LogException(new System.IndexOutOfRangeException("UI Items storage index"));
            }
        }
    }
    //返回slot中原来的item
    public UIItem Replace(int slotIndex, UIItem item)
    {
        // An index out of range returns the incoming item and leaves the grid unchanged.
        if (slotIndex < m_maxCount && slotIndex >= 0)
        {
            GUIBagItemSlot slot = m_ItemSlotDict[slotIndex];

            GUIBagItemSlot target_Slot = slot;

            if (item != null)
            {
                if (slot.RealItem == null)
                {
                    target_Slot = slot;
                }
                else
                {
                    //如同为可堆叠物品
                    if (slot.RealItem.Cfg.id == item.Cfg.id && item.IsCanStack() && slot.RealItem.IsCanStack() && slot.RealItem.Count < slot.RealItem.Cfg.stack && item.Count < item.Cfg.stack)
                    {
                        // A merge needs the same id, both items stackable and both below the stack
                        // limit. With stack 99, 90 in the slot and 20 dragged, count is 11: the
                        // slot fills to 99, 11 stay with the dragged item, and that item is
                        // returned. With 5 dragged, count is -4: the slot gets 95 and null is
                        // returned.
                        int count = slot.RealItem.Count + item.Count - (int)slot.RealItem.Cfg.stack;

                        if (count > 0)
                        {
                            slot.RealItem.Count = (int)slot.RealItem.Cfg.stack;
                            item.Count = count; //剩余多少继续留在拖动的格子中
                        }
                        else
                        {
                            slot.RealItem.Count = (int)slot.RealItem.Cfg.stack + count;
                            item.Count = 0; //所有数量都添加到包裹中
                            item = null;
                        }
                        return item;
                    }
                    else
                    {
                        target_Slot = slot;
                    }
                }
            }

            // Otherwise this is a plain swap: the slot takes the dragged item, and its former
            // item, possibly null, is returned.
            UIItem tmpItem = slot.RealItem;
            if (slot.m_item != null)
            {
                slot.m_item = null;
            }

            target_Slot.m_item = item;

            m_lastReplaceItem = item;

            return tmpItem;
        }
        return item;
    }

    public bool CanReplace(int slotIndex, UIItem item)
    {
        // While the treasure house runs a non-default bag operation, nothing may move.
        if ((int)CommonUIManager.Instance().CurCommonType == (int)E_COMMON_UI.TREASURE_HOUSE &&
            ComponentSingleton<BagUI>.Ins.IsShow &&
            ComponentSingleton<BagUI>.Ins.CurOperationType != OperationType.OT_DEFALUT)
        {
            return false;
        }
        // slotIndex must be a registered key; no range check is done here.
        GUIBagItemSlot slot = m_ItemSlotDict[slotIndex];
        // A null item is allowed only onto an occupied slot.
        if (item == null)
        {
            if (slot.RealItem == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        // In the strength UI, both the dragged item and the slot's item must be in a gem slot.
        if (CommonUIManager.Instance().CurCommonType == E_COMMON_UI.STRENGTH && 
            !item.InGemslot)
        {
            return false;
        }

        UIItem orgItem = slot.RealItem;
        if (orgItem == null)
        {
            return true;
        }
        // Dropping an item onto its own slot is refused.
        if (orgItem == item)
        {
            return false;
        }
        if (CommonUIManager.Instance().CurCommonType == E_COMMON_UI.STRENGTH &&
            !slot.RealItem.InGemslot)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Add and Reduce change the capacity by one, which moves the bound used by Replace and
    /// AddItemToStorage; the slot dictionary isn't touched.
    /// </summary>
    public void Add()
    {
        m_maxCount++;
    }

    public void Reduce()
    {
        m_maxCount--;
    }

    public void Clear()
    {
        // Selections are cleared while the slots are still in the dictionary, before it is
        // emptied.
        ClearSelected();

        m_ItemSlotDict.Clear();

        m_lastReplaceItem = null;

        m_column = 0;

        m_maxCount = 0;
    }

    public void ClearSelected()
    {
        foreach (var kvp in m_ItemSlotDict)
        {
            kvp.Value.ClearItemSelected();
        }
    }

    public void SelecteAllItem()
    {
        foreach (var kvp in m_ItemSlotDict)
        {
            GUIBagItemSlot slot = kvp.Value;
            UIItem item = slot.RealItem;
            if (item == null)
            {
                continue;
            }
            slot.SelectedMe();
        }
    }

    public void SelectedUnderPurpleItem(bool sell)
    {
        foreach (var kvp in m_ItemSlotDict)
        {
            GUIBagItemSlot slot = kvp.Value;
            UIItem item = slot.RealItem;
            if (item == null)
            {
                continue;
            }

            // Filled slots above that quality lose any selection, so afterwards only under-purple
            // items stay selected among filled slots.
            if(item.IsUnderPurpleItem())
            {
                slot.SelectedMe();
            }
            else
            {
                if (slot != null && slot.MSelected)
                {
                    slot.UnSelectedMe();
                }
            }
        }
    }

    public UIItem[] GetAllSelectedItem()
    {
        List<UIItem> uiitems = new List<UIItem>();
        foreach (var kvp in m_ItemSlotDict)
        {
            GUIBagItemSlot slot = kvp.Value;
            UIItem item = slot.RealItem;
            if (item == null)
            {
                continue;
            }
            if (item.UISelected)
            {
                uiitems.Add(item);
            }

        }
        // Returns null rather than an empty array when nothing is selected.
        if (uiitems.Count > 0)
        {
            return uiitems.ToArray();
        }
        return null;
    }

    public UIItem GetFirstItem()
    {
        int count = m_ItemSlotDict.Count;
        // Looks up keys 0 to Count-1 in order, so the lowest filled index wins: slot 2 when slots
        // 0 and 1 are empty.
        for (int i = 0; i < count; ++i)
        {
            GUIBagItemSlot slot;
            if (m_ItemSlotDict.TryGetValue(i, out slot))
            {
                if (slot.RealItem != null)
                {
                    return slot.RealItem;
                }
            }
        }
        return null;
    }

    public bool Contains(int slotID)
    {
        return m_ItemSlotDict.ContainsKey(slotID);
    }

    public void UpdateChecks()
    {
        foreach (var kvp in m_ItemSlotDict)
        {
            kvp.Value.UpdateChecks();
        }
    }

    /// <summary>
    /// Same ordered scan, returning the first slot whose item has ITEM_ORDINARY quality.
    /// </summary>
    public GUIBagItemSlot GetGreenEquipment()
    {
        int count = m_ItemSlotDict.Count;
        for (int i = 0; i < count; ++i)
        {
            GUIBagItemSlot slot;
            if (m_ItemSlotDict.TryGetValue(i, out slot))
            {
                if (slot.RealItem != null)
                {
                    if (slot.RealItem.Cfg.quality == (uint)EItemQuality.ITEM_ORDINARY)
                    {
                        return slot;
                    }
                }
            }
        }
        return null;
    }

    public GameObject GetEquipByUID(uint UID)
    {
        int count = m_ItemSlotDict.Count;
        for (int i = 0; i < count; ++i)
        {
            GUIBagItemSlot slot;
            // Unlike the scans above, a missing key ends this search with null.
            if (m_ItemSlotDict.TryGetValue(i, out slot))
            {
                if (slot.RealItem != null)
                {
                    // Compares the item's config id with the given value and returns the matching
                    // slot's GameObject.
                    if (slot.RealItem.Cfg.id == UID)
                    {
                        return slot.gameObject;
                    }
                }
            }
            else
            {
                return null;
            }
        }
        return null;
    }

    /// <summary>
    /// Passes the display root to every registered slot.
    /// </summary>
    public void RegistPressEvent(Transform _showRoot)
    {
        if (m_ItemSlotDict != null)
        {
            foreach (var kvp in m_ItemSlotDict)
            {
                kvp.Value.RegistPressEvent(_showRoot);
            }
        }
    }
}
