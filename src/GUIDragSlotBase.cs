/*
 * Base behaviour for a slot whose item can be dragged to another slot. Static fields share one
 * carried item and one source slot across all slots. OnDrag lifts the item out with Replace(null).
 * OnDrop on a target checks CanReplace both ways and swaps the items through Replace. On release,
 * Resume returns anything still carried to the source. A coroutine redraws the icon whenever
 * m_item changes.
 */
using UnityEngine;
using System.Collections;
using System;

public abstract class GUIDragSlotBase : MonoBehaviour {

	public UISprite m_Icon;
	public UISprite[] m_backgrounds;
    public bool enableDrag = true;
    public bool m_twiceReplace = true; //{ true:可以在拖动时替换 } { false:在拖动完成后才会替换 }

	private DragItemBase _item;
	/// <summary>
	/// Raises ItemValueChangeEvent only when the new reference differs from the stored one.
	/// </summary>
	public DragItemBase m_item
	{
		get{ return _item;}
		set{
			if (_item != value)
			{
				_item = value;
				ItemValueChangeEvent(value);
			}
		}
	}

	protected abstract DragItemBase Replace( DragItemBase item);
	protected abstract bool CanReplace(DragItemBase item);

	/// <summary>
	/// Item currently carried by the cursor, shared by every slot; null means no drag is in
	/// progress.
	/// </summary>
	public static DragItemBase s_DragItem = null;
	protected static GUIDragSlotBase s_lastGUIItemSlot = null;
    protected DragItemBase m_lastItem = null;


    public abstract int SlotIndex
    {
        get;
    }

    protected virtual void OnClick()
    {

    }

    protected void OnEnable()
    {
        // The polling coroutine runs only while the object is enabled; OnDisable stops it.
        StartCoroutine(UpdateSlot());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator UpdateSlot()
    {
        while (true)
        {
            SlotUpdate();
            yield return null;
        }
    }

	protected virtual bool OnPress(bool isPress) {
        if (!enableDrag)
        {
            return false;
        }

        // On release a carried item goes back to its source; with nothing carried the press
        // reports false.
        if (!isPress)
        {
            if (s_DragItem == null)
            {
                return false;
            }

            Resume();
        }
        return true;
	}

	protected virtual void OnDrag(Vector2 delta) {
        if (!enableDrag)
        {
            return;
        }

        // Lifts the item once per gesture, because later calls see s_DragItem already set.
        // Whatever Replace(null) returns is carried and shown on the cursor.
        if (s_DragItem == null && m_item != null)
        {
            UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
            s_DragItem = this.Replace(null);
            s_lastGUIItemSlot = this;
            UpdateCursor();
        }
	}

    /// <summary>
    /// 是否可以拖入这个Slot，如果可以就直接处理掉。
    /// </summary>
    public virtual bool Drop(GUIDragSlotBase _dropSlot)
    {
        // Both CanReplace checks must pass before either Replace runs, so a refused swap leaves
        // both slots unchanged.
        DragItemBase dropBase = _dropSlot.m_item;

        if (dropBase == null)
        {
            return false;
        }

        if (!this.CanReplace(dropBase))
        {
            return false;
        }

        if (!_dropSlot.CanReplace(m_item))
        {
            return false;
        }

        DragItemBase me = this.Replace(dropBase);
        _dropSlot.Replace(me);

        return true;
    }

    protected virtual bool OnDrop(GameObject go)
    {
        if (!enableDrag)
        {
            return false;
        }

        if (s_lastGUIItemSlot == null)
        {
	        return false;
        }

        // Uses the source slot's present item, not s_DragItem. A refusal forgets the source, so
        // Resume then does nothing.
        DragItemBase item = s_lastGUIItemSlot.m_item;

        if (item == null)
        {
            return false;
        }

        if (!this.CanReplace(item))
        {
            s_lastGUIItemSlot = null;
            return false;
        }

        if (!s_lastGUIItemSlot.CanReplace(m_item))
        {
            s_lastGUIItemSlot = null;
            return false;
        }

        DragItemBase dropItem = this.Replace(item);

        // With m_twiceReplace off, the item displaced from this slot is not sent to the source
        // here.
        if (m_twiceReplace)
        {
            s_lastGUIItemSlot.Replace(dropItem);
        }

        return true;
    }

	protected virtual void Resume()
	{
		if (null != s_lastGUIItemSlot)
		{
			// Whatever Replace returns becomes the carried item, so a null return ends the drag
			// and clears the cursor.
			DragItemBase oldItem = s_lastGUIItemSlot.Replace(s_DragItem);
			s_DragItem = oldItem;
			UpdateCursor();
		}
	}

    protected virtual void UpdateCursor()
    {
        if (s_DragItem != null)
        {
            UICursor.Set(s_DragItem.IconAtlas, s_DragItem.IconName, s_DragItem.ItemColor);
        }
        else
        {
            UICursor.Clear();
        }
    }

    protected virtual void SlotUpdate()
    {
        // Redraws once per change of reference; a null item or a missing atlas hides the icon.
        if (m_item != m_lastItem)
        {
            m_lastItem = m_item;
            OnSlotUpdate();
            if (m_Icon != null)
            {
                if (m_item == null || m_item.IconAtlas == null)
                {
                    m_Icon.enabled = false;
                }
                else
                {
                    m_Icon.enabled = true;
                    m_Icon.atlas = m_item.IconAtlas;
                    m_Icon.spriteName = m_item.IconName;
                    m_Icon.MakePixelPerfect();
                }
            }
        }
    }

    protected virtual void OnSlotUpdate()
    {

    }

    public static void ClearS_lastGUIItemSlot()
    {
        s_lastGUIItemSlot = null;
    }

    protected virtual void ItemValueChangeEvent(DragItemBase item)
    {
    }
}
