/*
 * Holds the character's equipment slots for one job and level, and decides what may be dropped
 * into them. Slots register through AddSlot and are found by slot type with a linear search.
 * AddEquipmentItem places an item in the slot named by the item's own EquipSlot. Replace swaps an
 * item into a slot and hands back the one the slot held. CanReplace gates those swaps: it checks
 * the bag and treasure-house UI state, then the slot range, the item's region, job and level, and
 * the slot type.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIEquipmentHandler
{
    /// <summary>
    /// Job and level are stored only here and used by CanReplace for JobCanEquip.
    /// </summary>
    public GUIEquipmentHandler(int jobID, int level)
    {
        m_jobID = jobID;
        m_level = level;
    }

    private int m_jobID = 0;
    private int m_level = 0;

    private List<GUIEquipmentSlot> m_EquipmentSlotList = new List<GUIEquipmentSlot>();

    public void AddSlot(GUIEquipmentSlot slot)
    {
        // Duplicate registrations are ignored, so GetEquipmentSlot's first-match search sees each
        // slot once.
        if (false == m_EquipmentSlotList.Contains(slot))
        {
            m_EquipmentSlotList.Add(slot);
        }
    }

    public void AddEquipmentItem(UIItem item)
    {
        GUIEquipmentSlot equipSlot = GetEquipmentSlot(item.EquipSlot);
        if (equipSlot != null)
        {
            equipSlot.m_item = item;
        }
        else
        {
            Logger.LogError("not found equip slot");
        }
    }

    public UIItem GetItem(E_UI_ITEMS_EQUIP _slotType)
    {
        GUIEquipmentSlot slot = GetEquipmentSlot(_slotType);
        if (slot == null)
        {
            return null;
        }
        else
        {
            return slot.RealItem;
        }
    }

    public UIItem Replace(E_UI_ITEMS_EQUIP _slotType, UIItem item)
    {
        int index = (int)_slotType;
        // Only slot types 0 through 7 are accepted; any other value hands the incoming item
        // straight back and leaves every slot unchanged.
        if (index <= -1 || index >= 8)
        {
            return item;
        }

        UIItem tmp = GetItem(_slotType);
        GetEquipmentSlot(_slotType).m_item = item;

        return tmp;
    }

    public bool CanReplace(E_UI_ITEMS_EQUIP _slotType, UIItem item)
    { 
        if (ComponentSingleton<BagUI>.Ins.IsShow &&
            ComponentSingleton<BagUI>.Ins.GetTagType() != TAGTYPE.TAG_NORMALBAG)
        {
            return false;
        }
        if (CommonUIManager.Instance().CurCommonType == E_COMMON_UI.TREASURE_HOUSE &&
            ComponentSingleton<BagUI>.Ins.IsShow &&
            ComponentSingleton<BagUI>.Ins.CurOperationType != OperationType.OT_DEFALUT)
        {
            return false;
        }

        int index = (int)_slotType;
        // wear the equipment
        if (index > -1 && index < 8)
        {
            // A null item skips every item check and is allowed for any slot in range.
            if (item != null)
            {
                // GUIEquipmentSlot.OnSlotUpdate gives worn items the EQUIP region, so an item
                // already on the body can't be dropped onto another body slot.
                if (item.itemRegion == E_ITEMOP_REGION_CSharp.EQUIP)
                {
                    return false;
                }
                if (!item.JobCanEquip(m_jobID, m_level, true))
                {
                    return false;
                }
                // for the ring slot
                if(item.EquipSlot==E_UI_ITEMS_EQUIP.RingLeft ||
                   item.EquipSlot == E_UI_ITEMS_EQUIP.RingRight)
                {
                    // Rings may swap sides: a RingLeft item dropped on the RingRight slot returns
                    // true here, before the exact slot check below.
                    if(_slotType == E_UI_ITEMS_EQUIP.RingLeft ||
                       _slotType == E_UI_ITEMS_EQUIP.RingRight)
                    {
                        return true;
                    }
                }

                if (item.EquipSlot != _slotType)
                {
                    return false;
                }
            }
            return true;
        }
        else
        {
            return false;
        }
    }

    public GUIEquipmentSlot GetEquipmentSlot(E_UI_ITEMS_EQUIP _slotType)
    {
        return m_EquipmentSlotList.Find(x => x.m_EquipmentSlotType == _slotType);
    }

    public void Clear()
    {
        m_EquipmentSlotList.Clear();
    }

    public GUIEquipmentSlot GetGreenEquipment()
    {
        int count = m_EquipmentSlotList.Count;
        for (int i = 0; i < count; ++i)
        {
            // Returns the first slot that holds an item of ITEM_ORDINARY quality, or null.
            GUIEquipmentSlot slot = m_EquipmentSlotList.Find(x => x.RealItem != null && x.RealItem.Cfg.quality == (uint)EItemQuality.ITEM_ORDINARY);
            if (slot != null)
            {
                return slot;
            }
        }
        return null;
    }
}
