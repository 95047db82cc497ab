using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class RechargeListItem
{
    public uint cardID;
    public int cardType;
    public int getCrystal;
    public int needMoney;
    // The currency's sign, shown before the price (LocalizationHelper.FormatPayPriceToString).
    [MsgStr(8)]
    public string unitType = string.Empty;
    public int getExtCrystal;
    public uint extCrystalType;

    public RechargeListItem()
    {
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(RechargeListItem));
    }
}
