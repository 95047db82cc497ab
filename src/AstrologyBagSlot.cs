/*
 * Bag cell that sends drag-and-drop decisions to an AstrologyBagHandler using its own mIndex,
 * marks the star it holds as being in the bag, and shows a hint sprite when a caller-supplied
 * check reports the star as equipped. While a drag is in progress the owning scroll view is
 * disabled, and it is re-enabled on resume or drop.
 */
using UnityEngine;

public class AstrologyBagSlot : AstrologySlot {
	
	//默认从属Bag
	public AstrologyBagHandler mHandler;
	public int mIndex;
	public UIScrollView scrollView;
	
	//占用装备表示
	public UISprite mHint;
	//检查是否穿装备
	public System.Func<AstrologyData,bool> OnCheckIsEquiped = null;
	
	protected override DragItemBase Replace (DragItemBase item)
	{
		return mHandler != null ? mHandler.Replace(mIndex, (AstrologyData)item) : null;
	}
	
	protected override bool CanReplace (DragItemBase item)
	{
		// Without a handler every drop onto this cell is refused.
		return mHandler != null ? mHandler.CanReplace(mIndex, (AstrologyData)item) : false;
	}
	
	protected override void UpdateCursor ()
	{
		base.UpdateCursor ();
		
		if (scrollView != null)
		{
			// Dragging would otherwise also scroll the bag list under the finger.
			scrollView.enabled = false;
		}
	}
	
	protected override void Resume ()
	{
		base.Resume ();
		
		if (scrollView != null)
		{
			scrollView.enabled = true;
		}
	}
	
	protected override bool OnDrop (GameObject go)
	{
		// Re-enabled before the base drop runs, so the list can scroll again even when the drop is
		// rejected.
		if (scrollView != null)
		{
			scrollView.enabled = true;
		}
		
		if (!base.OnDrop (go))
		{
			return false;
		}
		
		if (OnChangeAction != null)
		{
			OnChangeAction((AstrologySlot)this, (AstrologySlot)GUIDragSlotBase.s_lastGUIItemSlot);
		}
		return true;
	}
	
	public override int SlotIndex {
		get {
			return mIndex;
		}
	}
	
	protected override void OnSlotUpdate ()
	{
		base.OnSlotUpdate ();
		
		if (m_item != null)
		{
			// Stamping region and index here keeps the star's own data in step with the cell it
			// was last placed in.
			RealItem.mRegion = AstrologyData.Region.Bag;
			RealItem.bagIndex = mIndex;
		}
		CheckIsEquiped();
	}
	
	public void CheckIsEquiped()
	{
		if (mHint != null)
		{
			// The hint is hidden when the cell is empty or no check is set, so it never lingers
			// from a previous star.
			if (OnCheckIsEquiped != null && RealItem != null)
			{
				if (OnCheckIsEquiped(RealItem))
				{
					mHint.enabled = true;
				}
				else
				{
					mHint.enabled = false;
				}
			}
			else
			{
				mHint.enabled = false;
			}
		}
	}
	
	protected override void OnClick ()
	{
		// Empty cells ignore clicks, so no sound plays and OnClickItem is not raised.
		if (RealItem == null)
		{
			return;
		}
		
		GUISFXHelper.PlaySFX(E_SfxType.xingzuo_xuanzhong);		
		
		base.OnClick ();
	}
}
