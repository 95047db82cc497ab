/// <summary>
/// Named equip slots, as the items' E_UI_ITEMS_EQUIP values.
/// </summary>
public static class EquipSlot
{
    public const E_UI_ITEMS_EQUIP ES_RING_R = E_UI_ITEMS_EQUIP.RingRight;
}
