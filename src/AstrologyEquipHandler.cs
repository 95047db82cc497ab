/*
 * Manages the equip slots: it picks a free slot when a star is dropped on the catch-all slot type
 * All, enforces the equip count limit and the one-star-per-type rule in CanReplace, and performs
 * the swap in Replace. CanReplace records the slot it resolved in m_lastNearSlot, and
 * AstrologyEquipSlot.OnDrop later reads it through GetLastNearSlot to report which slot actually
 * received the star.
 */
using UnityEngine;
using System.Collections.Generic;
public class AstrologyEquipHandler
{
	/// <summary>
	/// Maximum number of occupied equip slots; Clear resets it to 0, and while it is 0 any drop
	/// onto an empty slot is refused, because a count of 0 already meets the limit.
	/// </summary>
	public int equipCountLimit;

	List<AstrologyEquipSlot> m_EquipSlots;

	/// <summary>
	/// Holds All until CanReplace resolves a concrete slot for a drop on All.
	/// </summary>
	E_AstrologyEquipSlotIndex m_lastNearSlot = E_AstrologyEquipSlotIndex.All;

	public void AddSlot(AstrologyEquipSlot slot)
	{
		if (m_EquipSlots == null)
		{
			m_EquipSlots = new List<AstrologyEquipSlot>();
		}
		m_EquipSlots.Add(slot);
	}

	/// <returns>The slot.</returns>
	/// <param name="index">Index.</param>
	public AstrologyEquipSlot GetSlot(E_AstrologyEquipSlotIndex index)
	{
		// Matches on the slot's integer SlotIndex, which equip slots derive from their mSlotType.
		return m_EquipSlots.Find(x => x.SlotIndex == (int)index);
	}

	/// <param name="slotType">Slot type.</param>
	/// <param name="data">Data.</param>
	public void SetDataToSlot(E_AstrologyEquipSlotIndex slotType,AstrologyData data)
	{
		AstrologyEquipSlot slot = GetSlot(slotType);
		if (slot != null)
		{
			slot.m_item = data;
		}
	}

	/// <param name="slotType">Slot type.</param>
	/// <param name="item">Item.</param>
	public AstrologyData Replace(E_AstrologyEquipSlotIndex slotType, AstrologyData item)
	{
		E_AstrologyEquipSlotIndex _slotType = slotType;
		if (_slotType == E_AstrologyEquipSlotIndex.All)
		{
			// Resolved again here rather than reusing m_lastNearSlot, so it picks the first empty
			// slot at the moment of the swap.
			_slotType = GetNearSlotType();
		}

		AstrologyEquipSlot slot = GetSlot(_slotType);
		AstrologyData old = slot.RealItem;
		slot.m_item = item;
		return old;
	}

	/// <returns><c>true</c>, if replace was caned, <c>false</c> otherwise.</returns>
	/// <param name="slotType">Slot type.</param>
	/// <param name="item">Item.</param>
	public bool CanReplace(E_AstrologyEquipSlotIndex slotType, AstrologyData item)
	{
		// A null item means the slot is being emptied, which is always allowed.
		if (item == null)
		{
			return true;
		}

		E_AstrologyEquipSlotIndex _slotType = slotType;
		if (_slotType == E_AstrologyEquipSlotIndex.All)
		{
			_slotType = GetNearSlotType();
			m_lastNearSlot = _slotType;
		}
		// All here means either the limit is reached or no slot is empty; GetNearSlotType has
		// already shown the message in the first case.
		if (_slotType == E_AstrologyEquipSlotIndex.All)
		{
			return false;
		}

		// Only one star of each type may be equipped. A star dragged from one equip slot to
		// another also fails here, because its own type is still found in its old slot.
		if (CheckEquipStar(item.mType))
		{
			if (item.mRegion == AstrologyData.Region.Equip)
			{
				Helper.ShowOpHint(1006014);
			}
			else
			{
				Helper.ShowOpHint(1006015);
			}
			return false;
		}

		AstrologyEquipSlot slot = GetSlot(_slotType);
		// Swapping onto an occupied slot keeps the count the same, so only a drop onto an empty
		// slot is checked against the limit; for example, with a limit of 3 and 3 stars equipped,
		// a drop onto an empty slot is refused.
		if (slot != null && slot.m_item == null && GetAllStarCount() >= equipCountLimit)
		{//占槽情况下满员不允许穿星
			Helper.showOpMsg(1006013);
			return false;
		}
		
		return true;
	}

	/// <returns>The near slot type.</returns>
	public E_AstrologyEquipSlotIndex GetNearSlotType()
	{
		// The limit check comes first, so a full set of slots returns All even when empty slots
		// remain.
		if (GetAllStarCount() >= equipCountLimit)
		{
			Helper.showOpMsg(1006013);	//装备上限不能装备星
			return E_AstrologyEquipSlotIndex.All;
		}
		// Slots are scanned in the order they were added, so the first empty one added wins.
		if (m_EquipSlots.Count > 0)
		{
			for (int i = 0, max = m_EquipSlots.Count; i < max; ++i)
			{
				if (m_EquipSlots[i].RealItem == null)
				{
					return m_EquipSlots[i].mSlotType;
				}
			}
		}
		return E_AstrologyEquipSlotIndex.All;
	}

	/// <returns>The last near slot.</returns>
	public AstrologySlot GetLastNearSlot()
	{
		// Returns null until a drop on All has resolved a slot.
		if (m_lastNearSlot != E_AstrologyEquipSlotIndex.All)
		{
			return GetSlot(m_lastNearSlot);
		}
		return null;
	}

	public void Clear()
	{
		if (m_EquipSlots != null)
		{
			m_EquipSlots.Clear();
		}
		// Must be set again after slots are re-added, or every later drop onto an empty slot is
		// refused.
		equipCountLimit = 0;//重置
	}

	/// <summary>
	/// 获得当前已装备的数量(只有满足带有AstrologyData)
	/// </summary>
	/// <returns>The all star count.</returns>
	public int GetAllStarCount()
	{
		int c = 0;
		// Counts slots that hold a star; locked or empty slots add nothing.
		foreach (AstrologyEquipSlot n in m_EquipSlots)
		{
			if (n.RealItem != null)
			{
				c++;
			}
		}
		return c;
	}

	/// <returns><c>true</c>, if a star of this type is equipped, <c>false</c> otherwise.</returns>
	public bool CheckEquipStar(AstrologyData.Type curType)
	{
		bool r = false;
		for (int i = 0, max = m_EquipSlots.Count; i < max; ++i)
		{
			AstrologyData node = m_EquipSlots[i].RealItem;
			if (node != null && node.mType == curType)
			{
				r = true;
				break;
			}
		}
		return r;
	}

	/// <returns>The null equip.</returns>
	public UnityEngine.GameObject GetNullSlot()
	{
		if (m_EquipSlots.Count > 0)
		{
			for (int i = 0, max = m_EquipSlots.Count; i < max; ++i)
			{
				if (m_EquipSlots[i].RealItem == null)
				{
					return m_EquipSlots[i].gameObject;
				}
			}
		}
		return null;
	}
}
