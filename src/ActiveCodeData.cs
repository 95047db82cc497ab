/// <summary>
/// An activation code record as the GM query returns it.
/// </summary>
public class ActiveCodeData
{
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(ActiveCodeData));
    }
}
