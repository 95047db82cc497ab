/// <summary>
/// One refining attribute of an equipment item: its row in the item's attach set and its value.
/// </summary>
public class ItemAttach
{
    public uint attachID;
    public E_PROPERTY attachType;
    public uint attachValue;
}
