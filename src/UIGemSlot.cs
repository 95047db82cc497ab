/// <summary>
/// One gem hole of an equipment item: open or not, and the gem set in it (GemID 0 when empty).
/// </summary>
public class UIGemSlot
{
    public bool UnLock;
    public uint GemID;
    public ItemConfig cfg;
}
