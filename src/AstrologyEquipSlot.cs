/*
 * Equip cell that routes drag-and-drop to an AstrologyEquipHandler by its slot type, refuses drops
 * while locked, and shows a lock icon with the unlock level. A slot of type All acts as a
 * catch-all target whose drop is reported against the slot the handler actually chose.
 */
using UnityEngine;

public class AstrologyEquipSlot : AstrologySlot {
	
	//默认从属Equip
	public AstrologyEquipHandler mHandler;
	public E_AstrologyEquipSlotIndex mSlotType = E_AstrologyEquipSlotIndex.All;
	public UnityEngine.Transform m_lock;
	//默认自动上锁
	bool mIslock = true;
	
	public UILabel mSlotName;

	public bool MIsLock
	{
		get
		{
				return mIslock;
		}
	}

	protected override DragItemBase Replace (DragItemBase item)
	{
		return mHandler != null ? mHandler.Replace(mSlotType, (AstrologyData)item) : null;
	}
	
	protected override bool CanReplace (DragItemBase item)
	{
		// The All slot ignores its own lock flag, so drops on it always reach the handler.
		if (mIslock && mSlotType != E_AstrologyEquipSlotIndex.All)
		{
			return false;
		}
		return mHandler != null ? mHandler.CanReplace(mSlotType, (AstrologyData)item) : false;
	}

	protected override bool OnDrop (GameObject go)
	{
		DragItemBase curItem = null;
		if (GUIDragSlotBase.s_lastGUIItemSlot != null)
		{
			curItem = GUIDragSlotBase.s_lastGUIItemSlot.m_item;//存储最近操作的数据（源数据）
		}
		else
		{
			curItem = m_item;
		}
		if (!base.OnDrop (go))
		{
			return false;
		}
		
		AstrologySlot slot = this;
		if (mSlotType == E_AstrologyEquipSlotIndex.All && mHandler != null)
		{
			// For the All slot the star landed in whichever slot CanReplace chose, so listeners
			// are told that slot instead of this one.
			slot = mHandler.GetLastNearSlot();
			if (slot == null)
			{
				slot = this;
			}
		}
		
		if (OnChangeAction != null)
		{
			OnChangeAction(slot, (AstrologySlot)GUIDragSlotBase.s_lastGUIItemSlot);
		}
		return true;
	}
	
	public override int SlotIndex {
		get
		{
			return (int)mSlotType;
		}
	}

	protected override void OnClick()
	{
		if (mIslock)
		{
			// A locked slot still passes the click on, so a star in it also raises OnClickItem.
			ComponentSingleton<AstrologyUI>.Ins.AddSlotBtnOnClick();
		}
		
		base.OnClick();
	}
	
	protected override void OnSlotUpdate ()
	{
		base.OnSlotUpdate ();
		
		if (m_item != null)
		{
			RealItem.mRegion = AstrologyData.Region.Equip;
			// The star records the slot type number as its index while equipped.
			RealItem.bagIndex = (int)mSlotType;
		}
	}

	public void SetLock(int lockLevel, bool isLock)
	{
		GUIHelper.ShowActive(m_lock, isLock);

		mIslock = isLock;
		
		if (isLock)
		{
			m_level.enabled = true;
			// The level label is written directly, without updating the base class's cached level,
			// so it keeps the lock text until a refresh sees a different level.
			m_level.text = "Lv " + lockLevel.ToString() + GUIHelper.ParseStringTable(1050241);
		}
		else
		{
			m_level.text = string.Empty;
		}
	}
	
	/// <summary>
	/// Changes only the flag; the lock icon and label stay as they were.
	/// </summary>
	public void SetLockValue(bool isLock)
	{
		mIslock = isLock;
	}
}
