/// <summary>
/// One attribute in a maya energy hole, as the server sends it: the attribute type
/// (PlayerAttributeType) and its value.
/// </summary>
public class HoleAttInMayaSys
{
    public byte attribute;
    public uint attributeVal;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(HoleAttInMayaSys));
    }
}
