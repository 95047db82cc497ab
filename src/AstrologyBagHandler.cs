using UnityEngine;
using System.Collections.Generic;
using System;
/// <summary>
/// Keeps the bag slot list; the list is created lazily by AddSlot, so every other method throws if
/// called before a slot is added.
/// </summary>
public class AstrologyBagHandler
{
	List<AstrologyBagSlot> m_slots;

	public void AddSlot(AstrologyBagSlot slot)
	{
		if (m_slots == null)
		{
			m_slots = new List<AstrologyBagSlot>();
		}
		m_slots.Add(slot);
	}

	/// <summary>
	/// Sets the star to slot.
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="star">Star.</param>
	public void SetStarToSlot(int index, AstrologyData star)
	{
		AstrologyBagSlot slot = null;
		// An index of -1 means "first empty slot"; if none is empty, or no slot has that index,
		// the star is dropped without notice.
		if (index == -1)
		{
			slot = GetNullSlot();
		}
		else
		{
			slot = GetSlot(index);
		}
		
		if (slot != null)
		{
			slot.m_item = star;
		}
	}

	/// <summary>
	/// Gets the null slot.
	/// </summary>
	/// <returns>The null slot.</returns>
	AstrologyBagSlot GetNullSlot()
	{
		for (int i = 0, max = m_slots.Count; i < max; ++i)
		{
			if (m_slots[i].RealItem == null)
			{
				return m_slots[i];
			}
		}
		return null;
	}

	/// <returns>The slot.</returns>
	/// <param name="index">Index.</param>
	public AstrologyBagSlot GetSlot(int index)
	{
		// Lookup is by each slot's mIndex, not by list position, so slots may be added in any
		// order.
		return m_slots.Find(x => x.mIndex == index);
	}

	/// <returns>The replaced item.</returns>
	/// <param name="_slot">Slot.</param>
	/// <param name="item">Item.</param>
	public AstrologyData Replace(int _slot, AstrologyData item)
	{
		AstrologyBagSlot slot = GetSlot(_slot);
		// Throws if no slot has this index.
		AstrologyData old = slot.RealItem;
		slot.m_item = item;
		return old;
	}

	/// <summary>
	/// Scans the manager's bag array from 0 for the first null entry. If no entry is null the loop
	/// goes past the array end and throws.
	/// </summary>
	public int GetNullServerIndex()
	{
		int serverIndex = 0;
		bool result = false;

		while (!result)
		{
			if (IsNull(serverIndex))
			{
				result = true;
			}
			else
			{
				serverIndex++;
				continue;
			}
		}
		return serverIndex;
	}

	bool IsNull(int serverIndex)
	{
		AstrologyData[] itemArray = AstrologyManager.Instance().MBagList;
		for (int j = 0, max = itemArray.Length; j < max; ++j)
		{
			if (itemArray[serverIndex] == null)
			{
				return true;
			}
		}
		return false;
	}

	/// <returns><c>true</c>, if replace was caned, <c>false</c> otherwise.</returns>
	/// <param name="_slot">Slot.</param>
	/// <param name="item">Item.</param>
	public bool CanReplace(int _slot, AstrologyData item)
	{
		if (item == null)
		{
			return true;
		}
		// Bag-to-bag drops are refused; only items from outside the bag, or an empty item, may go
		// in.
		if (item.mRegion == AstrologyData.Region.Bag)
		{
			return false;
		}
		
		

		return true;
	}
	
	public void Clear()
	{
		m_slots.Clear();
	}

	/// <summary>
	/// Gets all star count which num !zero.
	/// </summary>
	/// <returns>The all star count.</returns>
	public int GetAllStarCount()
	{
		int c = 0;
		foreach (AstrologyBagSlot n in m_slots)
		{
			if (n.RealItem != null)
			{
				c++;
			}
		}
		return c;
	}

	public UnityEngine.GameObject GetValidSlot()
	{
		if (m_slots.Count > 0)
		{
			for (int i = 0, max = m_slots.Count; i < max; ++i)
			{
				if (m_slots[i].RealItem != null)
				{
					return m_slots[i].gameObject;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Checks the is equiped in bag.
	/// </summary>
	public void CheckAllIsEquipedInBag()
	{
		if (m_slots.Count > 0)
		{
			for (int i = 0, max = m_slots.Count; i < max; ++i)
			{
				if (m_slots[i] != null)
				{
					m_slots[i].CheckIsEquiped();
				}
			}
		}
	}
}
