/// <summary>
/// One maya energy hole as the server sends it: locked or not, its quality (MayaQuality) and its
/// three attributes.
/// </summary>
public class HoleInMayaSys
{
    public bool isLock;
    public byte quality;
    public HoleAttInMayaSys[] attribute = new HoleAttInMayaSys[3];

    public HoleInMayaSys()
    {
        for (int i = 0; i < attribute.Length; i++)
        {
            attribute[i] = new HoleAttInMayaSys();
        }
    }

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(HoleInMayaSys));
    }
}
