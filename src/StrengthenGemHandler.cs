using System;
using System.Collections.Generic;

/// <summary>
/// The gem holes of the equipment on the forging page, by index. It finds the hole a gem fits
/// (an empty one first) and reports the inlay and removal requests of its holes.
/// </summary>
public class StrengthenGemHandler
{
    public event Action<int, UIItem> OnInlayGem;
    public event Action<int, UIItem> OnRemoveGem;

    private Dictionary<int, StrengthenGemSlot> m_slots = new Dictionary<int, StrengthenGemSlot>();
    private int m_maxCount;

    /// <summary>
    /// The page lays the holes out column to a row; the handler keeps maxCount of them.
    /// </summary>
    public void Set(int column, int maxCount)
    {
        m_maxCount = maxCount;
    }

    public bool AddItemSlot(int index, StrengthenGemSlot slot)
    {
        if (slot == null || m_slots.ContainsKey(index) || index >= m_maxCount)
        {
            return false;
        }
        slot.m_handler = this;
        slot.m_slotIndex = index;
        m_slots[index] = slot;
        return true;
    }

    public StrengthenGemSlot GetSlot(int index)
    {
        StrengthenGemSlot slot;
        m_slots.TryGetValue(index, out slot);
        return slot;
    }

    /// <summary>
    /// The open hole of the gem's type: an empty one, else the first that holds a gem.
    /// </summary>
    public StrengthenGemSlot GetFitGemSlot(UIItem gem, UIItem equip)
    {
        if (equip == null || equip.GemSlots == null)
        {
            return null;
        }
        StrengthenGemSlot taken = null;
        for (int i = 0; i < m_maxCount; i++)
        {
            StrengthenGemSlot slot = GetSlot(i);
            if (slot == null || !slot.Fits(gem))
            {
                continue;
            }
            if (slot.RealItem == null)
            {
                return slot;
            }
            if (taken == null)
            {
                taken = slot;
            }
        }
        return taken;
    }

    public void InlayGem(int index, UIItem gem)
    {
        if (OnInlayGem != null)
        {
            OnInlayGem(index, gem);
        }
    }

    public void RemoveGem(int index, UIItem gem)
    {
        if (OnRemoveGem != null)
        {
            OnRemoveGem(index, gem);
        }
    }

    public void Clear()
    {
        m_slots.Clear();
    }

    /// <summary>
    /// Destroys the hole objects (the page makes new ones for the next equipment).
    /// </summary>
    public void DestroyAllSlots()
    {
        foreach (StrengthenGemSlot slot in m_slots.Values)
        {
            if (slot != null)
            {
                UnityEngine.Object.Destroy(slot.gameObject);
            }
        }
        m_slots.Clear();
    }
}
