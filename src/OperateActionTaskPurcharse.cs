/// <summary>
/// A limited purchase offered by an operation activity.
/// </summary>
public class OperateActionTaskPurcharse
{
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(OperateActionTaskPurcharse));
    }
}
