/// <summary>
/// A role's astrology system as the GM role query carries it.
/// </summary>
public class PlayerAstrologySys
{
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(PlayerAstrologySys));
    }
}
