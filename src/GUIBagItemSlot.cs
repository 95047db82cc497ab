using UnityEngine;
using System;

/// <summary>
/// A bag cell: holds one item of its storage handler, can be ticked for selling or decomposing
/// (the tick is the item's UISelected), shows lock and in-use marks, shows the item's info while
/// pressed, and holds the bag's scroll view still while its item is dragged.
/// </summary>
public class GUIBagItemSlot : ItemSlot
{
    /// <summary>
    /// Set when the worn equipment changed, so open bag cells refresh their marks.
    /// </summary>
    public static bool sEquipChange = false;

    public UISprite m_checkSprite;
    public UISprite m_lockSprite;
    public UISprite m_useSprite;

    public GUIStorageHandler m_storageHandler;
    public int m_slotIndex = -1;
    /// <summary>
    /// The item is the dress now worn (wing bag).
    /// </summary>
    public bool m_IsUser;

    public Action<bool> SetScrollViewActiveAction;
    public Func<UIItem, bool> OnCheckCanOperation;
    public Func<UIItem, bool> OnCheckShowToggle;
    public Func<UIItem, bool> OnCheckLockShow;
    public Action OnToggleClick;

    private Transform m_pressShowRoot;

    public override int SlotIndex
    {
        get { return m_slotIndex; }
    }

    protected override DragItemBase Replace(DragItemBase item)
    {
        return m_storageHandler != null ? m_storageHandler.Replace(m_slotIndex, item as UIItem) : null;
    }

    protected override bool CanReplace(DragItemBase item)
    {
        return m_storageHandler != null && m_storageHandler.CanReplace(m_slotIndex, item as UIItem);
    }

    public bool MSelected
    {
        get { return RealItem != null && RealItem.UISelected; }
    }

    public void SelectedMe()
    {
        if (RealItem == null || (OnCheckCanOperation != null && !OnCheckCanOperation(RealItem)))
        {
            return;
        }
        SetSelected(true);
    }

    public void UnSelectedMe()
    {
        SetSelected(false);
    }

    public void ClearItemSelected()
    {
        SetSelected(false);
    }

    /// <summary>
    /// Where the owner shows the tick (selling, decomposing), a click ticks or unticks the item.
    /// </summary>
    protected override void OnClick()
    {
        base.OnClick();
        if (RealItem != null && OnCheckShowToggle != null && OnCheckShowToggle(RealItem))
        {
            if (RealItem.UISelected)
            {
                UnSelectedMe();
            }
            else
            {
                SelectedMe();
            }
        }
    }

    private void SetSelected(bool selected)
    {
        if (RealItem != null && RealItem.UISelected != selected)
        {
            RealItem.UISelected = selected;
            if (OnToggleClick != null)
            {
                OnToggleClick();
            }
        }
        UpdateChecks();
    }

    /// <summary>
    /// Shows the tick where the owner allows ticking this item, and the lock and in-use marks.
    /// </summary>
    public void UpdateChecks()
    {
        UIItem item = RealItem;
        bool showToggle = item != null && OnCheckShowToggle != null && OnCheckShowToggle(item);
        SetMark(m_checkSprite, showToggle && item.UISelected);
        SetMark(m_lockSprite, item != null && OnCheckLockShow != null && OnCheckLockShow(item));
        SetMark(m_useSprite, item != null && m_IsUser);
    }

    private static void SetMark(UISprite mark, bool show)
    {
        if (mark != null)
        {
            mark.enabled = show;
        }
    }

    /// <summary>
    /// Pressing the cell shows its item's info under showRoot.
    /// </summary>
    public void SetPressEvent(Transform showRoot)
    {
        m_pressShowRoot = showRoot;
        UIEventListener.Get(gameObject).onPress -= OnPressShowInfo;
        UIEventListener.Get(gameObject).onPress += OnPressShowInfo;
    }

    public void RegistPressEvent(Transform showRoot)
    {
        SetPressEvent(showRoot);
    }

    private void OnPressShowInfo(GameObject go, bool isPress)
    {
        if (isPress && RealItem != null && m_pressShowRoot != null && GUIDragSlotBase.s_DragItem == null)
        {
            PressShowItemInfo.Get(gameObject, m_pressShowRoot, RealItem, GetComponent<Collider>(), 20);
        }
    }

    protected override void OnDrag(Vector2 delta)
    {
        if (enableDrag && SetScrollViewActiveAction != null)
        {
            SetScrollViewActiveAction(false);
        }
        base.OnDrag(delta);
    }

    protected override void Resume()
    {
        base.Resume();
        if (SetScrollViewActiveAction != null)
        {
            SetScrollViewActiveAction(true);
        }
    }

    protected override void OnSlotUpdate()
    {
        base.OnSlotUpdate();
        // An item dropped here from the worn equipment is back in the bag (GUIEquipmentSlot marks
        // the other way); BagUI sends the move with this region.
        if (RealItem != null)
        {
            RealItem.itemRegion = E_ITEMOP_REGION_CSharp.BAG;
        }
        UpdateChecks();
    }
}
