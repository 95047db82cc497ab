/// <summary>
/// Where an item sits in an item operation (move, pick up). OUTER (3) is the ground: a move from it is a pick-up.
/// </summary>
public enum E_ITEMOP_REGION_CSharp
{
    BAG = 1,
    EQUIP = 2,
    OUTER = 3,
    // The equipment temple's cells: EquipTempleManager sends its moves as TEMPLE and reads the
    // replies as STORAGE, one region under two names; 5, a source whose items the client shows
    // as got (MsgHandlers.OnMoveItemRes).
    STORAGE = 5,
    TEMPLE = STORAGE,
}
