/// <summary>
/// The attributes a maya upgrade rolled for a hole (limb group from 1, hole from 0), kept by the
/// server until the player saves or drops them.
/// </summary>
public class CacheAddMayaAtt
{
    public int limbGroup;
    public uint holeIdx;
    public HoleAttInMayaSys[] attribute = new HoleAttInMayaSys[3];

    public CacheAddMayaAtt()
    {
        for (int i = 0; i < attribute.Length; i++)
        {
            attribute[i] = new HoleAttInMayaSys();
        }
    }

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(CacheAddMayaAtt));
    }
}
