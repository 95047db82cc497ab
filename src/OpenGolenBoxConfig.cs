/// <summary>
/// A golden box that needs a key to open (OpenGolenBox_mobile), keyed by the box item id.
/// </summary>
public class OpenGolenBoxConfig
{
    public uint ItemID;
    public uint KeyItemID;
    public int KeyItemNum;
}
