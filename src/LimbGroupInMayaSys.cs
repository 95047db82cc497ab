/// <summary>
/// One limb group of the maya system (GM role query): its six holes.
/// </summary>
public class LimbGroupInMayaSys
{
    public HoleInMayaSys[] holeList = new HoleInMayaSys[6];

    public LimbGroupInMayaSys()
    {
        for (int i = 0; i < holeList.Length; i++)
        {
            holeList[i] = new HoleInMayaSys();
        }
    }

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(LimbGroupInMayaSys));
    }
}
