/// <summary>A bag slot as it was before a move (the item, count, region, slot and bag), kept to
/// undo the move in the UI when the server refuses it.</summary>
public class BagItemBeforeMove
{
    public uint id;
    public int num;
    public E_ITEMOP_REGION_CSharp rgn;
    public int slot;
    public BagType bagType;
}
