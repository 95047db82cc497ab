/*
 * A background slot with no item: it refuses drags, drops and clicks, and a press only clears the
 * shared last-pressed slot, so no later drop picks up an item from it.
 */
using UnityEngine;

public class GUIItemBKGSlot : ItemSlot
{
    protected override bool OnPress(bool isPress)
    {
        if (isPress)
        {
            //mark as bkg slot
            GUIDragSlotBase.s_lastGUIItemSlot = null;
            return true;
        }
        return false;
    }

    protected override void OnDrag(Vector2 delta)
    {

    }
    //没有item
    public override bool Drop(GUIDragSlotBase _dropSlot)
    {
        return false;
    }

    protected override void OnClick()
    {

    }

    protected override bool OnDrop(GameObject go)
    {
        return false;
    }

    protected override void SlotUpdate()
    {

    }
}
