using System;
using UnityEngine;

/// <summary>
/// A slot holding one item (bag cell, equipment, background cell): clicking reports its item,
/// and a drop that moved items between two slots reports both slots, the dropped-on one first (as
/// the astrology slots do; BagUI reads the first as the target).
/// </summary>
public class ItemSlot : GUIDragSlotBase
{
    public Action<UIItem> OnClickItem;
    public Action<ItemSlot, ItemSlot> OnChangeAction;

    public UIItem RealItem
    {
        get { return m_item as UIItem; }
    }

    public override int SlotIndex
    {
        get { return -1; }
    }

    protected override DragItemBase Replace(DragItemBase item)
    {
        return item;
    }

    protected override bool CanReplace(DragItemBase item)
    {
        return true;
    }

    protected override void OnClick()
    {
        if (RealItem != null && OnClickItem != null)
        {
            OnClickItem(RealItem);
        }
    }

    protected override bool OnDrop(GameObject go)
    {
        ItemSlot from = s_lastGUIItemSlot as ItemSlot;
        bool moved = base.OnDrop(go);
        if (moved)
        {
            Changed(from);
        }
        return moved;
    }

    public override bool Drop(GUIDragSlotBase dropSlot)
    {
        bool moved = base.Drop(dropSlot);
        if (moved)
        {
            Changed(dropSlot as ItemSlot);
        }
        return moved;
    }

    void Changed(ItemSlot from)
    {
        if (from != null && OnChangeAction != null)
        {
            OnChangeAction(this, from);
        }
    }
}
