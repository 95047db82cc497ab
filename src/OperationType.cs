/// <summary>
/// Named bag operations, as BagUI's operation values; the default one shows item info.
/// </summary>
public static class OperationType
{
    public const BagUI.E_OperationType OT_DEFALUT = BagUI.E_OperationType.INFO;
}
