/// <summary>
/// How often the player has used one exchange: the exchange id and the count today.
/// </summary>
public class ExchangeItemBaseInfoInPlayer
{
    public ushort exchangeID;
    public ushort exchangeCount;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(ExchangeItemBaseInfoInPlayer));
    }
}
